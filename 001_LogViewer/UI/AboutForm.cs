/*
 * Builds a fixed-size About dialog in code. It holds one label with the application name and the
 * product version on two lines, and an OK button that closes it.
 */
using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// Help > About: the program's name and version.
    /// </summary>
    public class AboutForm : BellavexForm
    {
        public AboutForm()
        {
            DialogLayout.Frame(this, "About TelsaRio", 320, 110);
            Controls.Add(new Label
            {
                Name = "labelVersion",
                Location = new System.Drawing.Point(12, 12),
                Size = new System.Drawing.Size(296, 50),
                Text = string.Format("{0}\nVersion {1}", Program.AppForm.ApplicationName, Application.ProductVersion)
            });
            // With no handler, OkCancel adds only an OK button, and that button's DialogResult
            // closes the dialog.
            DialogLayout.OkCancel(this);
        }
    }
}
