/*
 * Collects the parameters for an account data request in Excel: which account fields to return,
 * whether to write column names, the output range and an optional number of accounts. Callers read
 * the choices through the properties once the dialog is done. Fields joins the checked item texts.
 * AccountBit, SalesSeriesBit and BrokerageBit sort the checked items, by their position in the
 * list, into three flags. The account count box starts disabled and the lock button switches it on
 * and off, and AccountCount reports 0 while it is off. validateControls overrides the base
 * dialog's hook and runs the base checks on the output range and the field list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using BelraRio.Properties;

namespace BelraRio
{
    /// <summary>
    /// Allows user to enter parameters for AccountData function
    /// </summary>
    public class AccountDataDialog : FormulaParamDialog
    {
        /// <summary>
        ///Mapping between account data fields and their indeces in the account fields checklistview 
        /// </summary>
        private enum AccountDataFields
        {
            /// <summary>
            /// These values are used as positions in m_accFields.Items, so the Bit properties
            /// depend on the order of the items added in InitializeComponent. Reordering either the
            /// enum or the item list changes which checkboxes each flag tests.
            /// </summary>
            accountName = 0,
            accountID,
            lastStatementDate,
            brokerageID,
            brokerageName,
            salesSeriesNumber,
            salesSeriesName
        }

        /// <summary>
        /// fields for whether the number of accounts button should be locked
        /// </summary>
        private bool m_isFixedSize;

        #region Constructor

        /// <summary>
        /// Create a new interface to select account data
        /// </summary>
        /// <param name="i_app">A reference to Excel application</param>
        public AccountDataDialog(Excel.Application i_app)
            : base(i_app)
        {
            InitializeComponent();
            // The disabled count box goes together with m_isFixedSize being false, so the first
            // click on the lock button enables the count.
            m_isFixedSize = false;
            m_accountCount.Enabled = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the selected fields.
        /// </summary>
        public string Fields
        {
            get
            {
                // Takes the Text of each checked item in list order and joins them with commas.
                // For example, checking AccountID and SalesSeriesName gives
                // "AccountID,SalesSeriesName". With nothing checked the result is an empty string.
                string[] selectedProps = new string[m_accFields.CheckedItems.Count];
                for (int i = 0; i < m_accFields.CheckedItems.Count; i++)
                    selectedProps[i] = m_accFields.CheckedItems[i].Text;
                return String.Join(",", selectedProps);
            }
        }

        /// <summary>
        /// True if data on account is requested
        /// </summary>
        public bool AccountBit
        {
            get
            {
                // Tests list positions 0, 1 and 2, which are the AccountID, AccountName and
                // LastStatementDate items.
                return (m_accFields.Items[(int)AccountDataFields.accountName].Checked ||
                    m_accFields.Items[(int)AccountDataFields.accountID].Checked ||
                    m_accFields.Items[(int)AccountDataFields.lastStatementDate].Checked);
            }
        }

        /// <summary>
        /// True if data on account's sales series is requested
        /// </summary>
        public bool SalesSeriesBit
        {
            get
            {
                // Tests list positions 5 and 6, the two sales series items.
                return (m_accFields.Items[(int)AccountDataFields.salesSeriesNumber].Checked ||
                    m_accFields.Items[(int)AccountDataFields.salesSeriesName].Checked);

            }
        }

        /// <summary>
        /// True if data on account's brokerage is requested
        /// </summary>
        public bool BrokerageBit
        {
            get
            {
                // Tests list positions 3 and 4, the two brokerage items.
                return (m_accFields.Items[(int)AccountDataFields.brokerageID].Checked ||
                    m_accFields.Items[(int)AccountDataFields.brokerageName].Checked);
            }
        }

        /// <summary>
        /// Number of accounts to output
        /// </summary>
        public int AccountCount
        {
            get
            {
                // While the box is disabled the result is 0, whatever value it shows. When
                // enabled, the value lies between the designer's Minimum of 1 and Maximum of 10000
                // and starts at 15.
                if (!m_accountCount.Enabled)
                    return 0;
                return (int)m_accountCount.Value;
            }
        }

        /// <summary>
        /// shows if the user wants column names to be inserted
        /// </summary>
        public bool InsertNamesOfColumns
        {
            get
            {
                return m_isInsertLabel.Checked;
            }
        }

        #endregion

        #region Control validation

        /// <summary>
        /// Validate dialog boxes controls
        /// </summary>
        /// <param name="i_arg">If validation fails then set Cancel property to true</param>
        protected override void validateControls(
            [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The issue is a conditional created instance in the call to another method.")]
            CancelEventArgs i_arg)
        {
            // Removes error marks left by an earlier attempt before the checks below add new ones.
            m_errorProvider.Clear();
            outputRange_Validating(m_outRefEdit, i_arg);
            // Here Length is the character length of the joined field string, which is 0 only when
            // no item is checked.
            listViewChecked_Validating(m_accFields, Fields.Length, i_arg);
        }

        #endregion

        #region Control event handlers

        /// <summary>
        /// Handle btnSelectAll click event. 
        /// Select all items in m_accFields checked list box 
        /// </summary>
        /// <param name="sender">Button instance</param>
        /// <param name="e">Parameters of click event</param>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Uses the base helper to set every item in the field list to checked.
            changeListViewItemsCheckState(m_accFields, true);
        }

        /// <summary>
        /// Handle btnUnselect click event. 
        /// Unselect all items in m_accFields checked list box 
        /// </summary>
        /// <param name="sender">Button instance</param>
        /// <param name="e">Parameters of click event</param>
        private void btnUnselect_Click(object sender, EventArgs e)
        {
            changeListViewItemsCheckState(m_accFields, false);
        }

        /// <summary>
        /// toggles the lock for number of accounts mode
        /// </summary>
        /// <param name="sender">Unused</param>
        /// <param name="e">Unused</param>
        private void m_toggleButton_Click(object sender, EventArgs e)
        {
            // Image and Enabled are set from the flag's old value before it is flipped. The first
            // click, with the flag false, shows lock_open, enables the count box and sets the flag
            // to true. The next click restores lock_closed and disables the box, so m_isFixedSize
            // is true exactly when the count is enabled.
            m_toggleButton.Image = m_isFixedSize ? IconResource.lock_closed : IconResource.lock_open;
            m_accountCount.Enabled = !m_isFixedSize;
            m_isFixedSize =! m_isFixedSize;
        }
        #endregion

        #region Form generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose, then lets
            // the base form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("AccountID");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("AccountName");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("LastStatementDate");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("AccountBrokerageID");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("AccountBrokerageName");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("SalesSeriesNumber");
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("SalesSeriesName");
            this.m_accFields = new System.Windows.Forms.ListView();
            this.Field = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnUnselect = new System.Windows.Forms.Button();
            this.m_isInsertLabel = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_accountCount = new System.Windows.Forms.NumericUpDown();
            this.m_toggleButton = new System.Windows.Forms.Button();
            this.panelOutput.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_accountCount)).BeginInit();
            this.SuspendLayout();
            // 
            // panelOutput
            // 
            this.panelOutput.Controls.Add(this.m_toggleButton);
            this.panelOutput.Controls.Add(this.label2);
            this.panelOutput.Controls.Add(this.m_accountCount);
            this.panelOutput.Location = new System.Drawing.Point(0, 230);
            this.panelOutput.Size = new System.Drawing.Size(280, 57);
            this.panelOutput.Controls.SetChildIndex(this.outLabel, 0);
            this.panelOutput.Controls.SetChildIndex(this.m_outRefEdit, 0);
            this.panelOutput.Controls.SetChildIndex(this.m_accountCount, 0);
            this.panelOutput.Controls.SetChildIndex(this.label2, 0);
            this.panelOutput.Controls.SetChildIndex(this.m_toggleButton, 0);
            // 
            // outLabel
            // 
            this.outLabel.Location = new System.Drawing.Point(55, 8);
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(280, 36);
            // 
            // m_description
            // 
            this.m_description.Size = new System.Drawing.Size(150, 13);
            this.m_description.Text = "Select account data to display";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(192, 11);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(111, 11);
            // 
            // panelBottom
            // 
            this.panelBottom.Location = new System.Drawing.Point(0, 287);
            this.panelBottom.Size = new System.Drawing.Size(280, 47);
            // 
            // m_outRefEdit
            // 
            this.m_outRefEdit.Location = new System.Drawing.Point(111, 6);
            this.m_outRefEdit.Size = new System.Drawing.Size(156, 20);
            // 
            // m_accFields
            // 
            this.m_accFields.CheckBoxes = true;
            this.m_accFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Field});
            this.m_accFields.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.StateImageIndex = 0;
            listViewItem9.StateImageIndex = 0;
            listViewItem10.StateImageIndex = 0;
            this.m_accFields.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10});
            this.m_accFields.Location = new System.Drawing.Point(6, 36);
            this.m_accFields.MultiSelect = false;
            this.m_accFields.Name = "m_accFields";
            this.m_accFields.Size = new System.Drawing.Size(265, 126);
            this.m_accFields.TabIndex = 103;
            this.m_accFields.UseCompatibleStateImageBehavior = false;
            this.m_accFields.View = System.Windows.Forms.View.Details;
            // 
            // Field
            // 
            this.Field.Text = "Field";
            this.Field.Width = 150;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSelectAll);
            this.groupBox1.Controls.Add(this.btnUnselect);
            this.groupBox1.Controls.Add(this.m_isInsertLabel);
            this.groupBox1.Controls.Add(this.m_accFields);
            this.groupBox1.Location = new System.Drawing.Point(0, 42);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(277, 185);
            this.groupBox1.TabIndex = 104;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Fields";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(110, 10);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 20);
            this.btnSelectAll.TabIndex = 107;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnUnselect
            // 
            this.btnUnselect.Location = new System.Drawing.Point(191, 10);
            this.btnUnselect.Name = "btnUnselect";
            this.btnUnselect.Size = new System.Drawing.Size(75, 20);
            this.btnUnselect.TabIndex = 108;
            this.btnUnselect.Text = "Select none";
            this.btnUnselect.UseVisualStyleBackColor = true;
            this.btnUnselect.Click += new System.EventHandler(this.btnUnselect_Click);
            // 
            // m_isInsertLabel
            // 
            this.m_isInsertLabel.AutoSize = true;
            this.m_isInsertLabel.Location = new System.Drawing.Point(2, 164);
            this.m_isInsertLabel.Name = "m_isInsertLabel";
            this.m_isInsertLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.m_isInsertLabel.Size = new System.Drawing.Size(138, 17);
            this.m_isInsertLabel.TabIndex = 106;
            this.m_isInsertLabel.Text = ":Insert names of column";
            this.m_isInsertLabel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 13);
            this.label2.TabIndex = 102;
            this.label2.Text = "Number of accounts:";
            // 
            // m_accountCount
            // 
            this.m_accountCount.Location = new System.Drawing.Point(113, 32);
            this.m_accountCount.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_accountCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_accountCount.Name = "m_accountCount";
            this.m_accountCount.Size = new System.Drawing.Size(76, 20);
            this.m_accountCount.TabIndex = 101;
            this.m_accountCount.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // m_toggleButton
            // 
            this.m_toggleButton.Image = global::BelraRio.Properties.Resources.lock_closed;
            this.m_toggleButton.Location = new System.Drawing.Point(193, 30);
            this.m_toggleButton.Name = "m_toggleButton";
            this.m_toggleButton.Size = new System.Drawing.Size(23, 24);
            this.m_toggleButton.TabIndex = 108;
            this.m_toggleButton.UseVisualStyleBackColor = true;
            this.m_toggleButton.Click += new System.EventHandler(this.m_toggleButton_Click);
            // 
            // AccountDataDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 334);
            this.Controls.Add(this.groupBox1);
            this.Name = "AccountDataDialog";
            this.Text = "Get Account Data";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panelOutput, 0);
            this.panelOutput.ResumeLayout(false);
            this.panelOutput.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_accountCount)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Container of account field controls
        /// </summary>
        private System.ComponentModel.IContainer components;

        ///<summary>Account fields</summary>
        ///<exclude></exclude>
        private ListView m_accFields;
        /// <summary>
        /// The single column of m_accFields, with its header hidden and a width of 150.
        /// </summary>
        private ColumnHeader Field;
        /// <summary>
        /// Holds the field list, the two select buttons and the column-name checkbox.
        /// </summary>
        private GroupBox groupBox1;
        /// <summary>
        /// label for numerical field
        /// </summary>
        private Label label2;
        /// <summary>
        /// Text box control that holds the number of accounts
        /// </summary>
        private NumericUpDown m_accountCount;
        /// <summary>
        /// Controls whether label names will be outputed together with data
        /// </summary>
        private CheckBox m_isInsertLabel;
        /// <summary>
        /// Select All button
        /// </summary>
        private Button btnSelectAll;
        /// <summary>
        /// Unselect All button
        /// </summary>
        private Button btnUnselect;
        /// <summary>
        /// toggle button for number of accounts mode
        /// </summary>
        private Button m_toggleButton;
    }
}
