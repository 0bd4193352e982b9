/*
 * Shrinks a form down to a single control and later puts it back. The constructor snapshots the
 * form's client size, minimum size and border style, plus the control's bounds and parent. It then
 * makes the control fill a fixed-border client area of its own height and hides every other
 * visible direct child of the form. Restore, given the same control, writes that snapshot back and
 * reshows only the children it hid.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlleDex
{
    class MinFormMode
    {
        readonly Rectangle _controlBounds;
        readonly Control _controlParent;
        readonly List<Control> _hiddenControls = new List<Control>();
        readonly Size _formClientSize;
        readonly Size _formMinSize;
        readonly FormBorderStyle _formStyle;

        public MinFormMode(Control control)
        {
            var form = control.FindForm();

            _formClientSize = form.ClientSize;
            _formMinSize = form.MinimumSize;
            _formStyle = form.FormBorderStyle;
            _controlBounds = control.Bounds;
            _controlParent = control.Parent;
            form.SuspendLayout();
            // Cleared first so an old minimum size cannot stop the client area from shrinking to
            // the control's height.
            form.MinimumSize = Size.Empty;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.ClientSize = new Size(_formClientSize.Width, control.Height);
            control.Parent = form;
            control.Bounds = new Rectangle(new Point(0, 0), form.ClientSize);
            foreach (Control c in form.Controls)
            {
                // Controls that were already hidden are not recorded, so Restore leaves them
                // hidden.
                if (c.Visible && !ReferenceEquals(c, control))
                {
                    c.Hide();
                    _hiddenControls.Add(c);
                }
            }
            form.ResumeLayout();
        }

        public void Restore(Control control)
        {
            var form = control.FindForm();
            form.SuspendLayout();
            form.ClientSize = _formClientSize;
            form.MinimumSize = _formMinSize;
            form.FormBorderStyle = _formStyle;
            control.Bounds = _controlBounds;
            control.Parent = _controlParent;
            foreach (Control c in _hiddenControls)
            {
                c.Show();
            }
            form.ResumeLayout();
        }
    }
}
