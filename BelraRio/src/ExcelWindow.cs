using System;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace BelraRio
{
    /// <summary>
    /// Excel's main window: the owner of the dialogs and message boxes, and the UI thread that
    /// callbacks from other threads are re-posted to.
    /// </summary>
    internal sealed class ExcelWindow : IWin32Window
    {
        private readonly Excel.Application m_application;

        /// <summary>
        /// Created on the UI thread, so that calls can be marshalled to it
        /// </summary>
        private readonly Control m_uiThread = new Control();

        public ExcelWindow(Excel.Application i_app)
        {
            m_application = i_app;
            m_uiThread.CreateControl();
        }

        public IntPtr Handle
        {
            get { return new IntPtr(m_application.Hwnd); }
        }

        public bool InvokeRequired
        {
            get { return m_uiThread.InvokeRequired; }
        }

        public IAsyncResult BeginInvoke(Delegate i_method, params object[] i_args)
        {
            return m_uiThread.BeginInvoke(i_method, i_args);
        }

        /// <summary>
        /// Place the dialog over the middle of the Excel window
        /// </summary>
        public void Center(Form i_dialog)
        {
            Control excel = Control.FromHandle(Handle);
            if (excel == null)
            {
                i_dialog.StartPosition = FormStartPosition.CenterScreen;
                return;
            }
            Rectangle bounds = excel.RectangleToScreen(excel.ClientRectangle);
            i_dialog.StartPosition = FormStartPosition.Manual;
            i_dialog.Location = new Point(bounds.Left + (bounds.Width - i_dialog.Width) / 2, bounds.Top + (bounds.Height - i_dialog.Height) / 2);
        }
    }
}
