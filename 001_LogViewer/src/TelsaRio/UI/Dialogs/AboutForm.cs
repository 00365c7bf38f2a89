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
            Text = "About TelsaRio";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 110);
            var buttonOK = new Button { Name = "buttonOK", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(232, 75) };
            Controls.Add(new Label
            {
                Name = "labelVersion",
                Location = new System.Drawing.Point(12, 12),
                Size = new System.Drawing.Size(296, 50),
                Text = string.Format("{0}\nVersion {1}", Program.AppForm.ApplicationName, Application.ProductVersion)
            });
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
        }
    }
}
