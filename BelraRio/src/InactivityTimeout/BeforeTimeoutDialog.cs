/*
 * Counts down to an inactivity logoff in a top-most dialog. The Shown event and a one-second timer
 * both refresh the time left, and reaching the deadline closes the dialog with OK. Enter and
 * Escape both act as Stay logged on.
 */
using System;
using System.Windows.Forms;

namespace BelraRio.InactivityTimeout
{
    /// <summary>
    /// Warns that an inactivity logoff comes, counting down. When the time runs out it closes with
    /// OK; Log off closes with Abort; Stay logged on closes with Cancel.
    /// </summary>
    public class BeforeTimeoutDialog : Form
    {
        private readonly DateTime m_deadline;

        /// <param name="i_left">Time left before the logoff</param>
        public BeforeTimeoutDialog(TimeSpan i_left)
        {
            InitializeComponent();
            // The deadline is fixed once from the clock, so each tick works out the time left
            // again instead of counting ticks, and late ticks cause no drift.
            m_deadline = DateTime.Now + i_left;
            // Without this the label stays empty until the first tick, a second after the dialog
            // opens.
            Shown += (s, e) => showTimeLeft();
            m_timer.Tick += (s, e) => showTimeLeft();
            m_timer.Start();
        }

        private void showTimeLeft()
        {
            TimeSpan left = m_deadline - DateTime.Now;
            // Zero or negative means time is up; the timer is stopped first so later ticks do not
            // set the result again.
            if (left <= TimeSpan.Zero)
            {
                m_timer.Stop();
                DialogResult = DialogResult.OK;
                return;
            }
            // The mm part is the minutes component only, so 1h05m left shows as 05:00.
            m_message.Text = String.Format("You have been inactive. You will be logged off in {0:mm\\:ss}.", left);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is created without a container, so it is disposed here.
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_timer = new System.Windows.Forms.Timer();
            this.m_message = new System.Windows.Forms.Label();
            this.btnStay = new System.Windows.Forms.Button();
            this.btnLogoff = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_timer
            // 
            this.m_timer.Interval = 1000;
            // 
            // m_message
            // 
            this.m_message.Location = new System.Drawing.Point(12, 12);
            this.m_message.Name = "m_message";
            this.m_message.Size = new System.Drawing.Size(300, 40);
            // 
            // btnStay
            // 
            this.btnStay.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnStay.Location = new System.Drawing.Point(106, 60);
            this.btnStay.Name = "btnStay";
            this.btnStay.Size = new System.Drawing.Size(110, 23);
            this.btnStay.TabIndex = 0;
            this.btnStay.Text = "Stay logged on";
            // 
            // btnLogoff
            // 
            this.btnLogoff.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnLogoff.Location = new System.Drawing.Point(222, 60);
            this.btnLogoff.Name = "btnLogoff";
            this.btnLogoff.Size = new System.Drawing.Size(90, 23);
            this.btnLogoff.TabIndex = 1;
            this.btnLogoff.Text = "Log off";
            // 
            // BeforeTimeoutDialog
            // 
            this.AcceptButton = this.btnStay;
            this.CancelButton = this.btnStay;
            this.ClientSize = new System.Drawing.Size(324, 95);
            this.Controls.Add(this.m_message);
            this.Controls.Add(this.btnStay);
            this.Controls.Add(this.btnLogoff);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BeforeTimeoutDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QUAREVIA XL inactivity";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion

        private Timer m_timer;
        private Label m_message;
        private Button btnStay;
        private Button btnLogoff;
    }
}
