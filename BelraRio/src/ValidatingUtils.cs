using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelraRio
{
    /// <summary>
    /// Checks that mark a control with an error and cancel the validation when they fail
    /// </summary>
    internal static class ValidatingUtils
    {
        /// <summary>
        /// Returns an error text, empty when all is well
        /// </summary>
        public delegate string Checker();

        /// <summary>
        /// Run the checker; an error marks the control and sets Cancel
        /// </summary>
        public static void Validate(Control i_control, CancelEventArgs i_e, ErrorProvider i_errorProvider, Checker i_checker)
        {
            string error = i_checker();
            if (!String.IsNullOrEmpty(error))
            {
                i_errorProvider.SetError(i_control, error);
                i_e.Cancel = true;
            }
        }

        /// <summary>
        /// At least one of the two boxes must be filled
        /// </summary>
        public static void ValidateEmptyOneOfRefs(AlleDex.AlleDex i_senderA, AlleDex.AlleDex i_senderB, CancelEventArgs i_e, ErrorProvider i_errorProvider, string i_message)
        {
            Checker bothEmpty = () => i_senderA.Text.Trim().Length == 0 && i_senderB.Text.Trim().Length == 0 ? i_message : "";
            Validate(i_senderA, i_e, i_errorProvider, bothEmpty);
            Validate(i_senderB, i_e, i_errorProvider, bothEmpty);
        }
    }
}
