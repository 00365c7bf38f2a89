using Bellavex.LogParser;

namespace TelsaRio.UI
{
    public class ManageFiltersForm : BellavexForm
    {
        public ManageFiltersForm(LogFile logFile)
        {
        }
    }
}
