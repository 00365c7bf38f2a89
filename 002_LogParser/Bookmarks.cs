/*
 * Keeps a set of bookmarked log line numbers and connects them to view rows through the shared
 * Lines object. Marks are stored by each line's LineNumber rather than by row position, so the
 * row-based methods first look up the line at that row with LogLine. Previous and Next ask Lines
 * to walk rows away from the current row and stop at the first line whose number is in the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bellavex.LogParser
{
    public class Bookmarks
    {
        /// <summary>
        /// Holds line numbers, not row indexes; being a set, adding an already marked number has no
        /// effect.
        /// </summary>
        private readonly HashSet<int> _hashSet = new HashSet<int>();
        private readonly Lines        _logLines;

        public Bookmarks(Lines logLines)
        {
            _logLines = logLines;
        }

        public int Count { get { return _hashSet.Count; } }

        public List<int> ToList()
        {
            return _hashSet.ToList();
        }

        public void RemoveFromLine(int lineNumber)
        {
            _hashSet.Remove(lineNumber);
        }

        public void SetOnLine(int lineNumber)
        {
            _hashSet.Add(lineNumber);
        }

        public void ClearAll()
        {
            _hashSet.Clear();
        }

        /// <summary>
        /// Converts the view row to its line's LineNumber and toggles that, so the mark is stored
        /// by line number even though the caller works in rows.
        /// </summary>
        public bool ToggleOnRowNumber(int row)
        {
            return ToggleOnLineNumber(_logLines.LogLine(row).LineNumber);
        }

        /// <summary>
        /// Returns the new state: false when an existing mark was removed, true when a new mark was
        /// added.
        /// </summary>
        public bool ToggleOnLineNumber(int lineNumber)
        {
            if(_hashSet.Contains(lineNumber))
            {
                _hashSet.Remove(lineNumber);
                return false;
            }
            _hashSet.Add(lineNumber);
            return true;
        }

        public bool IsLineBookmarked(int lineNumber)
        {
            return _hashSet.Contains(lineNumber);
        }

        /// <summary>
        /// Replaces the whole set rather than merging into it; a null list leaves no bookmarks, and
        /// duplicate numbers collapse into one mark.
        /// </summary>
        public void FromList(List<int> lineNumbers)
        {
            _hashSet.Clear();
            if(lineNumbers == null)
            {
                return;
            }
            foreach(var lineNumber in lineNumbers)
            {
                SetOnLine(lineNumber);
            }
        }

        /// <summary>
        /// A row for which LogLine returns null counts as not bookmarked instead of being
        /// dereferenced.
        /// </summary>
        public bool Bookmarked(int row)
        {
            var line = _logLines.LogLine(row);
            return line != null && IsLineBookmarked(line.LineNumber);
        }

        public int Previous(int row)
        {
            return GetBookmarkRow(row, false);
        }

        public int Next(int row)
        {
            return GetBookmarkRow(row, true);
        }

        /// <summary>
        /// CopyFilteredSortedLines runs before either loop starts. The search begins one row past
        /// the given row in the chosen direction, so the current row is never reported as its own
        /// neighbour.
        /// </summary>
        private int GetBookmarkRow(int row, bool next)
        {
            _logLines.CopyFilteredSortedLines();

            if(!next)
            {
                // For Previous from row 10, the reverse walk starts at row 9; for Next, the
                // forward walk below starts at row 11.
                return _logLines.ReverseLoopOverLinesUntilTrue(row - 1,
                    (Line line, ref bool abort) => IsLineBookmarked(line.LineNumber));
            }
            return _logLines.ForwardLoopOverLinesUntilTrue(row + 1,
                (Line line, ref bool abort) => IsLineBookmarked(line.LineNumber));
        }
    }
}
