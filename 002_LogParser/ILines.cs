/*
 * Read access to a parsed, filterable collection of log lines, reached either by row index or by
 * line number, together with the parser definition, bookmarks, search, sort and invalid-line
 * tracker that its lines share. Most row accessors take an index into the filtered rows, and some
 * take a bypassFilter flag for the unfiltered lines.
 */
using System;

namespace Bellavex.LogParser
{
    public interface ILines
    {
        void DateRange(ref string startDate, ref string endDate);
        string GetDeltaValue(int lineIndexFiltered);
        int GetLineNumberOfRow(int row);
        int GetRowIndexOfLine(int lineNumber);
        string RowColumnValue(int rowIndexFiltered, int columnIndex, int maxInvalidLines, bool showWhitespace = false);
        int RowCount { get; }
        int RowCountFiltered { get; }
        DateTime? RowDateTime(int rowIndexFiltered, bool bypassFilter = false);

        Bookmarks Bookmarks { get; }
        Line LogLine(int lineIndexFiltered, bool bypassFilter = false);
        IParserDefinition ParserDef { get; }
        LineSearch Search { get; }
        LineSort Sort { get; }
        void ResetLineColumnData();

        IInvalidLineTracker InvalidLineTracker { get; }

        /// <summary>
        /// Both loops take a starting row and a LineInvoker delegate to call on lines, and return
        /// an int whose meaning is set by the implementation.
        /// </summary>
        int ForwardLoopOverLinesUntilTrue(int firstRow, Lines.LineInvoker method);
        int ReverseLoopOverLinesUntilTrue(int firstRow, Lines.LineInvoker method);
    }
}
