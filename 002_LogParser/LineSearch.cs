/*
 * Searches the log lines held by an ILines object for text or for a date. Single-row checks
 * inspect the columns of one line, while the other searches give a start row and a predicate to
 * the forward or reverse loop helpers. Those helpers determine which row is returned.
 */
using System;

namespace Bellavex.LogParser
{
    public class LineSearch
    {
        private ILines _logLines;

        public LineSearch(ILines logLines)
        {
            _logLines = logLines;
        }

        /// <summary>
        /// Returns false for a null or empty search value, or when LogLine gives no line for the
        /// row; otherwise it searches column by column, ignoring case, and returns true at the
        /// first column that contains the value.
        /// </summary>
        public bool FindString(int rowIndex, string value, int colIndex)
        {
            if (String.IsNullOrEmpty(value))
                return false;

            var line = _logLines.LogLine(rowIndex);
            if (line == null)
                return false;

            // A parser with no defined columns still has its column 0 searched, because the count
            // falls back to 1.
            var columnCount = _logLines.ParserDef.Columns.Columns.Count > 0 ? _logLines.ParserDef.Columns.Columns.Count : 1;
            for (var i = 0; i < columnCount; i++)
            {
                var columnValue = line.ColumnValue(_logLines, i);
                if (StringHelper.Find(columnValue, value, true, false))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Iterates through rows until a date that is greater than or equal to the specified dateTime is found.
        /// </summary>
        /// <returns></returns>
        public int FindClosestDateRow(DateTime? dateTime)
        {
            // A null date returns -1 without searching.
            if (dateTime == null)
                return -1;

            // Scans from row 0 and stops at the first line whose date is on or after the target.
            // Lines without a parseable date never stop the loop.
            return _logLines.ForwardLoopOverLinesUntilTrue(0,
                (Line line, ref bool abort) =>
                {
                    var lineDate = line.LineDateTime(_logLines);

                    return lineDate != null && lineDate.Value >= dateTime;

                });
        }

        /// <summary>
        /// Find the searched for text in the given row.
        /// </summary>
        /// <returns> Returns line number where text was found, -1 if text is not found </returns>
        public int Find(int row, string value, bool ignoreCase, bool wholeWord, bool forward, bool regularExpression, bool wrap)
        {
            // With wrap off the search starts one row beyond the current row; with wrap on it
            // starts on the current row. From row 10 forward, that is row 11 and row 10
            // respectively.
            var adjustRow = wrap ? 0 : 1;
            return forward
                ? FindForward(row, value, ignoreCase, wholeWord, regularExpression, adjustRow)
                : FindReverse(row, value, ignoreCase, wholeWord, regularExpression, adjustRow);
        }

        private int FindForward(int row, string value, bool ignoreCase, bool wholeWord, bool regularExpression,
            int adjustRow)
        {
            // Line.Find takes wholeWord before ignoreCase, the reverse of this method's parameter
            // order, so the arguments are passed swapped on purpose.
            return _logLines.ForwardLoopOverLinesUntilTrue(row + adjustRow,
                (Line line, ref bool abort) => line.Find(_logLines, value, wholeWord, ignoreCase, regularExpression));
        }

        private int FindReverse(int row, string value, bool ignoreCase, bool wholeWord, bool regularExpression,
            int adjustRow)
        {
            // Runs the same predicate as the forward search, starting adjustRow rows before the
            // given row.
            return _logLines.ReverseLoopOverLinesUntilTrue(row - adjustRow,
                (Line line, ref bool abort) => line.Find(_logLines, value, wholeWord, ignoreCase, regularExpression));
        }
    }
}
