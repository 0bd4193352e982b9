using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using BelraRio.Properties;
namespace BelraRio
{
    public partial class PositionsDataDialog : FormulaParamDialog
    {
        private bool m_isFixedSize;

        /// <summary>
        /// Constructor
        /// </summary>
        public PositionsDataDialog(Microsoft.Office.Interop.Excel.Application i_app)
            : base(i_app)
        {
            InitializeComponent();
            m_accountID.SetApplication(Application);

            // Starts in the locked state to match the designer's closed-lock icon, with the count
            // ignored until the user opens the lock.
            m_isFixedSize = false;
            m_positionsCount.Enabled = false;
        }

        /// <summary>
        /// Validating when User click at "OK" button
        /// </summary>
        override protected void validateControls(CancelEventArgs i_arg)
        {
            // Cleared first so errors left from an earlier OK press do not remain after the input
            // is corrected.
            m_errorProvider.Clear();
            outputRange_Validating(m_outRefEdit, i_arg);
            // Fields.Length is the length of the comma-joined names, so it is zero only when
            // nothing is checked.
            listViewChecked_Validating(m_posDataFields, Fields.Length, i_arg);
            refEditSingleQuote_Validating(m_accountID, i_arg);
            refEditEmpty_Validating(m_accountID, i_arg, EmptyAccountID);
            rangesIntersection_Validating(m_accountID, m_outRefEdit, i_arg);
        }

        /// <summary>
        /// Returns selected columns
        /// </summary>
        public string Fields
        {
            get
            {
                string[] selectedFields = new string[m_posDataFields.CheckedItems.Count];
                for (int i = 0; i < m_posDataFields.CheckedItems.Count; ++i)
                {
                    selectedFields[i] = m_posDataFields.CheckedItems[i].Text;
                }
                // Names are joined in list order with no spaces, e.g. Contract and Price give
                // "Contract,Price".
                return String.Join(",", selectedFields);
            }
        }
        /// <summary>
        /// Returns info about Account Id
        /// </summary>
        public string AccountID
        {
            get { return m_accountID.Text; }
        }
        /// <summary>
        /// Returns true if names of columns should be inserted
        /// </summary>
        public bool InsertNamesOfColumns
        {
            get { return m_isInsertLabel.Checked; }
        }

        /// <summary>
        /// Returns info about positions count
        /// </summary>
        public int PositionsCount
        {
            // Zero means no fixed count: the spinner is enabled only while the lock is open, and
            // its own range is 1 to 1000000, so 0 never comes from the control.
            get { return m_positionsCount.Enabled ? (int)(m_positionsCount.Value) : 0; }
        }
        
        /// <summary>
        /// Select all elements 
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            changeListViewItemsCheckState(m_posDataFields, true);
        }

        /// <summary>
        /// Uncheck all elements 
        /// </summary>
        private void btnUnselect_Click(object sender, EventArgs e)
        {
            changeListViewItemsCheckState(m_posDataFields, false);
        }

        /// <summary>
        /// Changes Icon of toggle button
        /// </summary>
        private void m_toggleButton_Click(object sender, EventArgs e)
        {
            // The flag still holds the old state here, so the icon and the spinner's enabled state
            // both follow the state being switched to; flipping the flag first would invert them.
            m_toggleButton.Image = m_isFixedSize ? IconResource.lock_closed : IconResource.lock_open;
            m_positionsCount.Enabled = !m_isFixedSize;
            m_isFixedSize = !m_isFixedSize;
        }
    }
}
