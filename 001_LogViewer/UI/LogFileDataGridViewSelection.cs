using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NLog;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// Track selection for a log file. Multiple instances of the viewer can exist in different
    /// tabs, so keep track of the selection per log file, not per viewer instance.
    /// </summary>
    public class LogFileDataGridViewSelection
    {
        private static NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        private LogFile _logFile = null;

        private LogFileDataGridView _dataGridView;
        /// <summary>
        /// -1 matches the DataGridView header row index and also serves as "no active line" for
        /// _lastActiveLine.
        /// </summary>
        const int HEADER_ROW_INDEX = -1;

        // A list of the index to the log lines, note not of the rows displayed, that are
        // currently selected.
        List<int> _linesSelected = new List<int>();
        /// <summary>
        /// A log line number, not a displayed row index, so it still holds after the view is
        /// refiltered; -1 means none.
        /// </summary>
        int _lastActiveLine = -1;

        public LogFileDataGridViewSelection(LogFileDataGridView dataGridView, LogFile logFile)
        {
            _dataGridView = dataGridView;
            _logFile = logFile;
        }

        /// <summary>
        /// Get the collection of selected rows.
        /// </summary>
        /// <returns>
        /// The collection of selected rows in the control.
        /// </returns>
        public DataGridViewSelectedRowCollection SelectedRows
        {
            get { return _dataGridView.SelectedRows; }
        }
  
        /// <summary>
        /// With nothing selected this selects row 0. It stops at the last row instead of wrapping:
        /// with 10 rows, row 9 stays 9.
        /// </summary>
        public int NextRow()
        {
            int row = 0;
            if (_dataGridView.SelectedRows.Count > 0)
                row = _dataGridView.SelectedRows[0].Index;

            if (row >= 0 && row < _dataGridView.Rows.Count - 1)
                row++;

            _logger.Trace("Next row: " + row);
            SelectRowAndScrollIntoView(row);
            return row;
        }

        /// <summary>
        /// Stops at row 0; with nothing selected it selects row 0.
        /// </summary>
        public int PreviousRow()
        {
            int row = 0;
            if (_dataGridView.SelectedRows.Count > 0)
                row = _dataGridView.SelectedRows[0].Index;

            if (row > 0)
                row--;

            _logger.Trace("Previous row: " + row);
            SelectRowAndScrollIntoView(row);
            return row;
        }

        /// <summary>
        /// Adds to the selection without clearing it. An out-of-range row returns false and changes
        /// nothing.
        /// </summary>
        public bool SelectRow(int row, bool makeRowActive = true)
        {
            if (_dataGridView.Rows.Count > 0 &&
                _dataGridView.Rows.Count > row &&
                row >= 0)
            {
                // Make it the active cell and row without losing any other selected rows.
                if ((_dataGridView.Rows[row].Cells.Count > 0) && makeRowActive)
                    _dataGridView.CurrentCell = _dataGridView.Rows[row].Cells[0];
                _dataGridView.Rows[row].Selected = true;

                Program.AppForm.UpdateControls();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restore the selected rows from what we have in memory and the selection
        /// that has been previously saved off since these may be different.
        /// </summary>
        /// Some actions result in saving the selection, changing the view so that the selection
        /// is no longer displaed, and then redisplaying the selection. For instance, triple
        /// clicking a column to apply a filter results in:
        /// * Select all visible lines
        /// * Apply filters
        /// * Restore saved selection
        /// 
        /// Unlike a double click on a cell, which leaves only one row selected (which we want to keep)
        /// it the same, a triple click gives us more than one selected row and we need to restore
        /// those. They can also not def be visible in the view and we want to make sure the selection
        /// line that was in the view stays in the view.
        public void RestoreSavedSelectedRows()
        {
            // Toggling the log type involves restoring the selection. With multiple selected lines
            // displayed, the selection will already be restored. It is only when there is no
            // selection (i.e. Selected rows == 0) that we restore, since the selection may be
            // in a line is not displayed right now.
            if (_dataGridView.SelectedRows.Count == 0)
            {
                // Restore what was selected
                int activeRowIndex = _logFile.LogLines.GetRowIndexOfLine(_lastActiveLine);
                // Selected lines are stored by line number, so each is mapped to its current row;
                // lines hidden by the current view give -1 and are skipped.
                foreach (int line in _linesSelected)
                {
                    int index = _logFile.LogLines.GetRowIndexOfLine(line);
                    if (index != -1)
                        SelectRow(index, activeRowIndex == index);
                }

                // if not selected, make sure to make the last selected line active
                if (activeRowIndex == -1 && _lastActiveLine != -1)
                {
                    for (int lineIndex = _lastActiveLine; lineIndex >= 0; lineIndex--)
                    {
                        Line line = _logFile.LogLines.LogLine(lineIndex, true);
                        if (line != null)
                        {
                            // if previous line is in view, select it
                            int index = _logFile.LogLines.GetRowIndexOfLine(line.LineNumber);
                            if (index != -1)
                            {
                                SelectRow(index, true);
                                break;
                            }
                        }
                    }
                }
            }
            // Always clear the previously saved one
            _linesSelected.Clear();

        }

        public void SaveSelection()
        {
            // With no current cell, the active line is cleared.
            int row = _dataGridView.CurrentCell != null ? _dataGridView.CurrentCell.RowIndex : HEADER_ROW_INDEX;
            if (row != HEADER_ROW_INDEX)
            {
                // Invalid rows may end up here if we get the message after we've filtered the view down
                // to 0 lines.
                Line line = _logFile.LogLines.LogLine(row, false);
                // After filtering to 0 lines the row may not map to a line, so fall back to -1.
                _lastActiveLine = line != null ? line.LineNumber : HEADER_ROW_INDEX;
            }
            else
            {
                _lastActiveLine = HEADER_ROW_INDEX;
            }
            // Rebuilt from scratch each time; row indices become line numbers so a later refilter
            // can map them back.
            _linesSelected.Clear();

            foreach (DataGridViewRow dataRow in _dataGridView.SelectedRows)
            {
                if (dataRow.Index != HEADER_ROW_INDEX) {
                    Line line = _logFile.LogLines.LogLine(dataRow.Index, false);
                    if (line != null)
                        _linesSelected.Add(line.LineNumber);
                }
            }
        }

        public bool SelectRowAndScrollIntoView(int row)
        {
            _logger.Trace("Selecting row and scrolling into view: " + row);

            // Unlike SelectRow, this leaves exactly one row selected.
            _dataGridView.ClearSelection();
            bool selected = SelectRow(row, true);

            // Scroll the selected row into view
            if (row < _dataGridView.FirstDisplayedScrollingRowIndex ||
                row > (_dataGridView.FirstDisplayedScrollingRowIndex + _dataGridView.DisplayedRowCount(false)))
            {
                // Scroll only when the row is off screen. The setter throws for rows it cannot
                // show, for example -1 or an empty grid; that only skips scrolling.
                try
                {
                    _dataGridView.FirstDisplayedScrollingRowIndex = row;
                }
                catch (Exception)
                {
                }
            }
            // Reports the selection result only; a failed scroll does not change it.
            return selected;
        }
    }
}
