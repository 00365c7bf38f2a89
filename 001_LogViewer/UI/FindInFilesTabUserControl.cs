using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// The Find tab's "Find In Files" page of the Basic version: finding in files is not available.
    /// </summary>
    public class FindInFilesTabUserControl : UserControl, IFindFormTabControl
    {
        /// <summary>
        /// The page only shows a notice. The IFindFormTabControl members are empty, so the Find
        /// form can call them on this page as on the others.
        /// </summary>
        public FindInFilesTabUserControl()
        {
            Controls.Add(new Label
            {
                Name = "labelNotAvailable",
                Dock = DockStyle.Fill,
                Text = "Find In Files is not available in this version. Upgrade today to enable this feature."
            });
        }

        public FindData Data { get; set; }

        public void Activate()
        {
        }

        public void TabSelected()
        {
        }

        public void TabDeselected()
        {
        }

        public void UpdateContents(bool activatingTab)
        {
        }
    }
}
