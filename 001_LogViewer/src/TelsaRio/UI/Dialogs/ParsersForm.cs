using Bellavex.LogParser;

namespace TelsaRio.UI
{
    public class ParsersForm : BellavexForm
    {
        public ParsersForm(bool forActiveFile, string currentParserName)
        {
        }

        public ParserDefinition ParserDef { get; private set; }
    }
}
