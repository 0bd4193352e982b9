/*
 * Collects the parameters of a depth of market formula: a contract, the checked fields among
 * Price, Volume and Side, and how many ask and bid levels to show. The output box and the OK and
 * Cancel buttons come from FormulaParamDialog. Its OK click runs validateControls and raises
 * m_FillCell only when no check set Cancel. Whoever handles m_FillCell then reads the answers
 * through the properties here.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace BelraRio
{
    /// <summary>
    /// Allows user to enter parameters for DOMData function
    /// </summary>
    public class DOMDataDialog : FormulaParamDialog
    {
        #region Constructor

        /// <summary>
        /// Create a new interface to select depth of market data
        /// </summary>
        /// <param name="i_app">A reference to Excel application</param>
        public DOMDataDialog(Excel.Application i_app)
            : base(i_app)
        {
            // Must come before SetApplication, because it creates m_contract; the base constructor
            // has already stored Application.
            InitializeComponent();
            m_contract.SetApplication(Application);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The contract: a cell reference, or a symbol that the box quotes
        /// </summary>
        public string Contract
        {
            get { return m_contract.Text; }
        }

        /// <summary>
        /// The checked fields, comma-joined, e.g. "Price,Volume"
        /// </summary>
        public string Fields
        {
            // Items keep list order, so checking Price and Side gives "Price,Side"; nothing
            // checked gives an empty string, which validation rejects.
            get { return String.Join(",", m_domFields.CheckedItems.Cast<ListViewItem>().Select(item => item.Text)); }
        }

        /// <summary>
        /// Number of ask levels, 0 when not set
        /// </summary>
        public int CountAsks
        {
            get { return (int)m_countAsks.Value; }
        }

        /// <summary>
        /// Number of bid levels, 0 when not set
        /// </summary>
        public int CountBids
        {
            get { return (int)m_countBids.Value; }
        }

        #endregion

        #region Control validation

        /// <summary>
        /// Validate dialog boxes controls
        /// </summary>
        /// <param name="i_arg">If validation fails then set Cancel property to true</param>
        protected override void validateControls(CancelEventArgs i_arg)
        {
            // Runs first: it clears earlier error marks and checks the output box.
            base.validateControls(i_arg);
            // The checked count is passed in because m_domFields is a plain ListView, unlike the
            // SearchListView of the contract dialog.
            listViewChecked_Validating(m_domFields, m_domFields.CheckedItems.Count, i_arg);
            refEditSingleQuote_Validating(m_contract, i_arg);
            refEditEmpty_Validating(m_contract, i_arg, EmptyContract);
            // Compared only when both boxes name ranges, so a typed symbol skips the overlap
            // check.
            rangesIntersection_Validating(m_contract, m_outRefEdit, i_arg);
        }

        #endregion

        #region Form generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Price");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Volume");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Side");
            this.lbContract = new System.Windows.Forms.Label();
            this.m_contract = new AlleDex.AlleDex();
            this.m_domFields = new System.Windows.Forms.ListView();
            this.Field = new System.Windows.Forms.ColumnHeader();
            this.lbAsks = new System.Windows.Forms.Label();
            this.m_countAsks = new System.Windows.Forms.NumericUpDown();
            this.lbBids = new System.Windows.Forms.Label();
            this.m_countBids = new System.Windows.Forms.NumericUpDown();
            this.panelOutput.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_countAsks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_countBids)).BeginInit();
            this.SuspendLayout();
            // 
            // m_description
            // 
            this.m_description.Text = "Select depth of market data to display";
            // 
            // lbContract
            // 
            this.lbContract.AutoSize = true;
            this.lbContract.Location = new System.Drawing.Point(9, 45);
            this.lbContract.Name = "lbContract";
            this.lbContract.Size = new System.Drawing.Size(56, 13);
            this.lbContract.TabIndex = 103;
            this.lbContract.Text = "Contract :";
            // 
            // m_contract
            // 
            this.m_contract.Location = new System.Drawing.Point(67, 42);
            this.m_contract.MinimumSize = new System.Drawing.Size(10, 20);
            this.m_contract.Name = "m_contract";
            this.m_contract.Size = new System.Drawing.Size(200, 20);
            this.m_contract.TabIndex = 104;
            // 
            // m_domFields
            // 
            this.m_domFields.CheckBoxes = true;
            this.m_domFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Field});
            this.m_domFields.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_domFields.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
            this.m_domFields.Location = new System.Drawing.Point(12, 70);
            this.m_domFields.Name = "m_domFields";
            this.m_domFields.Size = new System.Drawing.Size(255, 70);
            this.m_domFields.TabIndex = 105;
            this.m_domFields.UseCompatibleStateImageBehavior = false;
            this.m_domFields.View = System.Windows.Forms.View.Details;
            // 
            // Field
            // 
            this.Field.Text = "Field";
            this.Field.Width = 150;
            // 
            // lbAsks
            // 
            this.lbAsks.AutoSize = true;
            this.lbAsks.Location = new System.Drawing.Point(9, 150);
            this.lbAsks.Name = "lbAsks";
            this.lbAsks.Size = new System.Drawing.Size(60, 13);
            this.lbAsks.TabIndex = 106;
            this.lbAsks.Text = "Ask levels :";
            // 
            // m_countAsks
            // 
            this.m_countAsks.Location = new System.Drawing.Point(80, 148);
            this.m_countAsks.Name = "m_countAsks";
            this.m_countAsks.Size = new System.Drawing.Size(50, 20);
            this.m_countAsks.TabIndex = 107;
            this.m_countAsks.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lbBids
            // 
            this.lbBids.AutoSize = true;
            this.lbBids.Location = new System.Drawing.Point(140, 150);
            this.lbBids.Name = "lbBids";
            this.lbBids.Size = new System.Drawing.Size(60, 13);
            this.lbBids.TabIndex = 108;
            this.lbBids.Text = "Bid levels :";
            // 
            // m_countBids
            // 
            this.m_countBids.Location = new System.Drawing.Point(210, 148);
            this.m_countBids.Name = "m_countBids";
            this.m_countBids.Size = new System.Drawing.Size(50, 20);
            this.m_countBids.TabIndex = 109;
            this.m_countBids.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // DOMDataDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 250);
            this.Controls.Add(this.lbContract);
            this.Controls.Add(this.m_contract);
            this.Controls.Add(this.m_domFields);
            this.Controls.Add(this.lbAsks);
            this.Controls.Add(this.m_countAsks);
            this.Controls.Add(this.lbBids);
            this.Controls.Add(this.m_countBids);
            this.Name = "DOMDataDialog";
            this.Text = "Get DOM Data";
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panelOutput, 0);
            this.panelOutput.ResumeLayout(false);
            this.panelOutput.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_countAsks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_countBids)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label lbContract;
        /// <summary>
        /// Contract symbol or cell
        /// </summary>
        private AlleDex.AlleDex m_contract;
        /// <summary>
        /// DOM fields
        /// </summary>
        private ListView m_domFields;
        private ColumnHeader Field;
        private Label lbAsks;
        /// <summary>
        /// Number of ask levels
        /// </summary>
        private NumericUpDown m_countAsks;
        private Label lbBids;
        /// <summary>
        /// Number of bid levels
        /// </summary>
        private NumericUpDown m_countBids;
    }
}
