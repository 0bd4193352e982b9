using System;
using System.Linq;
using System.Windows.Forms;
using BelraRio;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// Starts the add-in the way the host example does: the Excel stand-in with XLSpecialUDF loaded,
    /// a window standing for Excel's, ThisAddIn started and the ribbon loaded.
    /// </summary>
    sealed class AddInHost : IDisposable
    {
        public readonly Excel.Application Excel = new Excel.Application();
        public readonly Form Window = new Form();
        public readonly RibbonBase Ribbon;

        public AddInHost()
        {
            Window.Show();
            Excel.LoadAutomationAddIn(new PelvoDor.XLSpecialUDF());
            Excel.Hwnd = Window.Handle.ToInt32();
            var factory = new RibbonFactory();
            new ThisAddIn(Excel, factory).Startup();
            Ribbon = factory.Ribbons.Single();
            Ribbon.PerformLoad();
        }

        public RibbonButton Button(string name)
        {
            return Ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>().Single(b => b.Name == name);
        }

        public T Open<T>(string button) where T : Form
        {
            Button(button).PerformClick();
            Ui.Pump();
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>
        /// Clicks OK; message boxes are answered OK and the logon that a fill tries is cancelled.
        /// </summary>
        public static System.Collections.Generic.List<string> OK(Form dialog)
        {
            return Ui.Answer(() => Ui.Field<Button>(dialog, "btnOK").PerformClick(),
                f => f is LoginDialog ? DialogResult.Cancel : DialogResult.OK);
        }

        /// <summary>
        /// Types into a box as a user does: focus, text, then focus moves on.
        /// </summary>
        public static void Type(Form dialog, string box, string text)
        {
            var control = Ui.Field<AlleDex.AlleDex>(dialog, box);
            control.Focus();
            Ui.Pump(30);
            control.Text = text;
            Ui.Field<Button>(dialog, "btnCancel").Focus();
            Ui.Pump(30);
        }

        public static void Check(ListView list, params string[] texts)
        {
            foreach (ListViewItem item in list.Items)
                if (texts.Contains(item.Text))
                    item.Checked = true;
        }

        public string Formula(string cell)
        {
            return (string)Excel.get_Range(cell).Formula;
        }

        public System.Collections.Generic.List<string> LogOn(string user, string password)
        {
            return Ui.Answer(() => { Button("logonButton").PerformClick(); Ui.Pump(400); }, f =>
            {
                if (f is LoginDialog)
                {
                    Ui.Field<TextBox>(f, "m_userName").Text = user;
                    Ui.Field<TextBox>(f, "m_password").Text = password;
                }
                return DialogResult.OK;
            });
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
        }
    }
}
