using Bellavex.LogParser;

namespace TelsaRio.UI
{
    public class HighlightsForm : BellavexForm
    {
        public HighlightsForm(LogFile logFile)
        {
        }
    }
}
