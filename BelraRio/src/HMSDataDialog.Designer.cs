namespace BelraRio
{
    partial class HMSDataDialog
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
            this.m_insertTitleRow = new System.Windows.Forms.CheckBox();
            this.m_dealType = new System.Windows.Forms.ComboBox();
            this.lblDealType = new System.Windows.Forms.Label();
            this.m_groupExchanges = new System.Windows.Forms.GroupBox();
            this.m_listExchanges = new BelraRio.SearchListView();
            this.m_tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.panelDealType = new System.Windows.Forms.Panel();
            this.m_groupFields = new System.Windows.Forms.GroupBox();
            this.m_listFields = new BelraRio.SearchListView();
            this.m_groupProducts = new System.Windows.Forms.GroupBox();
            this.m_listProducts = new BelraRio.SearchListView();
            this.m_groupLocations = new System.Windows.Forms.GroupBox();
            this.m_listLocations = new BelraRio.SearchListView();
            this.panelOutput.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.m_groupExchanges.SuspendLayout();
            this.m_tableLayout.SuspendLayout();
            this.panelDealType.SuspendLayout();
            this.m_groupFields.SuspendLayout();
            this.m_groupProducts.SuspendLayout();
            this.m_groupLocations.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelOutput
            // 
            this.panelOutput.Controls.Add(this.m_insertTitleRow);
            this.panelOutput.Location = new System.Drawing.Point(0, 403);
            this.panelOutput.Size = new System.Drawing.Size(744, 32);
            this.panelOutput.Controls.SetChildIndex(this.outLabel, 0);
            this.panelOutput.Controls.SetChildIndex(this.m_outRefEdit, 0);
            this.panelOutput.Controls.SetChildIndex(this.m_insertTitleRow, 0);
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(744, 36);
            // 
            // m_description
            // 
            this.m_description.Size = new System.Drawing.Size(135, 13);
            this.m_description.Text = "Select HMS data to display";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(651, 6);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(567, 6);
            this.btnOK.Text = "Ok";
            // 
            // panelBottom
            // 
            this.panelBottom.Location = new System.Drawing.Point(0, 435);
            this.panelBottom.Size = new System.Drawing.Size(744, 41);
            // 
            // m_insertTitleRow
            // 
            this.m_insertTitleRow.AutoSize = true;
            this.m_insertTitleRow.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_insertTitleRow.Location = new System.Drawing.Point(294, 8);
            this.m_insertTitleRow.Name = "m_insertTitleRow";
            this.m_insertTitleRow.Size = new System.Drawing.Size(91, 17);
            this.m_insertTitleRow.TabIndex = 101;
            this.m_insertTitleRow.Text = "Insert title row";
            this.m_insertTitleRow.UseVisualStyleBackColor = true;
            // 
            // m_dealType
            // 
            this.m_dealType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dealType.FormattingEnabled = true;
            this.m_dealType.Items.AddRange(new object[] {
            "Bid",
            "Offer",
            "Bids & offers",
            "All"});
            this.m_dealType.Location = new System.Drawing.Point(60, 2);
            this.m_dealType.Margin = new System.Windows.Forms.Padding(3, 3, 21, 3);
            this.m_dealType.Name = "m_dealType";
            this.m_dealType.Size = new System.Drawing.Size(101, 21);
            this.m_dealType.TabIndex = 111;
            // 
            // lblDealType
            // 
            this.lblDealType.Location = new System.Drawing.Point(5, 4);
            this.lblDealType.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblDealType.Name = "lblDealType";
            this.lblDealType.Size = new System.Drawing.Size(52, 13);
            this.lblDealType.TabIndex = 112;
            this.lblDealType.Text = "Deal type";
            // 
            // m_groupExchanges
            // 
            this.m_groupExchanges.Controls.Add(this.m_listExchanges);
            this.m_groupExchanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupExchanges.Location = new System.Drawing.Point(3, 3);
            this.m_groupExchanges.Name = "m_groupExchanges";
            this.m_tableLayout.SetRowSpan(this.m_groupExchanges, 2);
            this.m_groupExchanges.Size = new System.Drawing.Size(180, 361);
            this.m_groupExchanges.TabIndex = 127;
            this.m_groupExchanges.TabStop = false;
            this.m_groupExchanges.Text = "Exchanges";
            // 
            // m_listExchanges
            // 
            this.m_listExchanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listExchanges.LayoutType = BelraRio.SearchListView.Layout.Vertical;
            this.m_listExchanges.Location = new System.Drawing.Point(3, 16);
            this.m_listExchanges.Name = "m_listExchanges";
            this.m_listExchanges.Size = new System.Drawing.Size(174, 342);
            this.m_listExchanges.TabIndex = 6;
            // 
            // m_tableLayout
            // 
            this.m_tableLayout.ColumnCount = 4;
            this.m_tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 186F));
            this.m_tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 186F));
            this.m_tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayout.Controls.Add(this.panelDealType, 3, 0);
            this.m_tableLayout.Controls.Add(this.m_groupFields, 3, 1);
            this.m_tableLayout.Controls.Add(this.m_groupProducts, 2, 0);
            this.m_tableLayout.Controls.Add(this.m_groupLocations, 1, 0);
            this.m_tableLayout.Controls.Add(this.m_groupExchanges, 0, 0);
            this.m_tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayout.Location = new System.Drawing.Point(0, 36);
            this.m_tableLayout.Name = "m_tableLayout";
            this.m_tableLayout.RowCount = 2;
            this.m_tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.m_tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayout.Size = new System.Drawing.Size(744, 367);
            this.m_tableLayout.TabIndex = 7;
            // 
            // panelDealType
            // 
            this.panelDealType.Controls.Add(this.lblDealType);
            this.panelDealType.Controls.Add(this.m_dealType);
            this.panelDealType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDealType.Location = new System.Drawing.Point(561, 3);
            this.panelDealType.Name = "panelDealType";
            this.panelDealType.Size = new System.Drawing.Size(180, 24);
            this.panelDealType.TabIndex = 7;
            // 
            // m_groupFields
            // 
            this.m_groupFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupFields.Controls.Add(this.m_listFields);
            this.m_groupFields.Location = new System.Drawing.Point(561, 30);
            this.m_groupFields.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.m_groupFields.Name = "m_groupFields";
            this.m_groupFields.Size = new System.Drawing.Size(180, 334);
            this.m_groupFields.TabIndex = 131;
            this.m_groupFields.TabStop = false;
            this.m_groupFields.Text = "Fields";
            // 
            // m_listFields
            // 
            this.m_listFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listFields.LayoutType = BelraRio.SearchListView.Layout.Vertical;
            this.m_listFields.Location = new System.Drawing.Point(3, 16);
            this.m_listFields.Name = "m_listFields";
            this.m_listFields.Size = new System.Drawing.Size(174, 315);
            this.m_listFields.TabIndex = 6;
            // 
            // m_groupProducts
            // 
            this.m_groupProducts.Controls.Add(this.m_listProducts);
            this.m_groupProducts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupProducts.Location = new System.Drawing.Point(375, 3);
            this.m_groupProducts.Name = "m_groupProducts";
            this.m_tableLayout.SetRowSpan(this.m_groupProducts, 2);
            this.m_groupProducts.Size = new System.Drawing.Size(180, 361);
            this.m_groupProducts.TabIndex = 129;
            this.m_groupProducts.TabStop = false;
            this.m_groupProducts.Text = "Products";
            // 
            // m_listProducts
            // 
            this.m_listProducts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listProducts.LayoutType = BelraRio.SearchListView.Layout.Vertical;
            this.m_listProducts.Location = new System.Drawing.Point(3, 16);
            this.m_listProducts.Name = "m_listProducts";
            this.m_listProducts.Size = new System.Drawing.Size(174, 342);
            this.m_listProducts.TabIndex = 6;
            // 
            // m_groupLocations
            // 
            this.m_groupLocations.Controls.Add(this.m_listLocations);
            this.m_groupLocations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupLocations.Location = new System.Drawing.Point(189, 3);
            this.m_groupLocations.Name = "m_groupLocations";
            this.m_tableLayout.SetRowSpan(this.m_groupLocations, 2);
            this.m_groupLocations.Size = new System.Drawing.Size(180, 361);
            this.m_groupLocations.TabIndex = 128;
            this.m_groupLocations.TabStop = false;
            this.m_groupLocations.Text = "Locations";
            // 
            // m_listLocations
            // 
            this.m_listLocations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listLocations.LayoutType = BelraRio.SearchListView.Layout.Vertical;
            this.m_listLocations.Location = new System.Drawing.Point(3, 16);
            this.m_listLocations.Name = "m_listLocations";
            this.m_listLocations.Size = new System.Drawing.Size(174, 342);
            this.m_listLocations.TabIndex = 6;
            // 
            // HMSDataDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 476);
            this.Controls.Add(this.m_tableLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(760, 515);
            this.Name = "HMSDataDialog";
            this.ShowIcon = false;
            this.Text = "Get HMS Data";
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panelOutput, 0);
            this.Controls.SetChildIndex(this.m_tableLayout, 0);
            this.panelOutput.ResumeLayout(false);
            this.panelOutput.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.m_groupExchanges.ResumeLayout(false);
            this.m_tableLayout.ResumeLayout(false);
            this.panelDealType.ResumeLayout(false);
            this.m_groupFields.ResumeLayout(false);
            this.m_groupProducts.ResumeLayout(false);
            this.m_groupLocations.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox m_insertTitleRow;
        private System.Windows.Forms.Label lblDealType;
        private System.Windows.Forms.ComboBox m_dealType;
        private System.Windows.Forms.GroupBox m_groupExchanges;
        private SearchListView m_listExchanges;
        private System.Windows.Forms.TableLayoutPanel m_tableLayout;
        private System.Windows.Forms.GroupBox m_groupLocations;
        private SearchListView m_listLocations;
        private System.Windows.Forms.GroupBox m_groupProducts;
        private SearchListView m_listProducts;
        private System.Windows.Forms.GroupBox m_groupFields;
        private SearchListView m_listFields;
        private System.Windows.Forms.Panel panelDealType;
    }
}
