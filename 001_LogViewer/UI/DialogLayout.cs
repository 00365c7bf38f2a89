using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// What the dialogs laid out in code share: a fixed dialog frame, and OK / Cancel in its bottom right corner.
    /// </summary>
    internal static class DialogLayout
    {
        public static void Frame(Form dialog, string text, int width, int height)
        {
            dialog.Text = text;
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MaximizeBox = dialog.MinimizeBox = dialog.ShowInTaskbar = false;
            // Set here because OkCancel places its buttons from ClientSize.
            dialog.ClientSize = new Size(width, height);
        }

        public static Button AddButton(Form dialog, string name, string text, Point location, EventHandler click, int width = 85)
        {
            var button = new Button { Name = name, Text = text, Location = location, Width = width };
            button.Click += click;
            dialog.Controls.Add(button);
            return button;
        }

        /// <summary>OK runs the handler, Cancel closes the dialog; without a handler there is only an OK that closes it.</summary>
        public static void OkCancel(Form dialog, EventHandler ok = null)
        {
            var size = dialog.ClientSize;
            // With a handler, OK sits at width - 168 and Cancel at width - 87. For Preferences
            // (512 x 400) that is OK at (344, 365) and Cancel at (425, 365).
            var buttonOK = new Button { Name = "buttonOK", Text = "OK", Location = new Point(size.Width - (ok == null ? 87 : 168), size.Height - 35) };
            dialog.Controls.Add(buttonOK);
            dialog.AcceptButton = buttonOK;
            if (ok == null)
            {
                // Without a handler, DialogResult alone closes the dialog.
                buttonOK.DialogResult = DialogResult.OK;
                return;
            }
            // The handler must set DialogResult itself to close. Enter, via AcceptButton, runs the
            // same click.
            buttonOK.Click += ok;
            var buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(size.Width - 87, size.Height - 35) };
            dialog.Controls.Add(buttonCancel);
            // Esc triggers this button.
            dialog.CancelButton = buttonCancel;
        }
    }
}
