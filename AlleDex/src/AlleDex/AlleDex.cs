using System;
using System.Data;
using System.Windows.Forms;

namespace AlleDex
{
    /// <summary>
    /// Microsoft Excel RefEdit forms control emulation to use in non-VBA projects.
    /// For example in Excel AddIn projects.
    /// </summary>
    public partial class AlleDex : UserControl
    {

        /// <summary>
        /// Non-null while the host dialog is shrunk.
        /// </summary>
        private MinFormMode m_minForm;
        private bool m_isFocus;
        private bool m_isLeaving;

        private Microsoft.Office.Interop.Excel.Application m_excel;
        
        private bool m_isRange;

        /// <summary>
        /// Get RefEdit text
        /// </summary>
        public override string Text
        {
            get 
            {
                // Reading Text may quote the field first, so a get can change the text.
                verifyText();
                return textBox.Text;
            }
            set
            {
                textBox.Text = value;
            }
        }

        /// <summary>
        /// Initialize 
        /// </summary>
        public AlleDex()
        {
            InitializeComponent();

            m_isFocus = false;
            m_isRange = false;
        }

        /// <summary>
        /// Check if RefEdit has text that represents a range object
        /// </summary>
        /// <returns>True - if text is range</returns>
        public bool GetIsRange()
        {
            return m_isRange;
        }

        /// <summary>
        /// Joins the control to Excel: its text is looked up as a range there, and while the control
        /// has focus a range selected in the sheet is written into it as its address.
        /// </summary>
        /// <param name="i_excel">The Excel application</param>
        public void SetApplication(Microsoft.Office.Interop.Excel.Application i_excel)
        {
            m_excel = i_excel;
            Microsoft.Office.Interop.Excel.AppEvents_SheetSelectionChangeEventHandler handler = sheetSelectionChange;
            m_excel.SheetSelectionChange += handler;
            Disposed += (s, e) => { i_excel.SheetSelectionChange -= handler; };
        }

        private void sheetSelectionChange(object Sh, Microsoft.Office.Interop.Excel.Range Target)
        {
            if (m_isFocus)
            {
                textBox.Text = Target.get_Address(true, true, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Form f = FindForm();

            // Only a control placed on a form gets the closing hook.
            if (f != null)
            {
                f.FormClosing += new FormClosingEventHandler(formClosing);
            }
        }

        private void formClosing(object sender, FormClosingEventArgs e)
        {
            if (m_minForm != null)
            {
                // Closing while the dialog is shrunk is cancelled and the dialog restored, so the
                // first close only restores it.
                e.Cancel = true;
                m_minForm.Restore(this);
                m_minForm = null;
            }
        }

        private void buttonDrop_Click(object sender, EventArgs e)
        {
            if (m_minForm != null)
            {
                m_minForm.Restore(this);
                m_minForm = null;
            }
            else
            {
                m_minForm = new MinFormMode(this);
            }

            textBox.Select();
        }

        private void QUAREVIARefEdit_Enter(object sender, EventArgs e)
        {
            m_isFocus = true;
        }

        private void QUAREVIARefEdit_Leave(object sender, EventArgs e)
        {
            m_isFocus = false;
            // A text change made while leaving does not take the focus back.
            m_isLeaving = true;
            verifyText();
            m_isLeaving = false;

        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Cleared while the control selects its own range, so that the selection is not
            // written back into it, then restored.
            bool isFocus = m_isFocus;
            m_isFocus = false;

            // Any exception from the lookup counts as not a range.
            try
            {
                m_excel.get_Range(textBox.Text).Select();
                m_isRange = true;
            }
            catch(Exception)
            {
                m_isRange = false;
            }


            m_isFocus = isFocus;

            if (!m_isLeaving)
            {
                textBox.Select();
            }
        }

        private void verifyText()
        {
            if (m_isRange == false)
            {
                // Text that already starts or ends with a quote, or is blank, is left unchanged.
                if (!textBox.Text.StartsWith("\"") &&
                    !textBox.Text.EndsWith("\"") &&
                    textBox.Text.Trim().Length != 0)
                {
                    // Example: abc becomes "abc". Assigning here raises TextChanged, which repeats
                    // the range check on the quoted text.
                    textBox.Text = "\"" + textBox.Text + "\"";
                }
            }

        }

    }
}
