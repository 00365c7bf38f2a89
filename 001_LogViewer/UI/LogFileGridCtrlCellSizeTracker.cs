using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
	/// <summary>
	/// Keep column widths from getting set too small or large when display information is changed. Here
	/// we record the contents used to set the width. If the new contents is longer, we have
	/// a basis for resizing larger. The contents must be stored so that we do not make the
	/// column width narrower if we change the contents to be shorter and then set the column
	/// width.
	/// </summary>
	public class LogFileGridCtrlCellSizeTracker
	{
        /// <summary>
        ///Track the column width separate from the contents since we don't need
        /// the column width (from dataGridView.Column[x].Width since we're saving it
        /// off ourselves and we may need the contents again.
        /// </summary>
		private class ColumnWidthTracker {
			// Text used to create the column width
			public String TextUsedToCalculate { get; set;}
			// Width for the column
			public int Width { get; set;}
		}

        LogFileGridCtrl _logFileGridCtrl;
        Graphics _graphics;

		/// <summary>
		/// We have to compare the content of the cells with the column header to determin
		/// what will get us the biggest column size. The values are the width of the column
		/// when it was last sized and the default size as returned from MeasureString.
		/// </summary>
		Dictionary<int, ColumnWidthTracker> _columnWidths = new Dictionary<int, ColumnWidthTracker>();

        bool _adjustingColumnWidth = false;

		/// <summary>
		/// A Wild ass guess size as to how big the row heght has to be for when we can't
		/// calculate it.
		/// </summary>
		const int MINIMUM_ROW_HEIGHT = 6;
		const float HEIGHT_WHITESPACE_MULTIPLIER = 1.25f;

        public LogFileGridCtrlCellSizeTracker(LogFileGridCtrl logFileGridCtrl)
        {
            _logFileGridCtrl = logFileGridCtrl;
            // This Graphics is kept for all later measuring. The row height is measured once,
            // below, so later font changes are not reflected in RowHeight.
            _graphics = _logFileGridCtrl.DataGridView.CreateGraphics();

            // It's annoying to calc the height every time the font changes since we have to
            // clear our entire list.
            CalculateRowHeight();
        }

        private DataGridView DataGridView
        {
            get { return _logFileGridCtrl.DataGridView; }
        }

        public int RowHeight { get; private set; }
        public int LastColWidthCalc { get; private set;  }
        public int LastColWidthAutosize { get; private set;  }

        /// <summary>
        /// Make the column width track the appropriate to the change in column content
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <param name="value"></param>
        /// <param name="force">Force resizing the column, event if the column has been manually
        /// set to be wider.</param>
        public void AdjustColumnWidth(ILogFile logFile, int columnIndex, string value, bool force)
        {
            // This guard blocks re-entry while a width is being set, in case a width change leads
            // back here. The flag is cleared in finally, so it is also cleared after the early
            // returns and after exceptions.
            if (_adjustingColumnWidth)
                return;

            try
            {
                if (force)
                    _adjustingColumnWidth = true;

                _adjustingColumnWidth = true;

                // Due to multithreading, we can get here when the columns have been cleared after
                // we've addeed the columns to look at. This happened with DLT files.
                if (columnIndex >= DataGridView.Columns.Count ||
                    DataGridView.Columns[columnIndex].Resizable == DataGridViewTriState.False ||
                    !DataGridView.Columns[columnIndex].Visible)
                    return;

                // The width is computed from the data only on the first call for a column, or when
                // forced. After that it only grows, through the length check below.
                if (force || !_columnWidths.ContainsKey(columnIndex))
                {
                    // Need to know what values we need to calculate the column width or the
                    // size which we're going to set the column width to.
                    string textUsedToCalculate;
                    if (columnIndex == _logFileGridCtrl.ColLineNumber)
                    {
                        textUsedToCalculate = ColLineNumberLongestLine(logFile);
                    }
                    else if (columnIndex == _logFileGridCtrl.ColDelta)
                    {
                        textUsedToCalculate = ColDeltaLongestLine(logFile);
                    }
                    else if (columnIndex >= _logFileGridCtrl.ColOffsetFirstData &&
                              (columnIndex - _logFileGridCtrl.ColOffsetFirstData) < DataGridView.Columns.Count)
                    {
                        textUsedToCalculate = ColDataLongestLine(logFile, columnIndex);
                    }
                    else
                    {
                        // Columns outside the known ranges get no data text, so only their header
                        // sizes them.
                        textUsedToCalculate = "";
                    }

                    // The column width can be smaller than the header has to be since this is being
                    // calculated on the fly. Avoid this by using at the least the header as the
                    // array for the text used for widths calculated.
                    if (textUsedToCalculate.Length < DataGridView.Columns[columnIndex].HeaderText.Length)
                    {
                        textUsedToCalculate = DataGridView.Columns[columnIndex].HeaderText;
                    }

                    int calculatedWidth = SetColumnWidth(columnIndex, textUsedToCalculate, force);
                    // The stored text is either the header or the longest data text, whichever has
                    // more characters.
                    _columnWidths[columnIndex] = new ColumnWidthTracker { TextUsedToCalculate = textUsedToCalculate, Width = calculatedWidth };
                }

                // Hack to make sure enough space is displayed for errors
                if (value.Contains("ERROR"))
                    value = "ERROR";

                // At this point any value containing "ERROR" counts as the five characters "ERROR"
                // only.
                ColumnWidthTracker columnWidthTracker = _columnWidths[columnIndex];

                // The comparison is by character count, not measured width. A longer value
                // replaces the stored text and may widen the column; a shorter one never narrows
                // it.
                if (columnWidthTracker.TextUsedToCalculate.Length < value.Length)
                {
                    columnWidthTracker.TextUsedToCalculate = value;
                    columnWidthTracker.Width = SetColumnWidth(columnIndex, value, force);
                }
                // New rows take RowHeight from the template.
                DataGridView.RowTemplate.Height = RowHeight;
            }

            catch (Exception)
            { /* Ignore, our attempts to adjust height and width are just to make things easier on the user. Ignore if we have issues. */ }
            finally
            {
                _adjustingColumnWidth = false;
            }
        }

        private int SetColumnWidth(int columnIndex, string value, bool force)
        {
            // The extra "W" pads the measurement by one wide character, so the last character
            // isn't clipped at the cell edge.
            SizeF sizeF = _graphics.MeasureString(value + "W", _logFileGridCtrl.DataGridView.Font);
            int adjustedWidth = AdjustWidthBasedOnMeasuredWidth(sizeF.Width);

            // Only adjust the width if the value has changed leading to a need to resize
            if (DataGridView.Columns[columnIndex].Width != adjustedWidth)
            {
                // Columns may have been manually resized larger by the user. Don't change
                // unless they are right sized or need to become larger.
                if (force ||
                    DataGridView.Columns[columnIndex].Width < adjustedWidth)
                {
                    // Risk 0 width issues if too small, so add a buffer around tooo small
                    if (adjustedWidth > 20000)
                        adjustedWidth = 20000;
                    else if (adjustedWidth < DataGridView.Columns[columnIndex].MinimumWidth)
                        adjustedWidth = DataGridView.Columns[columnIndex].MinimumWidth;
                    
                    // The width is clamped to between the column's MinimumWidth and 20000.
                    DataGridView.Columns[columnIndex].Width = adjustedWidth;
                }
            }
            // This returns the computed width even when the column was left wider or was clamped,
            // so the tracker records the computed width rather than the column's actual width.
            return adjustedWidth;
        }

        /// <summary>
        /// The padding shrinks as the text gets wider. For example, 40 becomes 52 (+30%), 60
        /// becomes 72 (+20%), 80 becomes 92 (+15%), and 200 becomes 220 (+10%).
        /// </summary>
        private int AdjustWidthBasedOnMeasuredWidth(float widthMeasured)
        {
            if (widthMeasured < 50)
            {
                return (int)(widthMeasured + widthMeasured * 0.3);
            }
            else if (widthMeasured < 75)
            {
                return (int)(widthMeasured + widthMeasured * 0.2);
            }
            else if (widthMeasured < 100)
            {
                return (int)(widthMeasured + widthMeasured * 0.15);
            }
            else
            { 
                return (int)(widthMeasured + widthMeasured * 0.1);
            }
        }

        private string ColLineNumberLongestLine(ILogFile logFile)
        {
            string valueLongest = logFile.LogLines.RowCountFiltered.ToString();
            // The line number column is always at least six digits wide. For example, 1234 rows
            // gives "999999", while 1234567 rows gives "1234567".
            if (valueLongest.Length < 6)
                valueLongest = "999999";

            return valueLongest;
        }

        private string ColDeltaLongestLine(ILogFile logFile)
        {
            // We can get into a state where we don't have any rows and we can't come up with
            // a delta value longest line. In this case, set the delta value as empty
            string valueLongest = "";

            // DisplayedRowCount(true) includes partially shown rows. When none are shown, up to
            // the first 25 filtered rows are sampled instead.
            if (DataGridView.DisplayedRowCount(true) == 0)
            {
                // Set the col width based on the first 25 lines if none are displayed
                for (int i = 0; i < logFile.LogLines.RowCountFiltered && i < 25; i++)
                {
                    string value = logFile.LogLines.GetDeltaValue(i);
                    if (value.Length > valueLongest.Length)
                    {
                        valueLongest = value;
                    }
                }
            }
            else
            {
                // Set the col width based on the displayed rows
                for (int i = 0; i < DataGridView.DisplayedRowCount(true); i++)
                {
                    // Displayed rows are addressed as offsets from the first displayed scrolling
                    // row.
                    string value = logFile.LogLines.GetDeltaValue(DataGridView.FirstDisplayedScrollingRowIndex + i);
                    if (value.Length > valueLongest.Length)
                    {
                        valueLongest = value;
                    }
                }
            }

            return valueLongest;
        }

        private string ColDataLongestLine(ILogFile logFile, int columnIndex)
        {
            // We can get into a state where we don't have any rows and we can't come up with
            // a line number longest line. In this case, set the line number to empty
            string valueLongest = "";

            // We're autosizing, so set all columns initially
            if (DataGridView.DisplayedRowCount(true) == 0)
            {
                // Set the col width based on the first 25 lines if none are displayed
                for (int i = 0; i < logFile.LogLines.RowCountFiltered && i < 25; i++)
                {
                    // The grid column index is turned into a data field index by subtracting
                    // ColOffsetFirstData.
                    string value = logFile.LogLines.RowColumnValue(i, columnIndex - _logFileGridCtrl.ColOffsetFirstData,
                                                       0, AppConfig.Instance.AppPreferencesConfig.DisplayWhitespace);
                    // Tabs are removed before the length comparison, so they add nothing to the
                    // width.
                    value = value.Replace("\t", "");
                    if (value.Length > valueLongest.Length)
                    {
                        valueLongest = value;
                    }
                }
            }
            else
            {
                // Set the col width based on the displayed rows
                for (int i = 0; i < DataGridView.DisplayedRowCount(true); i++)
                {
                    string value = DataGridView.Rows[DataGridView.FirstDisplayedScrollingRowIndex + i].Cells[columnIndex].FormattedValue as string;
                    value = value.Replace("\t", "");
                    if (value.Length > valueLongest.Length)
                    {
                        valueLongest = value;
                    }
                }
            }

            return valueLongest;
        }

        /// <summary>
        /// DataGridView has an issue where if the last column is smlll and gets resized the horizontal
        /// scrollbar always appears. If we autsize it when first loaded, when the columns get resized
        /// it only changes it so that the horizontal scrolling is done properly.
        /// </summary>
        public void AdjustFinalColumnWidth(ILogFile logFile)
        {
            if (_logFileGridCtrl.DataGridView.Columns.Count == 0)
                return;

            int lastDisplayedColIndex = LastDisplayedColIndex(logFile);

            // Forcing lets the last column shrink back to its computed width, not just grow.
            AdjustColumnWidth(logFile, lastDisplayedColIndex, "", true /* force */);
            // The computed width is read before Fill changes it. For example, computed 120 and
            // fill 300 gives 300; computed 400 and fill 250 gives 400.
            LastColWidthCalc = _logFileGridCtrl.DataGridView.Columns[lastDisplayedColIndex].Width;

            // Set the last column to fill and autosize it to get the extra space.
            _logFileGridCtrl.DataGridView.Columns[lastDisplayedColIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            LastColWidthAutosize = _logFileGridCtrl.DataGridView.Columns[lastDisplayedColIndex].Width;

            _logFileGridCtrl.DataGridView.Columns[lastDisplayedColIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // Sometimes not all the columns can be shown if we show everything, except for the last
            // column. Use the larger of the two widths to get all colums always in view,
            _logFileGridCtrl.DataGridView.Columns[lastDisplayedColIndex].Width = 
                LastColWidthCalc > LastColWidthAutosize? LastColWidthCalc : LastColWidthAutosize;
        }

        /// <summary>
        /// This returns the visible column with the highest DisplayIndex. If no visible column has
        /// a DisplayIndex above 0, it returns index 0.
        /// </summary>
        private int LastDisplayedColIndex(ILogFile logFile)
        {
            int displayIndex = 0;
            int columnIndex = 0;
            for (int i = 0; i < _logFileGridCtrl.DataGridView.Columns.Count; i++)
            {
                DataGridViewColumn column = _logFileGridCtrl.DataGridView.Columns[i];
                if (column.Visible && column.DisplayIndex > displayIndex)
                {
                    displayIndex = column.DisplayIndex;
                    columnIndex = column.Index;
                }
            }
            return columnIndex;
        }

        /// <summary>
        /// Unlike SetColumnWidth, this does not add the extra "W" padding.
        /// </summary>
        protected int CalculateCellWidth(string value)
        {
            // Format the text string using the grid's default style.
            SizeF sizeF = _graphics.MeasureString(value, DataGridView.Font);
            return AdjustWidthBasedOnMeasuredWidth(sizeF.Width);
        }

        protected void CalculateRowHeight()
        {
            // Format the text string using the grid's default style.
            SizeF sizeF = _graphics.MeasureString("AGWYZagwyz", DataGridView.Font);
            // The multiplier adds whitespace. For example, a measured height of 16 gives 20.
            int calculatedHeight = (int)(sizeF.Height * HEIGHT_WHITESPACE_MULTIPLIER);

            // In case the font gets too small for the calculation method to work
            RowHeight = (calculatedHeight > MINIMUM_ROW_HEIGHT) ? calculatedHeight : MINIMUM_ROW_HEIGHT;
        }
    }
}
