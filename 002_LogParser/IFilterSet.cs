/*
 * Contract for a named, copyable filter that decides whether each parsed log line is kept.
 */
using System.Windows;

namespace Bellavex.LogParser
{
    public interface IFilterSet
    {
        IFilterSet Copy();
        bool FilterApplied { get; }
        bool IsLogLineIncluded(ILines logLines, IParserDefinition def, ILine line, string dateTimeFormat);
        string Name { get; set; }
    }
}
