namespace BelraRio
{
    partial class PositionsDataDialog
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Contract");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Quantity");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Price");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Side");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("RealizedProfitLoss");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("TradeDate");
            this.grpPositionsData = new System.Windows.Forms.GroupBox();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnUnselect = new System.Windows.Forms.Button();
            this.m_isInsertLabel = new System.Windows.Forms.CheckBox();
            this.m_posDataFields = new System.Windows.Forms.ListView();
            this.Field = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.m_accountID = new AlleDex.AlleDex();
            this.lbAccountID = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_positionsCount = new System.Windows.Forms.NumericUpDown();
            this.m_toggleButton = new System.Windows.Forms.Button();
            this.panelOutput.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.grpPositionsData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_positionsCount)).BeginInit();
            this.SuspendLayout();
            // 
            // panelOutput
            // 
            this.panelOutput.Controls.Add(this.m_toggleButton);
            this.panelOutput.Controls.Add(this.label2);
            this.panelOutput.Controls.Add(this.m_positionsCount);
            this.panelOutput.Location = new System.Drawing.Point(0, 251);
            this.panelOutput.Size = new System.Drawing.Size(298, 63);
            this.panelOutput.Controls.SetChildIndex(this.outLabel, 0);
            this.panelOutput.Controls.SetChildIndex(this.m_outRefEdit, 0);
            this.panelOutput.Controls.SetChildIndex(this.m_positionsCount, 0);
            this.panelOutput.Controls.SetChildIndex(this.label2, 0);
            this.panelOutput.Controls.SetChildIndex(this.m_toggleButton, 0);
            // 
            // outLabel
            // 
            this.outLabel.Location = new System.Drawing.Point(56, 11);
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(298, 36);
            // 
            // m_description
            // 
            this.m_description.Size = new System.Drawing.Size(147, 13);
            this.m_description.Text = "Select position data to display";
            // 
            // panelBottom
            // 
            this.panelBottom.Location = new System.Drawing.Point(0, 314);
            this.panelBottom.Size = new System.Drawing.Size(298, 41);
            // 
            // m_outRefEdit
            // 
            this.m_outRefEdit.Location = new System.Drawing.Point(117, 9);
            this.m_outRefEdit.Size = new System.Drawing.Size(156, 20);
            // 
            // grpPositionsData
            // 
            this.grpPositionsData.Controls.Add(this.btnSelectAll);
            this.grpPositionsData.Controls.Add(this.btnUnselect);
            this.grpPositionsData.Controls.Add(this.m_isInsertLabel);
            this.grpPositionsData.Controls.Add(this.m_posDataFields);
            this.grpPositionsData.Location = new System.Drawing.Point(4, 68);
            this.grpPositionsData.Name = "grpPositionsData";
            this.grpPositionsData.Size = new System.Drawing.Size(286, 179);
            this.grpPositionsData.TabIndex = 108;
            this.grpPositionsData.TabStop = false;
            this.grpPositionsData.Text = "Fields";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(115, 16);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 20);
            this.btnSelectAll.TabIndex = 108;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnUnselect
            // 
            this.btnUnselect.Location = new System.Drawing.Point(196, 16);
            this.btnUnselect.Name = "btnUnselect";
            this.btnUnselect.Size = new System.Drawing.Size(75, 20);
            this.btnUnselect.TabIndex = 109;
            this.btnUnselect.Text = "Select none";
            this.btnUnselect.UseVisualStyleBackColor = true;
            this.btnUnselect.Click += new System.EventHandler(this.btnUnselect_Click);
            // 
            // m_isInsertLabel
            // 
            this.m_isInsertLabel.AutoSize = true;
            this.m_isInsertLabel.Location = new System.Drawing.Point(5, 160);
            this.m_isInsertLabel.Name = "m_isInsertLabel";
            this.m_isInsertLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.m_isInsertLabel.Size = new System.Drawing.Size(138, 17);
            this.m_isInsertLabel.TabIndex = 107;
            this.m_isInsertLabel.Text = ":Insert names of column";
            this.m_isInsertLabel.UseVisualStyleBackColor = true;
            // 
            // m_posDataFields
            // 
            this.m_posDataFields.CheckBoxes = true;
            this.m_posDataFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Field});
            this.m_posDataFields.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            this.m_posDataFields.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6});
            this.m_posDataFields.Location = new System.Drawing.Point(8, 42);
            this.m_posDataFields.MultiSelect = false;
            this.m_posDataFields.Name = "m_posDataFields";
            this.m_posDataFields.Size = new System.Drawing.Size(263, 114);
            this.m_posDataFields.TabIndex = 103;
            this.m_posDataFields.UseCompatibleStateImageBehavior = false;
            this.m_posDataFields.View = System.Windows.Forms.View.Details;
            // 
            // Field
            // 
            this.Field.Text = "Field";
            this.Field.Width = 150;
            // 
            // m_accountID
            // 
            this.m_accountID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_accountID.Location = new System.Drawing.Point(67, 42);
            this.m_accountID.MaximumSize = new System.Drawing.Size(1000, 100);
            this.m_accountID.MinimumSize = new System.Drawing.Size(10, 20);
            this.m_accountID.Name = "m_accountID";
            this.m_accountID.Size = new System.Drawing.Size(197, 20);
            this.m_accountID.TabIndex = 106;
            // 
            // lbAccountID
            // 
            this.lbAccountID.AutoSize = true;
            this.lbAccountID.Location = new System.Drawing.Point(1, 44);
            this.lbAccountID.Name = "lbAccountID";
            this.lbAccountID.Size = new System.Drawing.Size(67, 13);
            this.lbAccountID.TabIndex = 107;
            this.lbAccountID.Text = "Account ID :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 13);
            this.label2.TabIndex = 104;
            this.label2.Text = "Number of positions:";
            // 
            // m_positionsCount
            // 
            this.m_positionsCount.Location = new System.Drawing.Point(119, 37);
            this.m_positionsCount.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.m_positionsCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_positionsCount.Name = "m_positionsCount";
            this.m_positionsCount.Size = new System.Drawing.Size(76, 20);
            this.m_positionsCount.TabIndex = 103;
            this.m_positionsCount.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // m_toggleButton
            // 
            this.m_toggleButton.Image = global::BelraRio.Properties.Resources.lock_closed;
            this.m_toggleButton.Location = new System.Drawing.Point(200, 35);
            this.m_toggleButton.Name = "m_toggleButton";
            this.m_toggleButton.Size = new System.Drawing.Size(23, 24);
            this.m_toggleButton.TabIndex = 109;
            this.m_toggleButton.UseVisualStyleBackColor = true;
            this.m_toggleButton.Click += new System.EventHandler(this.m_toggleButton_Click);
            // 
            // PositionsDataDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 355);
            this.Controls.Add(this.grpPositionsData);
            this.Controls.Add(this.m_accountID);
            this.Controls.Add(this.lbAccountID);
            this.Name = "PositionsDataDialog";
            this.Text = "Get Position Data";
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panelOutput, 0);
            this.Controls.SetChildIndex(this.lbAccountID, 0);
            this.Controls.SetChildIndex(this.m_accountID, 0);
            this.Controls.SetChildIndex(this.grpPositionsData, 0);
            this.panelOutput.ResumeLayout(false);
            this.panelOutput.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.grpPositionsData.ResumeLayout(false);
            this.grpPositionsData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_positionsCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox grpPositionsData;
        private System.Windows.Forms.ListView m_posDataFields;
        private System.Windows.Forms.ColumnHeader Field;
        private System.Windows.Forms.Label lbAccountID;
        private AlleDex.AlleDex m_accountID;
        private System.Windows.Forms.CheckBox m_isInsertLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown m_positionsCount;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnUnselect;
        private System.Windows.Forms.Button m_toggleButton;
    }
}
