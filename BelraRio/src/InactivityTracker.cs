/*
 * Watches system-wide user idle time and, shortly before the configured timeout, shows a countdown
 * warning, then logs off through the supplied callback or starts waiting again.
 * SetInactivityTimeout arms a timer. Each tick stops it, reads the idle time from
 * GetLastInputInfo, and either reschedules for the remaining gap or shows the warning. Dispose
 * releases the timer.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System;
using BelraRio.InactivityTimeout;

namespace BelraRio
{
    //-------------------------------------------------------------------------
    internal class InactivityTracker : IDisposable
    {
        //---------------------------------------------------------------------
        public InactivityTracker(Action onInactivityTimeout)
        {
            if (onInactivityTimeout == null)
            {
                throw new ArgumentNullException("onInactivityTimeout");
            }

            m_logoffFn = onInactivityTimeout;
            // The handler is attached once here, but the timer only starts when
            // SetInactivityTimeout schedules a check.
            m_timer.Tick += inactivityCheck;
        }

        //---------------------------------------------------------------------
        public void SetInactivityTimeout(UInt32 inactivityTimeoutMin)
        {
            m_inactivityTimeout = TimeSpan.FromMinutes(inactivityTimeoutMin);
            // A zero timeout disables tracking: nothing is scheduled, and inactivityCheck also
            // returns early.
            if (m_inactivityTimeout <= TimeSpan.Zero)
                return;
            // warning shouldn't be shown to the user more than 5 min
            // ... and not earlier than 20% of inactivity timeout
            var r = inactivityTimeoutMin * gc_percantageOfShowingWarning;
            // The lead time is the smaller of 20% of the timeout and 5 minutes. With 10 min, the
            // lead is 2 min and the warning comes after 8 min idle. With 60 min, 12 is capped to
            // 5, so the warning comes after 55 min.
            m_idleTimeWithoutWarning = m_inactivityTimeout - TimeSpan.FromMinutes(Math.Min(r, gc_maxShowWarningTime.TotalMinutes));
            scheduleIncativityCheck(m_idleTimeWithoutWarning);
        }
        //---------------------------------------------------------------------
        void scheduleIncativityCheck(TimeSpan delayInterval)
        {
            var interval = delayInterval.TotalMilliseconds;
			// (intervals above Int32.MaxValue are ignored to avoid overflow)
            if ((interval > 0) && (interval <= Int32.MaxValue))
            {
                // Non-positive delays are skipped as well, which leaves the timer stopped.
                m_timer.Interval = (int)interval;
                m_timer.Start();
            }
        }
        //---------------------------------------------------------------------
        void inactivityCheck(object sender, EventArgs e)
        {
            // Stopping first keeps the timer from ticking again while a modal dialog is open; each
            // branch below restarts it explicitly if needed.
            m_timer.Stop();
            if (m_inactivityTimeout <= TimeSpan.Zero)
                return;

            var lastInputTime = getLastInputTime();
            if ( lastInputTime >= m_idleTimeWithoutWarning )
            {
                // need to show warning dialog
                var warningDlg = new BeforeTimeoutDialog(m_inactivityTimeout - lastInputTime);
                var res = warningDlg.ShowDialog();
                warningDlg.Dispose();
                if ( res == DialogResult.OK  )
                {
                    // need to logoff
                    m_logoffFn();
					// show questionnaire
					var afterTimeoutDialog = new AfterTimeoutDialog();
					afterTimeoutDialog.ShowDialog();
					afterTimeoutDialog.Dispose();
                }
                else 
                if ( res == DialogResult.Abort )
                {
                    // need to logoff, not ask questionnaire
                    m_logoffFn();
                }
                else
                {
                    // start a cycle again, inactivity time allowed for showing warning again
                    scheduleIncativityCheck(m_idleTimeWithoutWarning);
                }
            }
            else 
            {
                // With an 8 min threshold and 3 min idle, the next check comes in 5 min, the
                // earliest point the threshold can be reached.
                scheduleIncativityCheck(m_idleTimeWithoutWarning - lastInputTime);
            }
        }
        //-----------------------------------------------------------------
        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        //-----------------------------------------------------------------
        TimeSpan getLastInputTime()
        {
            double idle = 0;
            LASTINPUTINFO lastInputInfo;
            lastInputInfo = new LASTINPUTINFO
            {
                cbSize = (UInt32)Marshal.SizeOf(typeof(LASTINPUTINFO)), 
                dwTime = 0
            };
            if (GetLastInputInfo(ref lastInputInfo))
            {
                // Both values are milliseconds since system start. Subtracting them as UInt32
                // wraps modulo 2^32, so the difference stays correct when the tick count rolls
                // over. If the call fails, idle stays 0 and the user counts as active.
                idle = (UInt32)Environment.TickCount - lastInputInfo.dwTime;
            }
            return TimeSpan.FromMilliseconds(Math.Max(idle, 0));
        }
        //---------------------------------------------------------------------
        #region IDisposable Members
        public void Dispose()
        {
            m_timer.Dispose();
        }
        #endregion
        /// <summary>
        /// This is a Windows Forms timer, so ticks and the dialogs they open run on the UI thread.
        /// </summary>
        readonly Timer m_timer = new Timer();
        TimeSpan m_inactivityTimeout;
        /// <summary>
        /// The idle duration after which the warning is shown.
        /// </summary>
        TimeSpan m_idleTimeWithoutWarning;
        const double gc_percantageOfShowingWarning = 0.20;
        static readonly TimeSpan gc_maxShowWarningTime = TimeSpan.FromMinutes(5);
        Action m_logoffFn;
    }
}
