using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    public class ParserWizard : BellavexForm
    {
        public ParserWizard(Form owner, ParserDefinition parserDef)
        {
        }
    }
}
