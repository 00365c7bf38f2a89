/*
 * One raw log line that, given its owning line collection, yields column values, a validity flag
 * and an optional timestamp.
 */
using System;

namespace Bellavex.LogParser
{
    public interface ILine
    {
        DateTime? LineDateTime(ILines logLines);
        string ColumnValue(ILines logLines, int column, int maxInvalidLines = -1, bool showWhitespace = false);
        string FullLine { get; }
        bool InvalidLine { get; }
        void ProcessLine(ILines logLines);
    }
}
