using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// The start page, shown in the top tab control when no log file was opened.
    /// </summary>
    public class OverviewTabPageForm : BellavexTabPageForm
    {
        public OverviewTabPageForm()
        {
            // The start page has no saved position to restore.
            RestorePosition = false;
            Text = "Overview";
            // The label fills the page, and the padding keeps the text off its edges.
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(20),
                Text = "Welcome to TelsaRio.\n\nOpen a log file with File > Open, drop files on this window, or pick a recent file from the File menu.",
            });
        }
    }
}
