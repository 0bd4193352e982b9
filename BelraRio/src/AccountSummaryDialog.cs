/*
 * Collects the parameters for an account summary request in Excel: an account ID entered in an
 * AlleDex box, the summary fields checked in a list, whether to write column names, and the output
 * range. Once the dialog is done, callers read AccountID, Fields and IsInsertLabel.
 * validateControls overrides the base dialog's hook: it clears old errors, then runs the base
 * checks on the output range, the field list and the account ID box. Each check receives the same
 * event arguments, so any of them can cancel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace BelraRio
{
    /// <summary>
    /// Allows user to enter parameters for AccountSummary function
    /// </summary>
    public class AccountSummaryDialog : FormulaParamDialog
    {
        #region Constructor

        /// <summary>
        /// Create a new interface to select account summary data
        /// </summary>
        /// <param name="i_app">A reference to Excel application</param>
        public AccountSummaryDialog(Excel.Application i_app)
            : base(i_app)
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates m_accountID. It hands the control
            // the Excel application that the base class holds.
            m_accountID.SetApplication(Application);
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
            // Clears error marks from a previous attempt before the checks below run.
            m_errorProvider.Clear();
            outputRange_Validating(m_outRefEdit, i_arg);
            // Here Fields is an array, so Length is the number of checked items, which is 0 when
            // none are checked.
            listViewChecked_Validating(m_accSummaryFields, Fields.Length, i_arg);
            // None of these checks returns early, so all of them run and each can flag its own
            // control. The account ID box is checked for quotes, for being empty (using the
            // EmptyAccountID message), and for overlapping the output range.
            refEditSingleQuote_Validating(m_accountID, i_arg);
            refEditEmpty_Validating(m_accountID, i_arg, EmptyAccountID);
            rangesIntersection_Validating(m_accountID, m_outRefEdit, i_arg);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the selected fields.
        /// </summary>
        public string[] Fields
        {
            get
            {
                // Returns the Text of each checked item in list order as an array, without joining
                // them. With nothing checked it returns an empty array.
                string[] selectedFields = new string[m_accSummaryFields.CheckedItems.Count];
                for (int i = 0; i < m_accSummaryFields.CheckedItems.Count; i++)
                    selectedFields[i] = m_accSummaryFields.CheckedItems[i].Text;
                return selectedFields;
            }
        }

        /// <summary>
        /// shows if the user wants names of columns to be outputed together with data
        /// </summary>
        public bool IsInsertLabel
        {
            get 
            {
                return m_isInsertLabel.Checked;
            }
        }

        /// <summary>
        /// Gets the account id.
        /// </summary>
        public string AccountID
        {
            // Returns the box text as typed, without trimming or parsing it here.
            get { return m_accountID.Text; }
        }

        #endregion

        #region Control event handlers

        /// <summary>
        /// Handle btnSelectAll click event. 
        /// Select all items in m_accSummaryFields checked list box 
        /// </summary>
        /// <param name="sender">Button instance</param>
        /// <param name="e">Parameters of click event</param>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Uses the base helper to set every summary field item to checked.
            changeListViewItemsCheckState(m_accSummaryFields, true);
        }

        /// <summary>
        /// Handle btnUnselect click event. 
        /// Unselect all items in m_accSummaryFields checked list box 
        /// </summary>
        /// <param name="sender">Button instance</param>
        /// <param name="e">Parameters of click event</param>
        private void btnUnselect_Click(object sender, EventArgs e)
        {
            // Uses the base helper to clear the check on every summary field item.
            changeListViewItemsCheckState(m_accSummaryFields, false);
        }
        #endregion

        #region Form generated code

        /// <summary>
        /// Container of account fields controls
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose, then passes
            // the call on to the base form.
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
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("PurchasingPower");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("TotalMargin");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Currency");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("OTE");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("MVO");
            this.lbAccountID = new System.Windows.Forms.Label();
            this.m_accSummaryFields = new System.Windows.Forms.ListView();
            this.Field = new System.Windows.Forms.ColumnHeader();
            this.grpAccountSummary = new System.Windows.Forms.GroupBox();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnUnselect = new System.Windows.Forms.Button();
            this.m_isInsertLabel = new System.Windows.Forms.CheckBox();
            this.m_accountID = new AlleDex.AlleDex();
            this.panelOutput.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.grpAccountSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelOutput
            // 
            this.panelOutput.Location = new System.Drawing.Point(0, 223);
            this.panelOutput.Size = new System.Drawing.Size(278, 32);
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(278, 36);
            // 
            // m_description
            // 
            this.m_description.Size = new System.Drawing.Size(194, 13);
            this.m_description.Text = "Select account summary data to display";
            // 
            // panelBottom
            // 
            this.panelBottom.Location = new System.Drawing.Point(0, 255);
            this.panelBottom.Size = new System.Drawing.Size(278, 41);
            // 
            // lbAccountID
            // 
            this.lbAccountID.AutoSize = true;
            this.lbAccountID.Location = new System.Drawing.Point(2, 45);
            this.lbAccountID.Name = "lbAccountID";
            this.lbAccountID.Size = new System.Drawing.Size(67, 13);
            this.lbAccountID.TabIndex = 103;
            this.lbAccountID.Text = "Account ID :";
            // 
            // m_accSummaryFields
            // 
            this.m_accSummaryFields.CheckBoxes = true;
            this.m_accSummaryFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Field});
            this.m_accSummaryFields.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.StateImageIndex = 0;
            this.m_accSummaryFields.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8});
            this.m_accSummaryFields.Location = new System.Drawing.Point(6, 41);
            this.m_accSummaryFields.MultiSelect = false;
            this.m_accSummaryFields.Name = "m_accSummaryFields";
            this.m_accSummaryFields.Size = new System.Drawing.Size(265, 90);
            this.m_accSummaryFields.TabIndex = 103;
            this.m_accSummaryFields.UseCompatibleStateImageBehavior = false;
            this.m_accSummaryFields.View = System.Windows.Forms.View.Details;
            // 
            // Field
            // 
            this.Field.Text = "Field";
            this.Field.Width = 150;
            // 
            // grpAccountSummary
            // 
            this.grpAccountSummary.Controls.Add(this.btnSelectAll);
            this.grpAccountSummary.Controls.Add(this.btnUnselect);
            this.grpAccountSummary.Controls.Add(this.m_isInsertLabel);
            this.grpAccountSummary.Controls.Add(this.m_accSummaryFields);
            this.grpAccountSummary.Location = new System.Drawing.Point(0, 61);
            this.grpAccountSummary.Name = "grpAccountSummary";
            this.grpAccountSummary.Size = new System.Drawing.Size(275, 157);
            this.grpAccountSummary.TabIndex = 105;
            this.grpAccountSummary.TabStop = false;
            this.grpAccountSummary.Text = "Fields";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(116, 15);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 20);
            this.btnSelectAll.TabIndex = 109;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnUnselect
            // 
            this.btnUnselect.Location = new System.Drawing.Point(196, 15);
            this.btnUnselect.Name = "btnUnselect";
            this.btnUnselect.Size = new System.Drawing.Size(75, 20);
            this.btnUnselect.TabIndex = 110;
            this.btnUnselect.Text = "Select none";
            this.btnUnselect.UseVisualStyleBackColor = true;
            this.btnUnselect.Click += new System.EventHandler(this.btnUnselect_Click);
            // 
            // m_isInsertLabel
            // 
            this.m_isInsertLabel.AutoSize = true;
            this.m_isInsertLabel.Location = new System.Drawing.Point(2, 137);
            this.m_isInsertLabel.Name = "m_isInsertLabel";
            this.m_isInsertLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.m_isInsertLabel.Size = new System.Drawing.Size(138, 17);
            this.m_isInsertLabel.TabIndex = 104;
            this.m_isInsertLabel.Text = ":Insert names of column";
            this.m_isInsertLabel.UseVisualStyleBackColor = true;
            // 
            // m_accountID
            // 
            this.m_accountID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_accountID.Location = new System.Drawing.Point(67, 42);
            this.m_accountID.MaximumSize = new System.Drawing.Size(1000, 100);
            this.m_accountID.MinimumSize = new System.Drawing.Size(10, 20);
            this.m_accountID.Name = "m_accountID";
            this.m_accountID.Size = new System.Drawing.Size(188, 20);
            this.m_accountID.TabIndex = 106;
            // 
            // AccountSummaryDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(278, 296);
            this.Controls.Add(this.m_accountID);
            this.Controls.Add(this.grpAccountSummary);
            this.Controls.Add(this.lbAccountID);
            this.Name = "AccountSummaryDialog";
            this.Text = "Get Account Summary";
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panelOutput, 0);
            this.Controls.SetChildIndex(this.lbAccountID, 0);
            this.Controls.SetChildIndex(this.grpAccountSummary, 0);
            this.Controls.SetChildIndex(this.m_accountID, 0);
            this.panelOutput.ResumeLayout(false);
            this.panelOutput.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.grpAccountSummary.ResumeLayout(false);
            this.grpAccountSummary.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Label for account ID text field
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification="")]
        private Label lbAccountID;
        /// <summary>
        /// Account summary fields
        /// </summary>
        /// <exclude></exclude>
        private ListView m_accSummaryFields;
        /// <summary>
        /// The single column of m_accSummaryFields, with its header hidden and a width of 150.
        /// </summary>
        private ColumnHeader Field;
        /// <summary>
        /// Holds the summary field list, the two select buttons and the column-name checkbox.
        /// </summary>
        private GroupBox grpAccountSummary;
        /// <summary>
        /// Account ID box
        /// </summary>
        private AlleDex.AlleDex m_accountID;
        /// <summary>
        /// Controls whether to include names of field columns
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification="")]
        private CheckBox m_isInsertLabel;
        /// <summary>
        /// Select All button
        /// </summary>
        private Button btnSelectAll;
        /// <summary>
        /// Unselect All button
        /// </summary>
        private Button btnUnselect;
    }
}
