/*
 * Keeps every parsed log line in the order it was added, alongside a second list that is the
 * filtered and sorted view that row indexes refer to. Most methods take one shared lock. Row reads
 * go through LogLine, which picks one of the two lists and returns null for an index outside it.
 * RowDateTime, RowColumnValue, GetLineNumberOfRow and both loop helpers build on LogLine. The date
 * range and delta methods read ParserDef, so it must be assigned before they run.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bellavex.LogParser
{
    public class Lines : ILines
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Every line ever added, in arrival order; RowCount counts this list and DateRange reads
        /// its ends.
        /// </summary>
        private List<Line> _logLines = new List<Line>();
        /// <summary>
        /// The rows as displayed; RowCountFiltered counts it and row indexes passed to LogLine
        /// index it unless bypassFilter is set.
        /// </summary>
        private List<Line> _logLinesFilteredSorted = new List<Line>();
        private InvalidLineTracker _invalidLineTracker = new InvalidLineTracker();
        private object _lockObject = new object();

        public Lines()
        {
            this.Search = new LineSearch(this);
            this.Bookmarks = new Bookmarks(this);
            this.Sort = new LineSort(this);
        }

        public Bookmarks Bookmarks { get; private set; }

        public IParserDefinition ParserDef { get; set; }

        public LineSort Sort { get; private set; }

        public LineSearch Search { get; private set; }

        public int RowCount
        {
            get
            {
                return _logLines.Count;
            }
        }

        public int RowCountFiltered
        {
            get
            {
                return _logLinesFilteredSorted.Count;
            }
        }

        public IInvalidLineTracker InvalidLineTracker
        {
            get
            {
                return _invalidLineTracker;
            }
        }

        /// <summary>
        /// The same lines go to both lists, so new lines appear at the end of the view without
        /// filtering or sorting.
        /// </summary>
        public void AddRange(IEnumerable<Line> lines)
        {
            lock (_lockObject)
            {
                _logLines.AddRange(lines);
                _logLinesFilteredSorted.AddRange(lines);
            }
        }

        /// <summary>
        /// The caller decides which lines enter the view: every line goes to the full list, but
        /// only those in linesFilterSorted are appended to the view, and an empty second list
        /// leaves the view as it is.
        /// </summary>
        public void AddRange(List<Line> lines, List<Line> linesFilterSorted)
        {
            lock (_lockObject)
            {
                _logLines.AddRange(lines);
                if (linesFilterSorted.Count > 0)
                {
                    _logLinesFilteredSorted.AddRange(linesFilterSorted);
                }
            }
        }

        /// <summary>
        /// The old list is emptied first, then the field takes the caller's list by reference
        /// rather than a copy, so later changes the caller makes to that list show in the view.
        /// </summary>
        public void SetFilteredSortedList(List<Line> lines, bool sort = false)
        {
            lock (_lockObject)
            {
                _logLinesFilteredSorted.Clear();
                _logLinesFilteredSorted = lines;
            }
        }

        public void Cleanup()
        {
            _logLines.Clear();
            _logLinesFilteredSorted.Clear();
        }

        /// <summary>
        /// Return date range of first and last line.
        /// Empty strings ("") indicate the line didn't have a date.
        /// An actual line value may be the empty string when there is a time but no date.
        /// </summary>
        public void DateRange(ref string startDate, ref string endDate)
        {
            startDate = string.Empty;
            endDate = string.Empty;

            lock (_lockObject)
            {
                if (_logLines.Count > 0 &&
                    (ParserDef.DateTimeColumnIndex != -1 ||
                    ParserDef.TimeColumnIndex != -1))
                {
                    DateTime? dt;

                    // Both ends come from the unfiltered list, so a filter or sort never changes
                    // the reported range; DateTime.ToString formats with the current culture.
                    dt = _logLines[0].LineDateTime(this);
                    startDate = (dt == null) ? "" : dt.ToString();

                    dt = _logLines[_logLines.Count - 1].LineDateTime(this);
                    endDate = (dt == null) ? "" : dt.ToString();
                }
            }
            _logger.Debug("Date range: " + startDate + " - " + endDate);
        }

        /// <summary>
        /// Returns a snapshot taken under the lock, so callers can enumerate it while other threads
        /// add lines.
        /// </summary>
        public List<Line> CopyAllLines()
        {
            lock (_lockObject)
            {
                return _logLines.ToList();
            }
        }

        public List<Line> CopyFilteredSortedLines()
        {
            lock (_lockObject)
            {
                return _logLinesFilteredSorted.ToList();
            }
        }

        public void ResetLineColumnData()
        {
            lock (_lockObject)
            {
                foreach (var logLine in _logLines)
                {
                    logLine.ResetLineColumnData();
                }
            }
        }

        /// <summary>
        /// An index at or past the end becomes -1 in LineIndex, and a negative index passes
        /// through; either way the list indexer throws, the catch swallows it and null comes back.
        /// For example, with 5 rows, row 5 or row -3 gives null.
        /// </summary>
        public Line LogLine(int lineIndexFiltered, bool bypassFilter = false)
        {
            try
            {
                lock (_lockObject)
                {
                    var list = bypassFilter ? _logLines : _logLinesFilteredSorted;
                    var lineIndex = LineIndex(lineIndexFiltered, list.Count, true);
                    return list[lineIndex];
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Scans the view from row 0 for the line whose LineNumber matches, so the cost is linear.
        /// It returns -1 when the line is filtered out or absent.
        /// </summary>
        public int GetRowIndexOfLine(int lineNumber)
        {
            LineInvoker findLine = (Line line, ref bool abort) =>
            {
                return lineNumber == line.LineNumber;
            };

            int row = -1;
            try
            {
                row = ForwardLoopOverLinesUntilTrue(0, findLine);
            }
            catch (Exception)
            {
            }

            return row;
        }

        /// <summary>
        /// Passes the index through when it is below lineCount and returns -1 otherwise; negative
        /// values are not rejected here.
        /// </summary>
        private int LineIndex(int lineIndexFiltered, int lineCount, bool sortAscending)
        {
            int lineIndex = -1;

            if (lineIndexFiltered < lineCount)
            {
                lineIndex = lineIndexFiltered;
            }

            return lineIndex;
        }

        /// <summary>
        /// Gives the index one before lineIndex, or -1 for index 0; the list itself is not read.
        /// </summary>
        private int LineIndexPrevious(List<Line> logLines, int lineIndex, bool sortAscending)
        {
            int previousLineIndex = -1;

            if (lineIndex > 0)
            {
                previousLineIndex = lineIndex - 1;
            }

            return previousLineIndex;
        }

        public DateTime? RowDateTime(int rowIndexFiltered, bool bypassFilter = false)
        {
            DateTime? dt = null;

            // Bounds are checked against the list chosen by bypassFilter. Other negative values
            // besides -1 fall through to LogLine, which returns null for them.
            if ((rowIndexFiltered < (bypassFilter ? RowCount : RowCountFiltered)) && (rowIndexFiltered != -1))
            {
                var logLine = LogLine(rowIndexFiltered, bypassFilter);
                if (logLine != null)
                {
                    dt = logLine.LineDateTime(this);
                }
            }

            return dt;
        }

        public int GetLineNumberOfRow(int row)
        {
            var logLine = LogLine(row);
            if (logLine == null)
            {
                return -1;
            }
            return logLine.LineNumber;
        }

        /// <summary>
        /// The delta is measured against the row shown above in the view, which after filtering or
        /// sorting need not be the previous line of the file. Row 0, a row past the end, or an
        /// exception from the calculation all yield an empty string.
        /// </summary>
        public string GetDeltaValue(int lineIndexFiltered)
        {
            if (ParserDef.DateTimeColumnIndex == -1 &&
                ParserDef.TimeColumnIndex == -1)
            {
                return string.Empty;
            }

            try
            {
                var lineIndex = LineIndex(lineIndexFiltered, _logLinesFilteredSorted.Count, true);
                if (lineIndex == -1)
                {
                    return string.Empty;
                }

                var lineIndexPrevious = LineIndexPrevious(_logLinesFilteredSorted, lineIndex, true);
                if (lineIndexPrevious == -1)
                {
                    return string.Empty;
                }

                return DeltaTime.CalculateTimeDelta(this, _logLinesFilteredSorted[lineIndex], _logLinesFilteredSorted[lineIndexPrevious], ParserDef);
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        public string RowColumnValue(int rowIndexFiltered, int columnIndex, int maxInvalidLines, bool showWhitespace = false)
        {
            string value = "";
            // An out-of-range row yields an empty string, not null.
            if ((rowIndexFiltered < RowCountFiltered) && (rowIndexFiltered != -1))
            {
                var logLine = LogLine(rowIndexFiltered);
                if (logLine != null)
                {
                    value = logLine.ColumnValue(this, columnIndex, maxInvalidLines, showWhitespace);
                }
            }
            return value;
        }

        /// <summary>
        /// Returning true stops a loop and reports that row; setting abort to true stops it and
        /// reports -1.
        /// </summary>
        public delegate bool LineInvoker(Line line, ref bool abort);

        /// <summary>
        /// RowCountFiltered is read again on each pass, so rows added during the scan are visited.
        /// A negative firstRow makes LogLine return null, so the result is -1 at once. For example,
        /// with 4 rows, a start of 1 and a match on row 2, the result is 2.
        /// </summary>
        public int ForwardLoopOverLinesUntilTrue(int firstRow, LineInvoker method)
        {
            bool abort = false;
            for (var row = firstRow; row < RowCountFiltered; ++row)
            {
                var logLine = LogLine(row);
                if (logLine == null)
                {
                    return -1;
                }
                if (method(logLine, ref abort))
                {
                    return row;
                }
                if (abort)
                {
                    return -1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Walks from firstRow down to row 0. A firstRow at or past the end makes the first LogLine
        /// call return null, so the result is -1 without calling the method.
        /// </summary>
        public int ReverseLoopOverLinesUntilTrue(int firstRow, LineInvoker method)
        {
            for (var row = firstRow; row >= 0; --row)
            {
                bool abort = false;
                var logLine = LogLine(row);
                if (logLine == null)
                {
                    return -1;
                }
                if (method(logLine, ref abort))
                {
                    return row;
                }
                if (abort)
                {
                    return -1;
                }
            }
            return -1;
        }
    } // end class
} // end namespace
