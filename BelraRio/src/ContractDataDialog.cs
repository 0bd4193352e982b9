using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace BelraRio
{
    /// <summary>
    /// Allows user to enter parameters for ContractData function
    /// </summary>
    public class ContractDataDialog : FormulaParamDialog
    {
        /// <summary>
        /// The fields that the formula takes
        /// </summary>
        private static readonly string[] s_fields =
        {
            "LastTrade", "Bid", "Ask", "Open", "High", "Low", "Close", "Volume", "Settlement"
        };

        #region Constructor

        /// <summary>
        /// Create a new interface to select contract data
        /// </summary>
        /// <param name="i_app">A reference to Excel application</param>
        public ContractDataDialog(Excel.Application i_app)
            : base(i_app)
        {
            InitializeComponent();
            m_contract.SetApplication(Application);
            m_fields.m_listView.Columns.Add(new ColumnHeader { Width = 230 });
            m_fields.SetItems(s_fields.Select(field => new[] { field, field }));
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
        /// The checked fields, in list order
        /// </summary>
        public string[] Fields
        {
            get { return m_fields.GetCheckedItemIds().ToArray(); }
        }

        /// <summary>
        /// shows if the user wants a label beside each value
        /// </summary>
        public bool IsInsertLabel
        {
            get { return m_isInsertLabel.Checked; }
        }

        #endregion

        /// <summary>
        /// Empty the field list's search box
        /// </summary>
        public void ClearFilter()
        {
            m_fields.ClearFilter();
        }

        #region Control validation

        /// <summary>
        /// Validate dialog boxes controls
        /// </summary>
        /// <param name="i_arg">If validation fails then set Cancel property to true</param>
        protected override void validateControls(CancelEventArgs i_arg)
        {
            base.validateControls(i_arg);
            listViewChecked_Validating(m_fields.m_listView, Fields.Length, i_arg);
            refEditSingleQuote_Validating(m_contract, i_arg);
            refEditEmpty_Validating(m_contract, i_arg, EmptyContract);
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
            this.lbContract = new System.Windows.Forms.Label();
            this.m_contract = new AlleDex.AlleDex();
            this.grpFields = new System.Windows.Forms.GroupBox();
            this.m_fields = new BelraRio.SearchListView();
            this.m_isInsertLabel = new System.Windows.Forms.CheckBox();
            this.panelOutput.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.grpFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_description
            // 
            this.m_description.Text = "Select contract data to display";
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
            // grpFields
            // 
            this.grpFields.Controls.Add(this.m_fields);
            this.grpFields.Controls.Add(this.m_isInsertLabel);
            this.grpFields.Location = new System.Drawing.Point(3, 68);
            this.grpFields.Name = "grpFields";
            this.grpFields.Size = new System.Drawing.Size(274, 190);
            this.grpFields.TabIndex = 105;
            this.grpFields.TabStop = false;
            this.grpFields.Text = "Fields";
            // 
            // m_fields
            // 
            this.m_fields.LayoutType = BelraRio.SearchListView.Layout.Vertical;
            this.m_fields.Location = new System.Drawing.Point(6, 16);
            this.m_fields.Name = "m_fields";
            this.m_fields.Size = new System.Drawing.Size(262, 146);
            this.m_fields.Sort = false;
            this.m_fields.TabIndex = 0;
            // 
            // m_isInsertLabel
            // 
            this.m_isInsertLabel.AutoSize = true;
            this.m_isInsertLabel.Location = new System.Drawing.Point(6, 167);
            this.m_isInsertLabel.Name = "m_isInsertLabel";
            this.m_isInsertLabel.Size = new System.Drawing.Size(90, 17);
            this.m_isInsertLabel.TabIndex = 1;
            this.m_isInsertLabel.Text = "Insert labels";
            this.m_isInsertLabel.UseVisualStyleBackColor = true;
            // 
            // ContractDataDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 334);
            this.Controls.Add(this.lbContract);
            this.Controls.Add(this.m_contract);
            this.Controls.Add(this.grpFields);
            this.Name = "ContractDataDialog";
            this.Text = "Get Contract Data";
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panelOutput, 0);
            this.panelOutput.ResumeLayout(false);
            this.panelOutput.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.grpFields.ResumeLayout(false);
            this.grpFields.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label lbContract;
        /// <summary>
        /// Contract symbol or cell
        /// </summary>
        private AlleDex.AlleDex m_contract;
        private GroupBox grpFields;
        /// <summary>
        /// Contract fields
        /// </summary>
        private SearchListView m_fields;
        /// <summary>
        /// Controls whether a label is written beside each value
        /// </summary>
        private CheckBox m_isInsertLabel;
    }
}
