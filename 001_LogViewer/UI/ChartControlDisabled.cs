/*
 * Fills its page with a centred notice that charting is unavailable. The chart interface members
 * do nothing, and the two flags only keep whatever callers set.
 */
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// The Basic version's chart: its page says that the chart is not available in this version.
    /// </summary>
    public class ChartControlDisabled : BellavexTabPageUserControl, IChartControl
    {
        public ChartControlDisabled()
        {
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Text = "Charting is not available in this version. Upgrade today to enable this feature.",
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter
            });
        }

        public bool ParserChanged { get; set; }

        public bool RefreshNeeded { get; set; }

        public void AppPreferencesChanged()
        {
        }

        public void LoadChart()
        {
        }

        public void SaveSettings(FileSettings fs)
        {
        }

        /// <summary>
        /// Returns the control itself, so the page meant for the chart shows this notice.
        /// </summary>
        public BellavexTabPageUserControl UserControl
        {
            get { return this; }
        }
    }
}
