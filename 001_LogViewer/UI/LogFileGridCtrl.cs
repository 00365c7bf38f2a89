/*
 * Shows one log file in a virtual-mode grid and drives every action on it. LoadFile opens a
 * LogFile and builds a fresh grid; LoadGrid then lays out four fixed columns followed by the
 * parser's display columns, and CellValueNeeded pulls each visible cell through GetCellValue,
 * which also colours the row. The log file's load and filter events only set flags, and the
 * owner's periodic call to TimerEventHandler turns those flags into a grid load, an UpdateGrid or
 * a file-monitoring refresh. A right-click stores a hit test, and every context-menu action
 * (filters, copy, highlights, properties) reads its row and column from it. Empty virtual methods
 * are hooks that subclasses override for settings, sorting, zoom and highlight columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Text;
using TelsaRio.Properties;
using NLog;
using Control = System.Windows.Forms.Control;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    public partial class LogFileGridCtrl : UserControl
    {
        /// <summary>
        /// One NLog logger shared by all instances, used for trace and debug output of loading,
        /// refreshing, filtering and copying.
        /// </summary>
        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Owned by this control: it is disposed and replaced whenever OpenNewLogFileInstance runs,
        /// so callers should not keep a reference across a file or parser change.
        /// </summary>
        private LogFile _logFile;
        /// <summary>
        /// Created in code, not by the designer, and recreated together with _logFile; it sits in
        /// the middle row of tableLayoutPanel1 between the two upgrade buttons.
        /// </summary>
        private LogFileDataGridView _dataGridView;
        protected FileSettings _fileSettings;
        protected LogFileGridCtrlCellSizeTracker _cellSizeTracker;

        /// <summary>
        /// Set by the log file's load event and read and cleared by TimerEventHandler, so the grid
        /// is touched on the timer's pass rather than inside the event.
        /// </summary>
        private bool _fileLoadEvent;
        /// <summary>
        /// True once the load event reports the file has finished loading; it makes the timer run
        /// the end-of-load steps (scroll to last line, restore settings, re-attach tooltips).
        /// </summary>
        private bool _finishedLoading;
        /// <summary>
        /// Set when the log file reports a filter change; the next timer pass calls UpdateGrid.
        /// </summary>
        private bool _refresh;
        /// <summary>
        /// Set by Close; once true TimerEventHandler does nothing, so no grid work starts while the
        /// form is going away.
        /// </summary>
        private bool _closing;

        /// <summary>
        /// Lets LoadGrid skip rebuilding the columns on later load events and only update the row
        /// count, unless a reload is forced.
        /// </summary>
        private bool _gridFullLoaded;

        /// <summary>
        /// Passed to the LogFile as a line count; -1 is the only value under which double-click
        /// properties and the right-click menu are enabled.
        /// </summary>
        private int _previewCount = -1;
        private string _logFileName = string.Empty;

        /// <summary>
        /// Hit test from the last right-click on the grid; the context-menu handlers read its row
        /// and column, so it must be set before any menu action runs.
        /// </summary>
        private DataGridView.HitTestInfo _gridHitTest;
        /// <summary>
        /// Encoding name the current LogFile was opened with, compared with the preferences in
        /// HasEncodingChanged to decide whether the file must be reopened.
        /// </summary>
        string _lastEncodingName;

        /// <summary>
        /// Handlers receive an action code: this class raises 1 before the first grid load, 9 on a
        /// selection change and 0 after other updates.
        /// </summary>
        public delegate void DoGridUpdated(int iAction);

        public enum GridUpdateAction
        {
            Parser = 0
        }

        /// <summary>
        /// Only stores the parent form and parser definition; no grid or log file exists until
        /// LoadFile is called.
        /// </summary>
        public LogFileGridCtrl(LogFileGridForm parent, IParserDefinition parserDef)
        {
            // Delta has no column until LoadGrid adds one, so -1 keeps GetCellValue from matching
            // it before then.
            this.ColDelta = -1;
            PassedInParserDef = parserDef;
            this.GridForm = parent;

            InitializeComponent();
        }

        protected int ColBookmark
        {
            get;
            set;
        }
        protected int ColSeverityImage
        {
            get;
            set;
        }
        /// <summary>
        /// Grid column index of the line-number column, set by LoadGrid; with the fixed layout it
        /// is 1.
        /// </summary>
        public int ColLineNumber
        {
            get;
            protected set;
        }

        /// <summary>
        /// Grid index of the Delta column, -1 until LoadGrid runs; with the fixed layout it becomes
        /// 3.
        /// </summary>
        public int ColDelta
        {
            get;
            private set;
        }

        public LogFileGridForm GridForm
        {
            get;
            private set;
        }

        public LogFileDataGridView DataGridView
        {
            get { return _dataGridView; }
        }

        /// <summary>
        /// Wraps the current grid and log file and is recreated with them, so a selection saved
        /// here lives only as long as that pair.
        /// </summary>
        public LogFileDataGridViewSelection Selection
        {
            get;
            private set;
        }

        public LogFile LogFile
        {
            get { return _logFile; }
        }

        /// <summary>
        /// Number of fixed columns ahead of the parser's columns (4 after LoadGrid); grid column c
        /// shows parser display column c minus this, e.g. grid column 6 is display column 2.
        /// </summary>
        public int ColOffsetFirstData
        {
            get;
            private set;
        }

        /// <summary>
        /// Parser used to open the log file; ApplyLogFileChange replaces it before reopening.
        /// </summary>
        public IParserDefinition PassedInParserDef
        {
            get;
            protected set;
        }
        /// <summary>
        /// Fields must be set before OpenNewLogFileInstance, which reads the file name and preview
        /// count when it creates the LogFile.
        /// </summary>
        public void LoadFile(string sFile, FileSettings fileSettings, int previewCount)
        {
            this._logFileName = sFile;
            this._previewCount = previewCount;
            this._fileSettings = fileSettings;

            OpenNewLogFileInstance();
            _logger.Debug("LogFileGridCtrl LoadFile completed.");
        }
        /// <summary>
        /// Tears down any previous log file and grid, then builds a new pair, wires their events,
        /// lets a subclass restore settings, and finally opens the file.
        /// </summary>
        private void OpenNewLogFileInstance()
        {
            // On the first call there is no grid and nothing to release; afterwards both objects
            // are replaced together.
            if (_dataGridView != null)
            {
                if (_logFile != null)
                {
                    // Handlers are removed before disposing so the old file can no longer raise
                    // events into this control.
                    _logFile.LogFileLoadEvent -= new LogFile.LogFileLoadEventHandler(this.LoadFileLoadEventHandler);
                    _logFile.OnDoNotifyFilter -= new LogFile.DoNotifyFilter(this.FilterAppliedEventHandler);
                    _logFile.Dispose();
                    _logFile = null;
                }
                // the old grid leaves without its log file: under Mono removing it changes its selection
                _dataGridView.SelectionChanged -= new EventHandler(this.dataGridView_SelectionChanged);
                tableLayoutPanel1.Controls.Remove(_dataGridView);
                _dataGridView.Dispose();
                _dataGridView = null;
            }

            // Order matters here: the grid and log file must both exist before the selection
            // helper and the cell size tracker, which hold references to them.
            _logFile = new LogFile(_logFileName, _previewCount);
            _dataGridView = new LogFileDataGridView();
            // This tracker is replaced again by InitCellSizeTracker whenever the grid is loaded or
            // resized.
            _cellSizeTracker = new LogFileGridCtrlCellSizeTracker(this);
            // Bound to this grid and log file pair; it is rebuilt every time both are replaced.
            Selection = new LogFileDataGridViewSelection(_dataGridView, _logFile);

            _dataGridView.CellContentDoubleClick += new DataGridViewCellEventHandler(this.dataGridView_CellContentDoubleClick);
            _dataGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(this.dataGridView_CellValueNeeded);
            _dataGridView.ColumnDisplayIndexChanged += new DataGridViewColumnEventHandler(this.dataGridView_ColumnDisplayIndexChanged);
            _dataGridView.ColumnDividerDoubleClick += new DataGridViewColumnDividerDoubleClickEventHandler(this.dataGridView_ColumnDividerDoubleClick);
            _dataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
            _dataGridView.SelectionChanged += new EventHandler(this.dataGridView_SelectionChanged);
            _dataGridView.MouseClick += new MouseEventHandler(this.dataGridView_MouseClick);
            _dataGridView.MouseWheel += new MouseEventHandler(this.dataGridView_MouseWheel);

            // Column 0, row 1 is the stretching middle row of the table layout, between the
            // upgrade buttons in rows 0 and 2.
            tableLayoutPanel1.Controls.Add(_dataGridView, 0, 1);
            _dataGridView.Resize += new EventHandler(this.dataGridView_Resize);

            _dataGridView.ShowCellToolTips = AppConfig.Instance.AppPreferencesConfig.DisplayGridToolstripPopups;
            _logFile.LogFileLoadEvent += new LogFile.LogFileLoadEventHandler(this.LoadFileLoadEventHandler);
            _logFile.OnDoNotifyFilter += new LogFile.DoNotifyFilter(this.FilterAppliedEventHandler);

            // Runs before Open so that a subclass can apply saved settings before the file is
            // read.
            RestoreLoadSettings();

            // Load and filter events can arrive from this call onwards, which is why the handlers
            // above are attached first.
            _logFile.Open(PassedInParserDef, AppConfig.Instance.AppPreferencesConfig.Encoding);
            // Remembered so that a later preference change to the encoding can be detected and the
            // file reopened.
            _lastEncodingName = AppConfig.Instance.AppPreferencesConfig.Encoding;
        }

        /// <summary>
        /// Hook run just before the file is opened; the base version does nothing.
        /// </summary>
        protected virtual void RestoreLoadSettings()
        {
        }

        /// <summary>
        /// Hook for storing the control's state into a FileSettings object; the base version saves
        /// nothing.
        /// </summary>
        public virtual void SaveSettings(FileSettings fs)
        {
        }
        /// <summary>
        /// Builds the grid's columns for the current parser and sizes the virtual row list; later
        /// calls without forceReload only refresh the row count.
        /// </summary>
        public void LoadGrid(bool forceReload)
        {
            // After the first full load, repeated load events just pick up the new filtered row
            // count, keeping column widths and order.
            if (_gridFullLoaded && !forceReload)
            {
                ApplyRowCountToVirtualGrid();
                return;
            }
            // Set before the work so re-entrant or later calls take the short path.
            _gridFullLoaded = true;

            using (new WaitCursor())
            {
                _logger.Debug("Loading grid");
                int index = 0;
                // Any sort state is dropped since the columns are about to be rebuilt.
                ResetSortData();

                _dataGridView.Rows.Clear();
                _dataGridView.Columns.Clear();

                // Fixed columns are added in this order: bookmark image (0), Line (1), severity
                // image (2), Delta (3); other code relies on those positions through the Col
                // properties.
                ColBookmark = _dataGridView.Columns.Add(new DataGridViewImageColumn());
                _dataGridView.Columns[ColBookmark].Width = 18;
                _dataGridView.Columns[ColBookmark].Resizable = DataGridViewTriState.False;
                ((DataGridViewImageColumn)DataGridView.Columns[ColBookmark]).ImageLayout = DataGridViewImageCellLayout.Zoom;
                // Added under the name "Line", which is also the key used further down to set its
                // visibility.
                ColLineNumber = _dataGridView.Columns.Add("Line", "Line");

                // The severity image is 18 pixels wide and cannot be resized, like the bookmark
                // column.
                ColSeverityImage = _dataGridView.Columns.Add(new DataGridViewImageColumn());
                _dataGridView.Columns[ColSeverityImage].Width = 18;
                _dataGridView.Columns[ColSeverityImage].Resizable = DataGridViewTriState.False;
                ((DataGridViewImageColumn)DataGridView.Columns[ColSeverityImage]).ImageLayout = DataGridViewImageCellLayout.Zoom;
                // Delta is right-aligned and never sortable.
                ColDelta = _dataGridView.Columns.Add("Delta", "Delta");
                _dataGridView.Columns[ColDelta].Width = 50;
                _dataGridView.Columns[ColDelta].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                _dataGridView.Columns[ColDelta].SortMode = DataGridViewColumnSortMode.NotSortable;

                // Read after the four fixed columns, so it is 4; parser columns start at this grid
                // index.
                ColOffsetFirstData = _dataGridView.Columns.Count;
                
                List<ParserColumn> cols;
                cols = _logFile.LogLines.ParserDef.Columns.GetDisplayColumns();

                // add visible columns
                for (index = 0; index < cols.Count; index++)
                {
                    // Columns with no display name or the name "Generic" get a numbered header,
                    // e.g. the third column becomes "Column3".
                    string sDisplay = string.IsNullOrEmpty(cols[index].DisplayName) ||
                        cols[index].DisplayName == "Generic" ? "Column" + (index + 1).ToString() : cols[index].DisplayName;

                    int iColIndex = _dataGridView.Columns.Add(sDisplay, sDisplay);
                    _logger.Trace("Added column: " + _dataGridView.Columns[iColIndex].Name);
                }

                // Without a severity column in the parser there is no image to show, so that
                // column is hidden.
                if (_logFile.LogLines.ParserDef.SeverityColumn == -1)
                {
                    _dataGridView.Columns[ColSeverityImage].Visible = false;
                }

                // Looked up by name, which only works because the column was added with the name
                // "Line".
                _dataGridView.Columns["Line"].Visible = AppConfig.Instance.AppPreferencesConfig.DisplayLineNumbers;

                if (AppConfig.Instance.AppPreferencesConfig.DisplayDeltaColumn)
                {
                    // Delta needs a date-time or time column to work from; a date-time column is
                    // preferred when both exist.
                    if (_logFile.LogLines.ParserDef.DateTimeColumnIndex != -1 ||
                        _logFile.LogLines.ParserDef.TimeColumnIndex != -1)
                    {
                        // index is reused here as the parser display column of that date or time
                        // value.
                        index = _logFile.LogLines.ParserDef.DateTimeColumnIndex != -1 ? _logFile.LogLines.ParserDef.DateTimeColumnIndex : _logFile.LogLines.ParserDef.TimeColumnIndex;
                        // Moving Delta to that column's display position puts it beside the date
                        // or time column, e.g. with DateTimeColumnIndex 1 it takes the display
                        // slot of grid column 5.
                        _dataGridView.Columns[ColDelta].DisplayIndex = _dataGridView.Columns[ColOffsetFirstData + index].DisplayIndex;
                    }
                    else
                    {
                        _dataGridView.Columns[ColDelta].Visible = false;
                    }
                }
                else
                {
                    _dataGridView.Columns[ColDelta].Visible = false;
                }

                // Widths are recalculated from scratch for the new column set.
                InitCellSizeTracker();

                // Hook for subclasses to reapply saved column settings after the columns exist and
                // before the final width adjustment.
                LoadGridRestoreSavedSettings();

                // The last column's width is fitted only after every other width is known.
                _cellSizeTracker.AdjustFinalColumnWidth(_logFile);
                _logger.Trace("Done");
                ApplyRowCountToVirtualGrid();

                _dataGridView.AllowUserToResizeRows = AppConfig.Instance.AppPreferencesConfig.AllowRowHeightResizing;
            }
            _dataGridView.AllowUserToResizeColumns = true;
        }
        /// <summary>
        /// Starts a new tracker so widths measured for an earlier layout or size are dropped, then
        /// runs the same per-column adjustment that a divider double-click uses, with empty text
        /// and the flag set, for every column.
        /// </summary>
        protected void InitCellSizeTracker()
        {
            _cellSizeTracker = new LogFileGridCtrlCellSizeTracker(this);
            foreach (DataGridViewColumn col in _dataGridView.Columns)
            {
                _cellSizeTracker.AdjustColumnWidth(_logFile, col.Index, "", true);
            }
        }
        /// <summary>
        /// Hook called by LoadGrid after the columns are built; the base version restores nothing.
        /// </summary>
        protected virtual void LoadGridRestoreSavedSettings()
        {
        }

        /// <summary>
        /// Raised by OnGridUpdated with the action codes listed at DoGridUpdated.
        /// </summary>
        public event LogFileGridCtrl.DoGridUpdated OnDoGridUpdated;
        protected void OnGridUpdated(int iAction)
        {
            if (OnDoGridUpdated != null)
            {
                OnDoGridUpdated(iAction);
            }
        }

        /// <summary>
        /// Runs on the log file's load event; it only records the event, and TimerEventHandler acts
        /// on it.
        /// </summary>
        private void LoadFileLoadEventHandler(bool finishedLoading)
        {
            _logger.Trace("Load file notify - event");
            _fileLoadEvent = true;
            _finishedLoading = finishedLoading;
        }
        /// <summary>
        /// Marks the grid for an UpdateGrid on the next timer pass and tells the parent form
        /// straight away.
        /// </summary>
        private void FilterAppliedEventHandler(int action)
        {
            _logger.Trace("Filter notify - event");
            _refresh = true;
            this.GridForm.FilterNotify();
        }

        /// <summary>
        /// Chooses each row's back colour from the first matching highlight, or from the
        /// alternating row colours, and sets a fore colour that contrasts with it. It is called
        /// from GetCellValue each time a cell is requested for display.
        /// </summary>
        private void SetRowColor(int rowIndex)
        {
            bool highLightFound = false;
            Color rowColor = Color.White;

            // once grid is set, this is efficient
            if (_dataGridView.AlternatingRowsDefaultCellStyle.BackColor != AppConfig.Instance.AppPreferencesConfig.ColorEvenRows)
            {
                _dataGridView.AlternatingRowsDefaultCellStyle.BackColor = AppConfig.Instance.AppPreferencesConfig.ColorEvenRows;
            }
            if (_dataGridView.RowsDefaultCellStyle.BackColor != AppConfig.Instance.AppPreferencesConfig.ColorOddRows)
            {
                _dataGridView.RowsDefaultCellStyle.BackColor = AppConfig.Instance.AppPreferencesConfig.ColorOddRows;
            }

            // set row color
            List<Highlight> highLights = AppConfig.Instance.AppPreferencesConfig.HighlightSetActive.CopyHighlights;
            // Display columns are passed to HighlightColumnIndex so a subclass can map a highlight
            // to one column; the base returns -1.
            List<ParserColumn> cols;
            cols = _logFile.LogLines.ParserDef.Columns.GetDisplayColumns();
            // Highlights are tried in list order and the first one found wins, so earlier
            // highlights take precedence over later ones.
            foreach (Highlight h in highLights)
            {
                int index = HighlightColumnIndex(cols, h);
                // Highlights with empty text are skipped; otherwise the search looks at the column
                // from HighlightColumnIndex.
                if (!String.IsNullOrEmpty(h.Text) && _logFile.LogLines.Search.FindString(rowIndex, h.Text, index))
                {
                    rowColor = Color.FromArgb(h.A, h.R, h.G, h.B);
                    highLightFound = true;
                    break;
                }
            }
            // With no highlight the row falls back to alternating colours.
            if (!highLightFound)
            {
                // Odd zero-based indexes count as even rows for the user, e.g. rowIndex 3 is the
                // fourth row and gets ColorEvenRows.
                if (rowIndex % 2 > 0)
                {
                    rowColor = AppConfig.Instance.AppPreferencesConfig.ColorEvenRows;
                }
                else
                {
                    rowColor = AppConfig.Instance.AppPreferencesConfig.ColorOddRows;
                }
            }

            // The row style is written only when the colour really changes, which avoids extra
            // repaint work on every cell request.
            if (_dataGridView.Rows[rowIndex].DefaultCellStyle.BackColor != rowColor)
            {
                _dataGridView.Rows[rowIndex].DefaultCellStyle.BackColor = rowColor;
                // the row may be being painted: under Mono its new colour shows only when it is painted again
                var view = _dataGridView;
                // BeginInvoke needs a window handle, so the delayed repaint is skipped until one
                // exists.
                if (view.IsHandleCreated)
                {
                    // The queued repaint runs later, by which point the grid may be disposed or
                    // have fewer rows, hence the two checks.
                    view.BeginInvoke((Action)(() => { if (!view.IsDisposed && rowIndex < view.RowCount) view.InvalidateRow(rowIndex); }));
                }
            }
            // Fore colour is recomputed on every call because a highlight can change the back
            // colour of any row.
            Color foreColor = GetForegroundColor(rowColor);
            if (foreColor != _dataGridView.Rows[rowIndex].DefaultCellStyle.ForeColor)
            {
                _dataGridView.Rows[rowIndex].DefaultCellStyle.ForeColor = foreColor;
            }
        }
        /// <summary>
        /// Chooses white text on dark backgrounds and black text on light ones from the
        /// background's weighted brightness.
        /// </summary>
        private Color GetForegroundColor(Color backgroundColor)
        {
            int baseColor = 255; // white
            int contrast = 105;
            // Brightness uses the 0.299, 0.587, 0.114 weights for red, green and blue, giving 0
            // for black up to 255 for white.
            int grayscale = (int)((backgroundColor.R * 0.299) + (backgroundColor.G * 0.587) + (backgroundColor.B * 0.114));
            // White is used when brightness is 150 or less: pure red gives 76 and white text,
            // while a pale yellow of 255, 255, 200 gives 248 and black text.
            if (baseColor - grayscale >= contrast)
            {
                return Color.White;
            }
            return Color.Black;
        }

        /// <summary>
        /// Makes the virtual grid's row count equal the filtered line count, and resets the rows
        /// only when the count differs.
        /// </summary>
        private void ApplyRowCountToVirtualGrid()
        {
            using (new WaitCursor())
            {
                int rowCount;

                // A negative filtered count is treated as zero rows.
                rowCount = (_logFile.LogLines.RowCountFiltered <= 0 ? 0 : _logFile.LogLines.RowCountFiltered);

                // When the count is unchanged the existing rows and their per-row styles stay in
                // place.
                if (rowCount != _dataGridView.RowCount)
                {
                    _dataGridView.Rows.Clear();
                    // Dropping to zero first means all rows are recreated at the new count instead
                    // of keeping some of the old ones.
                    _dataGridView.RowCount = 0;
                    _dataGridView.RowCount = rowCount;
                    _logger.Trace("Applying row count: " + _dataGridView.RowCount);
                }
            }
        }

        /// <summary>
        /// Reapplies the filtered row count after a filter change, then restores settings, the
        /// saved selection and scroll position, and raises update code 0; errors are logged, not
        /// rethrown.
        /// </summary>
        private void UpdateGrid()
        {
            try
            {
                using (new WaitCursor())
                {
                    _logger.Debug("Updating grid with new settings");
                    // The current row is captured before the row count is reapplied, since that
                    // can clear the rows.
                    int prevSelRowIndex = _dataGridView.CurrentCell != null ? _dataGridView.CurrentCell.RowIndex : -1;

                    // start fresh
                    ApplyRowCountToVirtualGrid();
                    _dataGridView.ClearSelection();

                    bool scrollRowSet = false;
                    // The base version reports that no scroll row was set, so the scrolling below
                    // may still run.
                    RestoreFileSettings(out scrollRowSet, true);

                    // Restores the selection saved before a filter was applied, as in FilterApply.
                    this.Selection.RestoreSavedSelectedRows();

                    // if nothing selected, select the row
                    if (_dataGridView.SelectedRows.Count == 0)
                    {
                        if (_dataGridView.Rows.Count > 0)
                        {
                            // If the old row no longer exists the first row is chosen, e.g. row
                            // 500 with 120 rows left selects row 0; a previous value of -1 is
                            // passed on as it is.
                            prevSelRowIndex = prevSelRowIndex < _dataGridView.Rows.Count ? prevSelRowIndex : 0;
                            this.Selection.SelectRow(prevSelRowIndex, true);
                        }
                    }
                    // Scrolls only when settings did not already set a scroll row and the selected
                    // row is off screen.
                    if (!scrollRowSet && _dataGridView.SelectedRows.Count > 0 && !_dataGridView.SelectedRows[0].Displayed)
                    {
                        _dataGridView.FirstDisplayedScrollingRowIndex = _dataGridView.SelectedRows[0].Index;
                    }

                    // notify update
                    OnGridUpdated(0);

                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed so a timer-driven update cannot break the
                // caller.
                _logger.Error("Error occured: " + e.Message);
            }
        }

        /// <summary>
        /// Returns null unless exactly one row is selected; otherwise the date and time parsed from
        /// that row, which can also be null.
        /// </summary>
        public DateTime? GetDateValueForCurrentRow()
        {
            DateTime? dt = null;

            if (_dataGridView.SelectedRows.Count == 1)
            {
                int rowIndex = _dataGridView.SelectedRows[0].Index;
                dt = _logFile.LogLines.RowDateTime(rowIndex, false);
            }
            return dt;
        }

        /// <summary>
        /// Called on each timer tick by the owner. It handles, in priority order, a pending load, a
        /// pending filter refresh, or, when monitoring is on, a check of the file for new lines,
        /// and then updates the selection colours.
        /// </summary>
        public void TimerEventHandler()
        {
            if (!_closing)
            {
                // Flags are copied and then cleared together, so each event is acted on once; an
                // event arriving after the reset waits for the next tick.
                bool loadFileDone = _finishedLoading;
                bool loadFile = _fileLoadEvent;
                bool refresh = _refresh;

                _refresh = _fileLoadEvent = _finishedLoading = false;
                
                // Load wins over refresh: a tick with both pending only loads, and the refresh
                // flag is dropped.
                if (loadFile)
                {
                    _logger.Trace("Timer triggering file load");
                    // An empty grid means this is the first load, signalled with code 1 before the
                    // columns are built.
                    if (_dataGridView.Rows.Count == 0)
                    {
                        _logger.Debug("Loading grid");
                        // notify update
                        OnGridUpdated(1);
                    }

                    // Full build on the first load, row-count update on the later ones.
                    LoadGrid(false);

                    // on load finish, move to the last line if enabled and restore settings
                    if (loadFileDone)
                    {
                        // Tooltips are detached during the end-of-load steps and attached again at
                        // the end, so they are not requested while the rows are reset.
                        _dataGridView.CellToolTipTextNeeded -= new DataGridViewCellToolTipTextNeededEventHandler(this.dataGridView_CellToolTipTextNeeded);

                        // With the move-to-last-line preference the last row is selected and
                        // scrolled into view once loading ends.
                        if (_dataGridView.RowCount > 0 && AppConfig.Instance.AppPreferencesConfig.MoveToLastLineEnabled)
                        {
                            Selection.SelectRowAndScrollIntoView(_dataGridView.RowCount-1);
                        }
                        else if (_dataGridView.RowCount == 0 && _logFile.LogLines.RowCount > 100 && !_logFile.Filters.FiltersApplied)
                        {
                            // Reached when the filtered view is empty although the file has more
                            // than 100 lines and no filter is applied; the subclass hook decides
                            // what to do, and the base does nothing.
                            DisableMultiLineFilter();
                        }
                        
                        // notify update
                        OnGridUpdated(0);

                        bool scrollRowSet;
                        // Saved file settings are restored without forcing, unlike the forced
                        // restore in UpdateGrid.
                        RestoreFileSettings(out scrollRowSet, false);

                        Selection.RestoreSavedSelectedRows();

                        // Attached only once loading has finished, so tooltips never appear on a
                        // file that is still loading.
                        _dataGridView.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.dataGridView_CellToolTipTextNeeded);
                    }
                }
                else if (refresh)
                {
                    // A filter change arrived without a load; UpdateGrid reapplies the row count
                    // and restores the selection.
                    _logger.Trace("Timer triggering refresh");
                    UpdateGrid();
                }
                else if (AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled)
                {
                    // Only reached when no event is pending; RefreshView checks the file for new
                    // content.
                    RefreshView();
                }
                // Runs on every tick the control is not closing, whatever branch ran above.
                UpdateSelectedRowColor();
            }
        }

        /// <summary>
        /// Gives the selected row inverted colours: its selection fore colour is the row's back
        /// colour and its selection back colour is the row's fore colour. With zero or several rows
        /// selected both fall back to Color.Empty.
        /// </summary>
        private void UpdateSelectedRowColor()
        {
            Color foreColor = Color.Empty;
            Color backColor = Color.Empty;

            if (_dataGridView.SelectedRows.Count == 1)
            {
                // Fore and back are swapped here on purpose; a highlighted red row with white text
                // is shown selected as white on red.
                foreColor = _dataGridView.Rows[_dataGridView.SelectedRows[0].Index].DefaultCellStyle.BackColor;
                backColor = _dataGridView.Rows[_dataGridView.SelectedRows[0].Index].DefaultCellStyle.ForeColor;
            }

            // Written only on change, so the Invalidate below does not repaint the grid on every
            // tick.
            if (foreColor != _dataGridView.RowsDefaultCellStyle.SelectionForeColor)
            {
                _dataGridView.RowsDefaultCellStyle.SelectionForeColor = foreColor;
                // Mono repaints nothing for a change of the rows' style
                _dataGridView.Invalidate();
            }

            if (backColor != _dataGridView.RowsDefaultCellStyle.SelectionBackColor)
            {
                _dataGridView.RowsDefaultCellStyle.SelectionBackColor = backColor;
                _dataGridView.Invalidate();
            }

        }
        /// <summary>
        /// Hook called when loading ends with no visible rows from more than 100 lines; the base
        /// version does nothing.
        /// </summary>
        protected virtual void DisableMultiLineFilter()
        {
        }

        /// <summary>
        /// Hook for restoring per-file settings; the base sets no scroll row and returns false.
        /// </summary>
        protected virtual bool RestoreFileSettings(out bool scrollingRowSet, bool force)
        {
            scrollingRowSet = false;
            return false;
        }

        /// <summary>
        /// Sets _closing, so later timer ticks do nothing, and writes the application
        /// configuration.
        /// </summary>
        public void Close()
        {
            _closing = true;
            AppConfig.Instance.XmlWrite();
        }
        /// <summary>
        /// Checks the file for new content and, if it changed, resizes the grid while either
        /// following the end of the file or keeping the previous selection and scroll position.
        /// </summary>
        public void RefreshView(bool force = false)
        {
            // With monitoring on, sort data is reset and the grid repainted when the hook says it
            // reset something; the base hook returns false.
            if (AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled && ResetSortData())
            {
                DataGridView.Refresh();
            }

            // The rest runs only when the log file's refresh returns true; force is passed
            // through.
            if (_logFile.Refresh(force))
            {
                _logger.Trace("Refreshing view");
                bool scrollAtEnd = false;
                // A single selected row on the last line means the user is following the end, so
                // the view keeps following new lines.
                if (_dataGridView.SelectedRows.Count == 1 && _dataGridView.SelectedRows[0].Index == _dataGridView.RowCount - 1)
                {
                    scrollAtEnd = true;
                }
                int prevSelRowIndex = _dataGridView.CurrentCell != null ? _dataGridView.CurrentCell.RowIndex : -1;

                // Selection and top row are captured before the row count is reapplied, since that
                // clears the rows and their selection.
                var rowsSelected = (from DataGridViewRow r in _dataGridView.SelectedRows select r.Index).ToList();
                int prevTopRowIndex = _dataGridView.FirstDisplayedScrollingRowIndex;

                ApplyRowCountToVirtualGrid();
                // Following the end wins over restoring the old selection, e.g. with the last of
                // 200 rows selected and 50 new lines, row 249 is selected.
                if (_dataGridView.RowCount > 0 && (scrollAtEnd || AppConfig.Instance.AppPreferencesConfig.MoveToLastLineEnabled))
                {
                    Selection.SelectRowAndScrollIntoView(_dataGridView.RowCount - 1);
                }
                else
                {
                    // The old view is restored only if the previous top row still exists in the
                    // new count.
                    if (_dataGridView.RowCount > 0 && prevTopRowIndex >= 0 && prevTopRowIndex < _dataGridView.RowCount)
                    {
                        _dataGridView.ClearSelection();
                        foreach (int row in rowsSelected)
                        {
                            this.Selection.SelectRow(row, false);
                        }
                        this.Selection.SelectRow(prevSelRowIndex, true);
                        _dataGridView.FirstDisplayedScrollingRowIndex = prevTopRowIndex;
                    }
                }

                // notify update
                OnGridUpdated(0);

            }
        }

        /// <summary>
        /// Refreshes the grid as well as the control; the grid is skipped before the first load,
        /// when it is still null.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // under Mono a refresh reaches only the control's own children, not the grid within them
            if (_dataGridView != null)
            {
                _dataGridView.Refresh();
            }
        }

        /// <summary>
        /// Saves the selection, then reopens the file with the given parser, rebuilds the columns
        /// and restores the selection through UpdateGrid.
        /// </summary>
        public void ApplyLogFileChange(IParserDefinition parserDef)
        {
            // Saved before the selection helper is replaced, so UpdateGrid can restore the rows
            // afterwards.
            Selection.SaveSelection();

            PassedInParserDef = parserDef;
            // Disposes the current log file and grid and opens new ones with the new parser.
            OpenNewLogFileInstance();
            LoadGrid(true);
            UpdateGrid();

            // notify update
            OnGridUpdated(0);
        }

        /// <summary>
        /// The grid is in virtual mode, so every visible cell's value comes from here on demand,
        /// including the bitmaps of the image columns.
        /// </summary>
        private void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // forGrid is true, so the row colour is also set and image cells get bitmaps.
            e.Value = GetCellValue(e.RowIndex, e.ColumnIndex, true);

            // Non-empty text is passed to the size tracker so column widths can follow the text
            // actually shown.
            if (e.Value is string && !string.IsNullOrEmpty(e.Value as string))
            {
                _cellSizeTracker.AdjustColumnWidth(_logFile, e.ColumnIndex, e.Value as string, false);
            }
        }

        /// <summary>
        /// Only outside preview mode, and never for the header row, whose index is -1.
        /// </summary>
        private void dataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (_previewCount == -1)
            {
                if (e.RowIndex != -1)
                {
                    Program.AppForm.LinePropertiesWindowShow();
                }
            }
        }

        /// <summary>
        /// The available width changed, so widths are recalculated from scratch and the last column
        /// is fitted again.
        /// </summary>
        private void dataGridView_Resize(object sender, EventArgs e)
        {
            InitCellSizeTracker();
            _cellSizeTracker.AdjustFinalColumnWidth(_logFile);
        }

        /// <summary>
        /// Control plus wheel zooms: one wheel notch of 120 gives a zoom amount of 0.06, negative
        /// when rolling the other way; the base Zoom does nothing.
        /// </summary>
        protected void dataGridView_MouseWheel(object sender, MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) != 0)
            {
                Zoom(e.Delta * 0.0005F);
            }
        }

        /// <summary>
        /// Right-click stores the hit test used by every context-menu action, adjusts the selection
        /// and shows the menu outside preview mode.
        /// </summary>
        private void dataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                _logger.Trace("Mouse click");
                // Stored even for clicks outside any row, so later menu actions see the latest
                // position.
                _gridHitTest = _dataGridView.HitTest(e.X, e.Y);

                if (_gridHitTest != null && _gridHitTest.RowIndex != -1)
                {
                    // A click on an unselected row replaces the selection with that row; a click
                    // inside a multi-row selection keeps it so menu actions apply to every
                    // selected row.
                    if (!_dataGridView.Rows[_gridHitTest.RowIndex].Selected)
                    {
                        _dataGridView.ClearSelection();
                        Selection.SelectRow(_gridHitTest.RowIndex, true);
                    }

                    // Preview mode has no context menu.
                    if (_previewCount == -1)
                    {

                        Point ptCursor = _dataGridView.PointToScreen(new Point(e.X, e.Y));
                        bool dateCol = IsDateColumn();
                        // Date columns cannot be highlighted; the current-column highlight items
                        // also require the non-basic version.
                        tsmiHighlightColumnAll.Enabled = !dateCol;
                        tsmiHighlightColumnAllForm.Enabled = !dateCol;
                        tsmiHighlightColumnCurrent.Enabled = !dateCol && !Program.AppForm.IsBasicVersion;
                        tsmiHighlightColumnCurrentForm.Enabled = !dateCol && !Program.AppForm.IsBasicVersion;
                        contextMenuStrip.Show(ptCursor);
                    }
                }

            }
        }
        /// <summary>
        /// Re-fits one column through the size tracker, then the last column.
        /// </summary>
        private void dataGridView_ColumnDividerDoubleClick(object sender, DataGridViewColumnDividerDoubleClickEventArgs e)
        {
            _logger.Trace("Column divider double clicked");
            _cellSizeTracker.AdjustColumnWidth(_logFile, e.ColumnIndex, "", true);
            _cellSizeTracker.AdjustFinalColumnWidth(_logFile);

            // Marked handled so the grid's own auto-size does not replace the tracker's width.
            e.Handled = true;
        }

        /// <summary>
        /// Builds a tooltip with one header and value line for each display column.
        /// </summary>
        private void dataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (AppConfig.Instance.AppPreferencesConfig.DisplayGridToolstripPopups)
            {
                // Negative rows such as the header row get no tooltip.
                if (e.RowIndex <= _logFile.LogLines.RowCountFiltered && e.RowIndex >= 0)
                {
                    List<ParserColumn> cols;
                    cols = _logFile.LogLines.ParserDef.Columns.GetDisplayColumns();

                    _logFile.LogLines.LogLine(e.RowIndex, false);
                    StringBuilder sb = new StringBuilder();
                    for (int ix = 0; ix < cols.Count; ix++)
                    {
                        // An empty display name is shown as a numbered header, e.g. the second
                        // column as "Column 2".
                        string hdr = cols[ix].DisplayName;
                        if (hdr.Length == 0)
                        {
                            hdr = "Column " + (ix + 1).ToString();
                        }
                        sb.Append(hdr);
                        sb.Append(": ");
                        // The value is requested with a limit of 50, and whitespace display
                        // follows the preferences.
                        sb.AppendLine(_logFile.LogLines.RowColumnValue(e.RowIndex, ix, 50, AppConfig.Instance.AppPreferencesConfig.DisplayWhitespace));
                    }
                    e.ToolTipText = sb.ToString();
                }
            }
        }

        private void dataGridView_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
        }

        /// <summary>
        /// Lets the main form update its controls and raises update code 9.
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            Program.AppForm.UpdateControls();
            // notify update
            OnGridUpdated(9);
        }
        /// <summary>
        /// Hook for sorting by a grid column; the base only shows a status message.
        /// </summary>
        protected virtual void Sort(int columnIndex)
        {
            LogViewerStatusBar.SetMainStatus("Column Sorting is not available in this version. Upgrade today to enable this feature.");
        }

        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Sort(e.ColumnIndex);
        }
        /// <summary>
        /// True when the parser has a date or time column and the last right-click hit either a
        /// Date, Time or DateTime display column or the Delta column.
        /// </summary>
        private bool IsDateColumn()
        {
            bool dateCol = false;
            if (SupportsDateFilters())
            {
                if (_gridHitTest != null)
                {
                    // Only data columns are mapped to the parser's display columns; the fixed
                    // columns are checked against Delta below.
                    if (_gridHitTest.ColumnIndex - ColOffsetFirstData >= 0)
                    {
                        List<ParserColumn> display;
                        display = _logFile.LogLines.ParserDef.Columns.GetDisplayColumns();

                        // Converts the grid column to a display column, e.g. grid column 5 with
                        // offset 4 is display column 1.
                        int iColIndex = _gridHitTest.ColumnIndex - ColOffsetFirstData;
                        switch (display[iColIndex].ColumnType)
                        {
                            case ParserColumn.ColumnTypes.Date:
                            case ParserColumn.ColumnTypes.Time:
                            case ParserColumn.ColumnTypes.DateTime:
                                dateCol = true;
                                break;
                        }
                    }
                    else if (_gridHitTest.ColumnIndex == this.ColDelta)
                    {
                        // Delta is derived from the date or time column, so it counts as a date
                        // column for the menu.
                        dateCol = true;
                    }
                }
            }
            return dateCol;
        }

        /// <summary>
        /// Returns the value shown for a grid cell. With forGrid false, as for callers outside the
        /// grid, image columns give empty strings instead of bitmaps and the row colour is not
        /// touched. Rows at or beyond the filtered count return null.
        /// </summary>
        public object GetCellValue(int rowIndex, int columnIndex, bool forGrid)
        {
            object cellValue = null;

            // The virtual grid can ask for rows beyond the current filtered count after a change;
            // those get null.
            if (rowIndex < _logFile.LogLines.RowCountFiltered)
            {
                // Colour is set as a side effect of drawing, so every displayed row gets its
                // highlight or alternating colour.
                if (forGrid)
                {
                    SetRowColor(rowIndex);
                }

                // Fixed columns are checked first in the order bookmark, line, Delta, severity;
                // all other columns are data columns.
                if (columnIndex == ColBookmark)
                {
                    if (forGrid)
                    {
                        Bitmap bm = null;
                        if (_logFile.LogLines.Bookmarks.Bookmarked(rowIndex))
                        {
                            bm = Resources.Bookmark;
                        }
                        else
                        {
                            bm = Resources.Blank;
                        }
                        bm.MakeTransparent();
                        cellValue = bm;
                    }
                    else
                    {
                        // Text callers get an empty string for the bookmark column.
                        cellValue = "";
                    }
                }
                else if (columnIndex == ColLineNumber)
                {
                    // The stored line number plus one is shown, e.g. 0 shows as 1.
                    cellValue = (_logFile.LogLines.GetLineNumberOfRow(rowIndex) + 1).ToString();
                }
                else if (columnIndex == ColDelta && columnIndex != -1)
                {
                    // Also requires Delta to exist, since ColDelta is -1 before LoadGrid.
                    cellValue = _logFile.LogLines.GetDeltaValue(rowIndex);
                }
                else if (columnIndex == ColSeverityImage)
                {
                    if (forGrid)
                    {
                        // Without a severity column in the parser the image cell stays null.
                        if (_logFile.LogLines.ParserDef.SeverityColumn != -1)
                        {
                            string sev = _logFile.LogLines.RowColumnValue(rowIndex,
                                _logFile.LogLines.ParserDef.SeverityColumn, 0, AppConfig.Instance.AppPreferencesConfig.DisplayWhitespace);

                            // The severity text picks a severity filter, whose bitmap is shown;
                            // text with no matching filter shows a question-mark image.
                            SeverityFilter sf = AppConfig.Instance.AppPreferencesConfig.SeverityFilters.GetSeverityFilter(sev);

                            Bitmap bm = null;

                            if (sf != null)
                            {
                                bm = sf.GetFilterBitmap();
                            }
                            else
                            {
                                // Exceptions from making the image transparent are ignored so a
                                // cell still gets its image.
                                bm = Resources.Question;
                                try
                                {
                                    bm.MakeTransparent();
                                }
                                catch (Exception)
                                {

                                }
                            }
                            cellValue = bm;
                        }
                        else
                        {
                            cellValue = null;
                        }
                    }
                    else
                    {
                        // Returns at once with an empty string rather than leaving through the
                        // shared return below.
                        return string.Empty;
                    }
                }
                else if (columnIndex >= ColOffsetFirstData && columnIndex - ColOffsetFirstData < _dataGridView.Columns.Count)
                {
                    // Data column values use the preference for showing whitespace.
                    cellValue = _logFile.LogLines.RowColumnValue(rowIndex, columnIndex - ColOffsetFirstData, 0,
                        AppConfig.Instance.AppPreferencesConfig.DisplayWhitespace);
                }
                else
                {
                    cellValue = "";
                }
            }

            return cellValue;
        }

        /// <summary>
        /// Lists the printable columns in their on-screen order with widths and headers, leaving
        /// out the bookmark column and hidden or collapsed columns.
        /// </summary>
        public List<PrintColumnInfo> GetPrintColumns()
        {
            List<PrintColumnInfo> colInfo = new List<PrintColumnInfo>();
            DataGridViewColumn[] cols = new DataGridViewColumn[_dataGridView.Columns.Count];

            int iCount = _dataGridView.Columns.Count;
            // Places each column at its DisplayIndex so the second loop walks columns as they are
            // shown, not as they were added.
            for (int ix = 0; ix < iCount; ix++)
            {
                DataGridViewColumn col = _dataGridView.Columns[ix];
                cols[col.DisplayIndex] = col;
            }

            for (int ix = 0; ix < iCount; ix++)
            {
                // Columns one pixel wide or less are skipped along with hidden ones and the
                // bookmark column.
                if (cols[ix] != null && cols[ix].Width > 1 && cols[ix].Visible && cols[ix].Index != ColBookmark)
                {
                    // The data column holding the severity text is printed with the header
                    // "Severity" and its width marked for calculation.
                    if (_logFile.LogLines.ParserDef.SeverityColumn != -1 &&
                            cols[ix].Index == _logFile.LogLines.ParserDef.SeverityColumn + ColOffsetFirstData)
                    {
                        colInfo.Add(new PrintColumnInfo() { Width = cols[ix].Width, Index = cols[ix].Index, HeaderText = "Severity", CalcWidth = true});
                    }
                    else if (ix == iCount - 1)
                    {
                        // When the last displayed column still has the tracker's auto-size width,
                        // the tracker's calculated width is printed instead; a width set by the
                        // user is kept.
                        if (cols[ix].Width == _cellSizeTracker.LastColWidthAutosize)
                        {
                            colInfo.Add(new PrintColumnInfo() { Width = _cellSizeTracker.LastColWidthCalc, Index = cols[ix].Index, HeaderText = cols[ix].HeaderText, CalcWidth = false });
                        }
                        else
                        {
                            colInfo.Add(new PrintColumnInfo() { Width = cols[ix].Width, Index = cols[ix].Index, HeaderText = cols[ix].HeaderText, CalcWidth = false });
                        }
                    }
                    else
                    {
                        colInfo.Add(new PrintColumnInfo() { Width = cols[ix].Width, Index = cols[ix].Index, HeaderText = cols[ix].HeaderText, CalcWidth = false });
                    }
                }
            }

            return colInfo;
        }

        /// <summary>
        /// Opens the line properties window only when the right-click was on a data column.
        /// </summary>
        private void tsmiProperties_Click(object sender, EventArgs e)
        {
            if (_gridHitTest != null)
            {
                if (_gridHitTest.ColumnIndex - ColOffsetFirstData >= 0)
                {
                    Program.AppForm.LinePropertiesWindowShow();
                }
            }
        }

        /// <summary>
        /// Treats null and empty names as the same, so switching between them does not reopen the
        /// file.
        /// </summary>
        private bool HasEncodingChanged()
        {
            if (string.IsNullOrEmpty(_lastEncodingName) && string.IsNullOrEmpty(AppConfig.Instance.AppPreferencesConfig.Encoding))
            {
                return false;
            }
            return _lastEncodingName != AppConfig.Instance.AppPreferencesConfig.Encoding;
        }

        /// <summary>
        /// Hook for subclasses to report a filtering preference change; the base returns false.
        /// </summary>
        protected virtual bool HasFilteringChanged()
        {
            return false;
        }

        /// <summary>
        /// Reacts to changed preferences: it reopens the file when the encoding or filtering
        /// changed, then rebuilds the grid in every case and applies the tooltip setting.
        /// </summary>
        public virtual void AppPreferencesChanged()
        {
            // Reopening uses the parser of the current file, so only the encoding or filtering
            // takes effect.
            if (HasEncodingChanged() || HasFilteringChanged())
            {
                ApplyLogFileChange(_logFile.LogLines.ParserDef);
            }
            this.DataGridView.AppPreferencesChanged();
            // Forced so column visibility and widths follow the new preferences even when the file
            // was not reopened.
            LoadGrid(true);
            _dataGridView.ShowCellToolTips = AppConfig.Instance.AppPreferencesConfig.DisplayGridToolstripPopups;
        }
        /// <summary>
        /// Hook for resetting zoom; the base does nothing.
        /// </summary>
        public virtual void ZoomClear()
        {
        }
        /// <summary>
        /// Hook for zooming by a fraction; the base ignores it.
        /// </summary>
        public virtual void Zoom(float zoomAmount)
        {
        }
        /// <summary>
        /// Hook that resets sort state and returns true when it did; the base returns false, so
        /// RefreshView does not repaint for it.
        /// </summary>
        protected virtual bool ResetSortData()
        {
            return false;
        }

        /// <summary>
        /// Every time the menu opens, the item states are set from the last hit test, the parser
        /// and the bookmarks.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            EnableDateItems();
            EnableHighlightItems();
            EnableBookmarkItems();
        }

        /// <summary>
        /// Previous, Next and Clear All are disabled when there is no active log form, no current
        /// row in its grid, or no bookmarks.
        /// </summary>
        private void EnableBookmarkItems()
        {
            // if form not visible or 0 bookmarks, disable next/prev
            LogFileGridForm logForm = Program.AppForm.ActiveLogFileGridForm;
            // Reads the active log form from the main form, which is not necessarily this control.
            bool disableItems = logForm == null || logForm.GridCtrl.DataGridView.CurrentRow == null ||
                logForm.GridCtrl.LogFile.LogLines.Bookmarks.Count == 0;
            tsmiBookmarkClearAll.Enabled = tsmiBookmarkNext.Enabled = tsmiBookmarkPrevious.Enabled = !disableItems;
        }

        private void tsmiBookmark_Click(object sender, EventArgs e)
        {
            Toggle();
        }

        private void tsmiBookmarkClearAll_Click(object sender, EventArgs e)
        {
            Clear();
        }

        private void tsmiBookmarkPrevious_Click(object sender, EventArgs e)
        {
            Previous();
        }

        private void tsmiBookmarkNext_Click(object sender, EventArgs e)
        {
            Next();
        }
        /// <summary>
        /// Toggles the bookmark on every selected row, then repaints so the bookmark images update.
        /// </summary>
        public void Toggle()
        {
            using (new WaitCursor())
            {
                foreach (DataGridViewRow row in Selection.SelectedRows)
                {
                    _logFile.LogLines.Bookmarks.ToggleOnRowNumber(row.Index);
                }
                DataGridView.Refresh();
            }
            Program.AppForm.UpdateControls();
        }
        /// <summary>
        /// Removes every bookmark and repaints the grid.
        /// </summary>
        public void Clear()
        {
            _logFile.LogLines.Bookmarks.ClearAll();
            DataGridView.Refresh();
            Program.AppForm.UpdateControls();
        }

        /// <summary>
        /// Moves to the closest bookmark before the first selected row; with nothing selected the
        /// search starts from the last filtered row.
        /// </summary>
        public void Previous()
        {
            using (new WaitCursor())
            {
                // The first entry of the selection is used, which need not be the lowest selected
                // row.
                int rowIndex = Selection.SelectedRows.Count > 0 ? Selection.SelectedRows[0].Index : _logFile.LogLines.RowCountFiltered - 1;
                int previousRow = _logFile.LogLines.Bookmarks.Previous(rowIndex);

                // A bookmark is used only if it differs from the start row, is not -1 and lies
                // inside the grid.
                if (rowIndex != previousRow && previousRow != -1 && previousRow < DataGridView.Rows.Count && previousRow >= 0)
                {
                    Selection.SelectRowAndScrollIntoView(previousRow);
                }
                else
                {
                    // Otherwise a multi-row selection is reduced to the start row; with exactly
                    // one row selected nothing changes.
                    if (Selection.SelectedRows.Count != 1 && rowIndex < DataGridView.Rows.Count && rowIndex >= 0)
                    {
                        Selection.SelectRowAndScrollIntoView(rowIndex);
                        DataGridView.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Moves to the closest bookmark after the first selected row; with nothing selected the
        /// search starts at row 0.
        /// </summary>
        public void Next()
        {
            using (new WaitCursor())
            {
                // The same rules as Previous apply: a valid different row is selected, otherwise a
                // selection of several rows collapses to the start row.
                int rowIndex = Selection.SelectedRows.Count > 0 ? Selection.SelectedRows[0].Index : 0;
                int nextRow = _logFile.LogLines.Bookmarks.Next(rowIndex);

                if (rowIndex != nextRow && nextRow != -1 && nextRow < DataGridView.Rows.Count && nextRow >= 0)
                {
                    Selection.SelectRowAndScrollIntoView(nextRow);
                }
                else
                {
                    if (Selection.SelectedRows.Count != 1 && rowIndex < DataGridView.Rows.Count && rowIndex >= 0)
                    {
                        Selection.SelectRowAndScrollIntoView(rowIndex);
                        DataGridView.Refresh();
                    }
                }
            }
        }

        private void tsmiCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard(false);
        }
        private void tsmiCopyColumns_Click(object sender, EventArgs e)
        {
            CopyToClipboard(true);
        }

        /// <summary>
        /// Copies the selected rows to the clipboard as text, one entry per line in file order:
        /// either the clicked column's value or the full line with its filtered continuation lines.
        /// </summary>
        private void CopyToClipboard(bool copyCols)
        {
            try
            {
                using (new WaitCursor())
                {
                    _logger.Trace("Copy to clipboard: " + copyCols.ToString());
                    if (_gridHitTest != null)
                    {
                        // Nothing is copied unless the right-click was on a data column.
                        if (_gridHitTest.ColumnIndex - ColOffsetFirstData >= 0)
                        {
                            StringBuilder sbCopyData = new StringBuilder();
                            if (Selection.SelectedRows.Count > 0)
                            {
                                // Sorted by row index so the text follows the file order, whatever
                                // order the rows were selected in.
                                var rows = (from DataGridViewRow row in Selection.SelectedRows
                                            where row.IsNewRow == false
                                            orderby row.Index
                                            select row).ToList();
                                foreach (DataGridViewRow row in rows)
                                {
                                    
                                    // A line break goes between entries, not after the last one.
                                    if (sbCopyData.Length > 0)
                                    {
                                        sbCopyData.AppendLine();
                                    }
                                    if (copyCols)
                                    {
                                        sbCopyData.Append(LogFile.LogLines.RowColumnValue(row.Index,
                                            _gridHitTest.ColumnIndex - ColOffsetFirstData, 0, AppConfig.Instance.AppPreferencesConfig.DisplayWhitespace));
                                    }
                                    else
                                    {
                                        // The full copy adds the line's continuation lines that
                                        // pass the current filters.
                                        Line line = LogFile.LogLines.LogLine(row.Index, false);
                                        sbCopyData.Append(line.FullLine);
                                        sbCopyData.Append(line.FilteredMultiLines(LogFile.LogLines, -1));
                                    }
                                }
                                Clipboard.SetData(DataFormats.Text, sbCopyData.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception except)
            {
                // A clipboard failure is reported in a message box instead of being thrown.
                MessageBox.Show(String.Format("The following error occurred trying to copy to the clipboard {0}{1}{2}", Environment.NewLine, Environment.NewLine, except.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Switches the filter items between date comparisons and text comparisons depending on
        /// whether the clicked column is a date column, and applies the same highlight rules as
        /// EnableHighlightItems.
        /// </summary>
        private void EnableDateItems()
        {
            bool dateCol = IsDateColumn();

            tsmiDateLessOrEqual.Enabled = dateCol;
            tsmiDateGreaterOrEqual.Enabled = dateCol;
            tsmiDateRange.Enabled = dateCol;
            tsmiEqual.Enabled = !dateCol;
            tsmiNotEqual.Enabled = !dateCol;
            tsmiContains.Enabled = !dateCol;
            tsmiNotContains.Enabled = !dateCol;

            tsmiHighlightColumnAll.Enabled = !dateCol;
            tsmiHighlightColumnAllForm.Enabled = !dateCol;

            tsmiHighlightColumnCurrent.Enabled = !dateCol && !Program.AppForm.IsBasicVersion;
            tsmiHighlightColumnCurrentForm.Enabled = !dateCol && !Program.AppForm.IsBasicVersion;

            tsmiBookmarkClearAll.Enabled = tsmiBookmarkNext.Enabled = tsmiBookmarkPrevious.Enabled;
        }

        private void tsmiEqual_Click(object sender, EventArgs e)
        {
            ApplyHitTestFilter(Filter.CompareTypes.Equal);
        }


        private void tsmiNotEqual_Click(object sender, EventArgs e)
        {
            ApplyHitTestFilter(Filter.CompareTypes.NotEqual);
        }

        private void tsmiContains_Click(object sender, EventArgs e)
        {
            ApplyHitTestFilter(Filter.CompareTypes.Contains);
        }

        private void tsmiNotContains_Click(object sender, EventArgs e)
        {
            ApplyHitTestFilter(Filter.CompareTypes.NotContains);
        }

        /// <summary>
        /// Both date items check for date support again, since the menu may be used with a parser
        /// that has no date column.
        /// </summary>
        private void tsmiDateGreaterOrEqual_Click(object sender, EventArgs e)
        {
            if (SupportsDateFilters())
            {
                ApplyHitTestDateFilter(true);
            }
        }

        private void tsmiDateLessOrEqual_Click(object sender, EventArgs e)
        {
            if (SupportsDateFilters())
            {
                ApplyHitTestDateFilter(false);
            }
        }

        /// <summary>
        /// Adds a filter spanning the dates of the lowest and highest selected rows, e.g. rows 12,
        /// 40 and 7 give a range from row 7's date to row 40's date.
        /// </summary>
        private void tsmiDateRange_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                if (SupportsDateFilters() && Selection.SelectedRows.Count > 0)
                {
                    int iDateLowIndex = -1;
                    int iDateHighIndex = -1;
                    foreach (DataGridViewRow row in DataGridView.SelectedRows)
                    {
                        // -1 marks no row seen yet, so the first selected row sets both bounds.
                        if (iDateLowIndex == -1 || row.Index < iDateLowIndex)
                        {
                            iDateLowIndex = row.Index;
                        }
                        if (iDateHighIndex == -1 || row.Index > iDateHighIndex)
                        {
                            iDateHighIndex = row.Index;
                        }
                    }

                    // If either row has no date no filter is added.
                    DateTime? dateLow = LogFile.LogLines.RowDateTime(iDateLowIndex, false);
                    if (dateLow != null)
                    {
                        DateTime? dateHigh = LogFile.LogLines.RowDateTime(iDateHighIndex, false);
                        if (dateHigh != null)
                        {
                            Program.AppForm.ProcessFilterAction.AddDateTimeRangeFilter(dateLow.Value, dateHigh.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Date filtering needs either a date-time column or a time column in the parser.
        /// </summary>
        private bool SupportsDateFilters()
        {
            return LogFile.LogLines.ParserDef.DateTimeColumnIndex != -1 || LogFile.LogLines.ParserDef.TimeColumnIndex != -1;
        }

        /// <summary>
        /// Adds a filter on the clicked data column comparing against the clicked cell's text.
        /// </summary>
        private void ApplyHitTestFilter(Filter.CompareTypes compare)
        {
            _logger.Trace("Applying hit test filter - " + compare.ToString());
            if (_gridHitTest != null)
            {
                if (_gridHitTest.ColumnIndex - ColOffsetFirstData >= 0)
                {
                    // The raw value is read without whitespace display, so the filter matches the
                    // stored text.
                    string value = LogFile.LogLines.RowColumnValue(_gridHitTest.RowIndex, _gridHitTest.ColumnIndex - ColOffsetFirstData, 0, false);
                    // The column passed is the parser's display column, not the grid column.
                    Program.AppForm.ProcessFilterAction.AddFilter(_gridHitTest.ColumnIndex - ColOffsetFirstData, value, compare);
                }
            }
        }

        /// <summary>
        /// Adds a filter from the clicked row's date, on or after it when bGreaterOrEqual is true
        /// and on or before it otherwise; rows without a date add nothing.
        /// </summary>
        private void ApplyHitTestDateFilter(bool bGreaterOrEqual)
        {
            if (_gridHitTest != null)
            {
                if (_gridHitTest.ColumnIndex != 0)
                {
                    DateTime? dt = LogFile.LogLines.RowDateTime(_gridHitTest.RowIndex, false);
                    if (dt != null)
                    {
                        Program.AppForm.ProcessFilterAction.AddDateTimeFilter(dt.Value, bGreaterOrEqual);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the selection and applies the filter set; the log file's filter event then sets
        /// _refresh and the next timer tick restores the selection in UpdateGrid.
        /// </summary>
        public void FilterApply(IFilterSet filter)
        {
            _logger.Trace("Applying filter: " + filter.ToString());
            // Must come before ApplyFilter so the selection saved reflects the rows chosen before
            // filtering.
            Selection.SaveSelection();
            LogFile.Filters.ApplyFilter(filter);
        }

        /// <summary>
        /// Date columns cannot be highlighted; highlighting in one column also needs the non-basic
        /// version.
        /// </summary>
        private void EnableHighlightItems()
        {
            bool dateCol = IsDateColumn();

            tsmiHighlightColumnAll.Enabled = !dateCol;
            tsmiHighlightColumnAllForm.Enabled = !dateCol;

            tsmiHighlightColumnCurrent.Enabled = !dateCol && !Program.AppForm.IsBasicVersion;
            tsmiHighlightColumnCurrentForm.Enabled = !dateCol && !Program.AppForm.IsBasicVersion;
        }

        /// <summary>
        /// Hook that maps a highlight to a display column for SetRowColor; -1 is returned by the
        /// base.
        /// </summary>
        protected virtual int HighlightColumnIndex(List<ParserColumn> displayColumns, Highlight highlight)
        {
            return -1;
        }

        private void tsmiHighlightColumnCurrent_Click(object sender, EventArgs e)
        {
            HighlightColumn(sender, e, true);
        }

        private void tsmiHighlightColumnAll_Click(object sender, EventArgs e)
        {
            HighlightColumn(sender, e, false);
        }

        private void tsmiHighlightColumnAllForm_Click(object sender, EventArgs e)
        {
            HighlightColumn(sender, e, false);
            Program.AppForm.DisplayHighlightForm();
        }

        private void tsmiHighlightColumnCurrentForm_Click(object sender, EventArgs e)
        {
            HighlightColumn(sender, e, true);
            Program.AppForm.DisplayHighlightForm();
        }

        /// <summary>
        /// Adds a highlight for each selected row's value in the clicked data column, limited to
        /// that column's name when currentColumn is true, and repaints if any was added.
        /// </summary>
        private void HighlightColumn(object sender, EventArgs e, bool currentColumn)
        {
            // Basic version blocks highlighting in one column and only shows a status message.
            if (currentColumn && Program.AppForm.IsBasicVersion)
            {
                LogViewerStatusBar.SetMainStatus("Highlighting on a specific column is not available in this version.Upgrade today to enable this feature.");
                return;
            }
            using (new WaitCursor())
            {
                if (_gridHitTest != null)
                {
                    if (_gridHitTest.ColumnIndex - ColOffsetFirstData >= 0)
                    {
                        string value = "";
                        bool highlightAdded = false;
                        if (Selection.SelectedRows.Count > 0)
                        {
                            List<ParserColumn> displayColumns = _logFile.LogLines.ParserDef.Columns.GetDisplayColumns();

                            // Rows are walked from the last selected entry to the first.
                            for (int ix = Selection.SelectedRows.Count - 1; ix >= 0; ix--)
                            {
                                var row = Selection.SelectedRows[ix];
                                value = LogFile.LogLines.RowColumnValue(row.Index, _gridHitTest.ColumnIndex - ColOffsetFirstData, 0, false);

                                // An empty column name is passed for highlights that match in any
                                // column.
                                string colHighlight = currentColumn ? displayColumns[_gridHitTest.ColumnIndex - ColOffsetFirstData].DisplayName : "";

                                // AddHighlight reports whether it added something; a repaint is
                                // needed only then.
                                if (AppConfig.Instance.AppPreferencesConfig.HighlightSetActive.AddHighlight(value, colHighlight))
                                {
                                    highlightAdded = true;
                                }
                            }
                            // refresh the whole grid if a highlight was added
                            if (highlightAdded)
                            {
                                // The whole control is refreshed so every visible row is coloured
                                // again through SetRowColor.
                                this.Refresh();
                            }
                        }
                    }
                }
            }
        }

        private void tsmiCloseAllButThis_Click(object sender, EventArgs e)
        {
            CloseAllButThisOne();
        }

        private void tsmiOpenInNotepad_Click(object sender, EventArgs e)
        {
            OpenInNotePad();
        }

        private void tsmiOpenContainingFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder();
        }
        /// <summary>
        /// Delegates to the main form, which closes the other log windows.
        /// </summary>
        protected void CloseAllButThisOne()
        {
            Program.AppForm.CloseAllButThisOne();
        }
        /// <summary>
        /// Opens the log file's folder in Explorer; any failure is ignored.
        /// </summary>
        protected void OpenContainingFolder()
        {
            try
            {
                FileInfo fi = new FileInfo(LogFile.FileName);
                // The folder is quoted so a path with spaces reaches Explorer as one argument.
                Process.Start("Explorer.exe", "\"" + fi.DirectoryName + "\"");
            }
            catch
            {
            }
        }
        /// <summary>
        /// Opens the log file in the configured editor or, with none set, tries one editor and then
        /// notepad.exe, showing a message box when the last attempt fails.
        /// </summary>
        protected void OpenInNotePad()
        {
            // Quoting keeps a file path with spaces together as a single argument.
            string quotedFileName = "\"" + LogFile.FileName + "\"";
            if (string.IsNullOrEmpty(AppConfig.Instance.AppPreferencesConfig.Editor))
            {
                try
                {
                    // If this start throws, notepad.exe is tried next.
                    Process.Start("notepad++.exe", quotedFileName);
                }
                catch
                {
                    try
                    {
                        Process.Start("notepad.exe", quotedFileName);
                    }
                    catch
                    {
                        MessageBox.Show("Unable to open the program notapad.exe", "Error", MessageBoxButtons.OK);
                    }
                }
            }
            else
            {
                try
                {
                    // The configured editor is used as the program to start, with the quoted file
                    // name as its argument.
                    Process.Start(AppConfig.Instance.AppPreferencesConfig.Editor, quotedFileName);
                }
                catch
                {
                    MessageBox.Show(string.Format("Unable to open the program: '{0}'.", AppConfig.Instance.AppPreferencesConfig.Editor), 
                        "Error", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Both upgrade buttons give the same fixed address to Process.Start, which opens it with
        /// the system's default handler.
        /// </summary>
        private void buttonUpgrade1_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.logviewer-vendor.example/index.php/download");
        }

        private void buttonUpgrade2_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.logviewer-vendor.example/index.php/download");
        }

    }
}
