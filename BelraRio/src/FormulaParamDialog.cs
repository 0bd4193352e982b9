using System;
using System.ComponentModel;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace BelraRio
{
    /// <summary>
    /// Base of the data dialogs: an output range box with OK and Cancel. OK validates the controls
    /// and, when nothing failed, raises m_FillCell so that the formulas are written into the sheet.
    /// </summary>
    public class FormulaParamDialog : Form
    {
        /// <summary>
        /// Message shown when the account ID box is left blank
        /// </summary>
        protected const string EmptyAccountID = "Please enter an account ID.";

        /// <summary>
        /// Message shown when the publication ID box is left blank
        /// </summary>
        protected const string EmptyPublicationID = "Please enter a publication ID.";

        /// <summary>
        /// Message shown when the contract box is left blank
        /// </summary>
        protected const string EmptyContract = "Please enter a contract symbol or cell.";

        /// <summary>
        /// Raised by OK once validation passes
        /// </summary>
        public event EventHandler m_FillCell;

        private readonly Excel.Application m_application;

        #region Constructor

        /// <summary>
        /// Create the dialog's common part
        /// </summary>
        /// <param name="i_app">A reference to Excel application</param>
        public FormulaParamDialog(Excel.Application i_app)
        {
            m_application = i_app;
            InitializeComponent();
            m_outRefEdit.SetApplication(i_app);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The Excel application
        /// </summary>
        public Excel.Application Application
        {
            get { return m_application; }
        }

        /// <summary>
        /// The range that the output box names, null when it names none; set, the box shows the
        /// range's address.
        /// </summary>
        public Excel.Range OutputRange
        {
            get
            {
                try
                {
                    return m_application.get_Range(m_outRefEdit.Text);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set
            {
                m_outRefEdit.Text = value.get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            }
        }

        #endregion

        #region Control validation

        /// <summary>
        /// Validate dialog boxes controls
        /// </summary>
        /// <param name="i_arg">If validation fails then set Cancel property to true</param>
        protected virtual void validateControls(CancelEventArgs i_arg)
        {
            m_errorProvider.Clear();
            outputRange_Validating(m_outRefEdit, i_arg);
        }

        /// <summary>
        /// The output box must name a range
        /// </summary>
        protected void outputRange_Validating(AlleDex.AlleDex i_sender, CancelEventArgs i_e)
        {
            ValidatingUtils.Validate(i_sender, i_e, m_errorProvider,
                () => i_sender.Text.Length != 0 && i_sender.GetIsRange() ? "" : "Please select an output range.");
        }

        /// <summary>
        /// At least one field must be checked
        /// </summary>
        protected void listViewChecked_Validating(ListView i_sender, int i_checkedCount, CancelEventArgs i_e)
        {
            ValidatingUtils.Validate(i_sender, i_e, m_errorProvider,
                () => i_checkedCount > 0 ? "" : "Please select field(s).");
        }

        /// <summary>
        /// The box's text must hold no single quote
        /// </summary>
        protected void refEditSingleQuote_Validating(AlleDex.AlleDex i_sender, CancelEventArgs i_e)
        {
            ValidatingUtils.Validate(i_sender, i_e, m_errorProvider,
                () => i_sender.Text.Contains("'") ? "Single quotes are not allowed." : "");
        }

        /// <summary>
        /// The box must not be blank
        /// </summary>
        protected void refEditEmpty_Validating(AlleDex.AlleDex i_sender, CancelEventArgs i_e, string i_message)
        {
            ValidatingUtils.Validate(i_sender, i_e, m_errorProvider,
                () => i_sender.Text.Trim().Length == 0 ? i_message : "");
        }

        /// <summary>
        /// Two boxes that both name ranges must not overlap
        /// </summary>
        protected void rangesIntersection_Validating(AlleDex.AlleDex i_senderA, AlleDex.AlleDex i_senderB, CancelEventArgs i_e)
        {
            ValidatingUtils.Validate(i_senderA, i_e, m_errorProvider, () =>
            {
                if (!i_senderA.GetIsRange() || !i_senderB.GetIsRange())
                    return "";
                Excel.Range a = m_application.get_Range(i_senderA.Text);
                Excel.Range b = m_application.get_Range(i_senderB.Text);
                bool overlap = a.Worksheet == b.Worksheet &&
                    a.Row < b.Row + b.Rows.Count && b.Row < a.Row + a.Rows.Count &&
                    a.Column < b.Column + b.Columns.Count && b.Column < a.Column + a.Columns.Count;
                return overlap ? "The output range must not overlap this cell." : "";
            });
        }

        #endregion

        #region Control event handlers

        /// <summary>
        /// Check or uncheck every item of the list
        /// </summary>
        protected void changeListViewItemsCheckState(ListView i_list, bool i_checked)
        {
            foreach (ListViewItem item in i_list.Items)
                item.Checked = i_checked;
        }

        /// <summary>
        /// Raise m_FillCell
        /// </summary>
        protected void fillFormula()
        {
            m_FillCell?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Validate, then fill when nothing set Cancel
        /// </summary>
        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
            var args = new CancelEventArgs();
            validateControls(args);
            if (!args.Cancel)
                fillFormula();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hidden once closed, so that VisibleChanged reaches the ribbon also where closing raises
        /// none (Mono)
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            Hide();
        }

        #endregion

        #region Form generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.m_description = new System.Windows.Forms.Label();
            this.panelOutput = new System.Windows.Forms.Panel();
            this.outLabel = new System.Windows.Forms.Label();
            this.m_outRefEdit = new AlleDex.AlleDex();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelTop.SuspendLayout();
            this.panelOutput.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.m_description);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(280, 36);
            this.panelTop.TabIndex = 0;
            // 
            // m_description
            // 
            this.m_description.AutoSize = true;
            this.m_description.Location = new System.Drawing.Point(9, 12);
            this.m_description.Name = "m_description";
            this.m_description.Size = new System.Drawing.Size(150, 13);
            this.m_description.TabIndex = 0;
            // 
            // panelOutput
            // 
            this.panelOutput.Controls.Add(this.outLabel);
            this.panelOutput.Controls.Add(this.m_outRefEdit);
            this.panelOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOutput.Location = new System.Drawing.Point(0, 200);
            this.panelOutput.Name = "panelOutput";
            this.panelOutput.Size = new System.Drawing.Size(280, 32);
            this.panelOutput.TabIndex = 1;
            // 
            // outLabel
            // 
            this.outLabel.AutoSize = true;
            this.outLabel.Location = new System.Drawing.Point(55, 9);
            this.outLabel.Name = "outLabel";
            this.outLabel.Size = new System.Drawing.Size(50, 13);
            this.outLabel.TabIndex = 0;
            this.outLabel.Text = "Output :";
            // 
            // m_outRefEdit
            // 
            this.m_outRefEdit.Location = new System.Drawing.Point(111, 6);
            this.m_outRefEdit.MinimumSize = new System.Drawing.Size(10, 20);
            this.m_outRefEdit.Name = "m_outRefEdit";
            this.m_outRefEdit.Size = new System.Drawing.Size(156, 20);
            this.m_outRefEdit.TabIndex = 1;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnOK);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 232);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(280, 41);
            this.panelBottom.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(111, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(192, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // FormulaParamDialog
            // 
            this.ClientSize = new System.Drawing.Size(280, 273);
            this.Controls.Add(this.panelOutput);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormulaParamDialog";
            this.ShowInTaskbar = false;
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelOutput.ResumeLayout(false);
            this.panelOutput.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Container of the common components
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected Panel panelTop;
        protected Label m_description;
        protected Panel panelOutput;
        protected Label outLabel;
        /// <summary>
        /// Output range box
        /// </summary>
        protected AlleDex.AlleDex m_outRefEdit;
        protected Panel panelBottom;
        protected Button btnOK;
        protected Button btnCancel;
        protected ErrorProvider m_errorProvider;
    }
}
