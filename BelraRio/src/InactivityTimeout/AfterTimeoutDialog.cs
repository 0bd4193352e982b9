/*
 * Tells the user that an inactivity logoff happened, in a fixed, top-most dialog centered on the
 * screen.
 */
using System.Windows.Forms;

namespace BelraRio.InactivityTimeout
{
    /// <summary>
    /// Shown after an inactivity logoff
    /// </summary>
    public class AfterTimeoutDialog : Form
    {
        public AfterTimeoutDialog()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_message = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_message
            // 
            this.m_message.Location = new System.Drawing.Point(12, 12);
            this.m_message.Name = "m_message";
            this.m_message.Size = new System.Drawing.Size(300, 40);
            this.m_message.Text = "You were logged off after a period of inactivity. Log on again to update your formulas.";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(237, 60);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // AfterTimeoutDialog
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(324, 95);
            this.Controls.Add(this.m_message);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AfterTimeoutDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QUAREVIA XL logged off";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion

        private Label m_message;
        /// <summary>
        /// Being the AcceptButton with an OK DialogResult, this lets Enter or a click close the
        /// dialog with OK.
        /// </summary>
        private Button btnOK;
    }
}
