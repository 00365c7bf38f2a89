using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// The advanced filter bar above the grids. The Basic version hides it; it shows its status text.
    /// </summary>
    public class FilterAdvancedControl : UserControl
    {
        private readonly Label _labelStatus = new Label { AutoSize = true };

        public FilterAdvancedControl()
        {
            Controls.Add(_labelStatus);
        }

        /// <summary>
        /// Setting this shows the text at once, and the auto-sized label grows to fit it.
        /// </summary>
        public string Status
        {
            get { return _labelStatus.Text; }
            set { _labelStatus.Text = value; }
        }
    }
}
