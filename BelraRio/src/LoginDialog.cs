/*
 * Asks for a user name and a masked password in a dialog centered on its parent. Enter means Logon
 * (OK) and Escape means Cancel, and the caller reads Params once the dialog closes.
 */
using System.Windows.Forms;
using ToolkitBridgeCLR;

namespace BelraRio
{
    /// <summary>
    /// Asks for the user name and password to log on with
    /// </summary>
    public class LoginDialog : Form
    {
        public LoginDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The logon parameters from the user name and password boxes
        /// </summary>
        public CLRLogonParams Params
        {
            // Each read builds new parameters from the boxes' current text, so a read before the
            // user types gives empty strings.
            get { return new CLRLogonParams { m_userName = m_userName.Text, m_password = m_password.Text }; }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbUserName = new System.Windows.Forms.Label();
            this.m_userName = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.m_password = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new System.Drawing.Point(12, 15);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Text = "User name :";
            // 
            // m_userName
            // 
            this.m_userName.Location = new System.Drawing.Point(90, 12);
            this.m_userName.Name = "m_userName";
            this.m_userName.Size = new System.Drawing.Size(160, 20);
            this.m_userName.TabIndex = 0;
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(12, 41);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Text = "Password :";
            // 
            // m_password
            // 
            this.m_password.Location = new System.Drawing.Point(90, 38);
            this.m_password.Name = "m_password";
            this.m_password.Size = new System.Drawing.Size(160, 20);
            this.m_password.TabIndex = 1;
            this.m_password.UseSystemPasswordChar = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(94, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Logon";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(175, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // LoginDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(264, 107);
            this.Controls.Add(this.lbUserName);
            this.Controls.Add(this.m_userName);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.m_password);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "QUAREVIA XL logon";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label lbUserName;
        private TextBox m_userName;
        private Label lbPassword;
        private TextBox m_password;
        private Button btnOK;
        private Button btnCancel;
    }
}
