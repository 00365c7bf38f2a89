/*
 * Ties one log file to a reader, a line store and background filtering. The reader's events drive
 * the flow. Opening clears the previous state, loading starts the line-processing thread, and
 * loaded batches are appended to the line store. Refreshed lines are tested against the active
 * filter set before being appended. A change of active filter sends the filter set and all lines
 * to the filter thread; its result replaces the filtered, sorted list and raises OnDoNotifyFilter.
 * PatternStringColumnInfo collects one column of a Log4 pattern and turns width digits into
 * MinLength and MaxLength.
 */
using System;
using System.Collections.Generic;
using NLog;

namespace Bellavex.LogParser
{
    /// <summary>    
    /// This class is the core of the log file library.
    /// </summary>    
    public class LogFile : ILogFile, IDisposable
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        public delegate void DoNotifyFilter(int iAction);

        private ThreadProcessLinesManager _threadProcessLinesManager;
        private ThreadFilterManager _threadFilterManager;

        private bool _disposed;
        private Lines _logLines;

        /// <summary>
        /// Lines from refreshes wait here until they can be filtered and added. They are held while
        /// a filter is being applied.
        /// </summary>
        private List<Line> _linesAddedByRefresh = new List<Line>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName">Log file name</param>
        /// <param name="previewCount">Preview count</param>
        public LogFile(string fileName, int previewCount)
        {
            _logger.Info("Opening log file: " + fileName);
            FileName = fileName;

            // The worker managers, the line store and the filter tracker are created before the
            // reader, whose event handlers call into them.
            _threadFilterManager = new ThreadFilterManager(this);
            _threadFilterManager.FilterAppliedEvent += ThreadFilterManager_FilterAppliedEvent;

            _threadProcessLinesManager = new ThreadProcessLinesManager(this);
            _threadProcessLinesManager.ProcessLinesCompleteEvent += ThreadProcessLinesManager_ProcessLinesCompleteEvent;
            
            _logLines = new Lines();

            Filters = new FilterSetsTracker();
            Filters.ActiveFilterChangedEvent += ActiveFilterChangedHandler;

            Reader = new LogFileReader(this, fileName, previewCount);
            Reader.OpeningEvent += Reader_OpeningEvent;
            Reader.LoadedEvent += Reader_LoadedEvent;
            Reader.RefreshedEvent += Reader_RefreshedEvent;
            Reader.LoadingEvent += Reader_LoadingEvent;
        }

        public event DoNotifyFilter OnDoNotifyFilter;
        protected void OnNotifyFilter(int iAction)
        {
            if (OnDoNotifyFilter != null)
            {
                OnDoNotifyFilter(iAction);
            }
        }

        public delegate void LogFileLoadEventHandler(bool finishedLoading);
        public event LogFileLoadEventHandler LogFileLoadEvent;
        /// <summary>
        /// Raised once per loaded batch with the reader's finished flag, so subscribers can tell
        /// the final batch from earlier ones.
        /// </summary>
        public void OnLogFileLoadEvent(bool finishedLoading)
        {
            if (LogFileLoadEvent != null)
            {
                LogFileLoadEvent(finishedLoading);
            }
        }

        private LogFileReader Reader { get; set; }

        #region Properties

        /// <summary>
        /// Protect the internal filter from being changed by a consumer (like FilterViewControl)
        /// </summary>
        public FilterSetsTracker Filters { get; private set; }

        /// <summary>
        /// Protect the internal LogLines from being changed by a consumer
        /// </summary>
        public ILines LogLines
        {
            get
            {
                return _logLines;
            }
        }

        public string FileName { get; set; }

        public bool FileLoaded
        {
            get
            {
                return Reader.FileLoaded;
            }
        }

        #endregion

        #region Standard Functions

        public void Dispose()
        {
            _logger.Info("Dispose called for log file: " + FileName);
            // Dispose(true) runs Cleanup while _disposed is still false, which Cleanup needs in
            // order to act. Afterwards every collaborator is null, so Open, Refresh and FileLoaded
            // must not be called after Dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose does nothing because _disposed is already set.
            if (!_disposed)
            {
                if (disposing == true)
                {
                    Cleanup();
                    _threadProcessLinesManager = null;
                    _threadFilterManager = null;
                    _logLines = null;
                    Reader = null;
                    Filters = null;
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Also runs when the reader starts opening a file. Reopening therefore cleans up the
        /// reader, both worker managers and the stored lines before new lines arrive. After Dispose
        /// it does nothing.
        /// </summary>
        public void Cleanup()
        {
            if (!_disposed)
            {
                Reader.Cleanup();
                _threadFilterManager.Cleanup();
                _threadProcessLinesManager.Cleanup();
                _logLines.Cleanup();
            }
        }

        /// <summary>
        /// Open the log file, match contents against the specified parse settings 
        /// </summary>
        /// <param name="parserDef">Parser to use.</param>
        /// <param name="encodingName"></param>
        public void Open(IParserDefinition parserDef, string encodingName)
        {
            _logger.Debug("Open log file using parser def: " + parserDef.ToString());
            // A ParserDefinition built from the argument is set on the line store before the
            // reader starts. The refresh handler filters new lines with _logLines.ParserDef and
            // its DateTimeFormat.
            _logLines.ParserDef = new ParserDefinition(parserDef);
            Reader.OpenIfExists(encodingName);
        }

        public bool Refresh(bool force = false)
        {
            return Reader.Refresh(force);
        }

        private void ActiveFilterChangedHandler()
        {
            // The filter thread gets what CopyFilters and CopyAllLines return, rather than the
            // tracker and store themselves. Its result comes back through
            // ThreadFilterManager_FilterAppliedEvent.
            _threadFilterManager.StartFilterThread(Filters.CopyFilters(), _logLines.CopyAllLines());
        }

        private void Reader_OpeningEvent()
        {
            Cleanup();
        }

        void Reader_LoadingEvent()
        {
            _threadProcessLinesManager.StartProcessLinesThread();
        }

        void Reader_LoadedEvent(List<Line> lines, bool finished)
        {
            // Add the lines to the LogLines
            _logLines.AddRange(lines);
            // Loaded batches go in through the single-list AddRange without a filter test, unlike
            // refreshed lines.
            OnLogFileLoadEvent(finished);
        }

        void Reader_RefreshedEvent(List<Line> lines)
        {
            // New lines are always buffered first, so lines that arrive while a filter is being
            // applied are kept. They are added on a later refresh that finds no filter in
            // progress.
            _linesAddedByRefresh.AddRange(lines);

            // don't add while an Action.Filtering is underway.  The Notify filter event will handle this.
            if (_linesAddedByRefresh.Count > 0 && !_threadFilterManager.ApplyingFilter)
            {
                var linesToAdd = new List<Line>();
                foreach (var line in _linesAddedByRefresh)
                {
                    // Each pending line is tested against the active filter set. For example, with
                    // three pending lines of which one passes, AddRange receives all three lines
                    // plus a list holding that one.
                    if (Filters.CopyFilters().IsLogLineIncluded(LogLines, _logLines.ParserDef, line, _logLines.ParserDef.DateTimeFormat))
                    {
                        linesToAdd.Add(line);
                    }
                }
                _logLines.AddRange(_linesAddedByRefresh, linesToAdd);
                // Emptying the buffer only after the add means each pending line is added once.
                _linesAddedByRefresh.Clear();
            }
        }

        private void ThreadProcessLinesManager_ProcessLinesCompleteEvent(ThreadWorker.NotifyType action)
        {
        }

        private void ThreadFilterManager_FilterAppliedEvent(ThreadWorker.NotifyType action, List<Line> lines)
        {
            _logger.Debug("Filter notify: " + action);
            // The list from the filter thread replaces the filtered, sorted view, and listeners
            // are then told through OnDoNotifyFilter.
            _logLines.SetFilteredSortedList(lines, true);
            OnNotifyFilter(1);
        }

        #endregion
    }

    /// <summary>
    /// Stores information about the Log4 format string
    /// </summary>
    public class PatternStringColumnInfo
    {
        /// <summary>
        /// Strings start empty so the Length checks in HasValue and UpdateMinMax never see null. A
        /// value of -1 in MinLength or MaxLength means no width was given.
        /// </summary>
        public PatternStringColumnInfo()
        {
            Header = "";
            LeadingSeparator = "";
            TrailingSeparator = "";
            FormatString = "";
            NumberValue = "";
            MinLength = -1;
            MaxLength = -1;
        }

        public string Header { get; set; }
        public string LeadingSeparator { get; set; }
        public string TrailingSeparator { get; set; }
        public string FormatString { get; set; }

        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public string NumberValue { get; set; }

        public bool PadLeft
        {
            get { return _padLeft; }
            // UpdateMinMax runs before the new flag is stored, so pending digits are applied under
            // the previous mode. In "%-5.10m" the '.' turns the 5 read after '-' into MinLength 5,
            // and the header letter then turns 10 into MaxLength 10.
            set
            {
                if (value == true)
                {
                    UpdateMinMax();
                }
                _padLeft = value;
            }
        }

        public bool PadRight
        {
            get { return _padRight; }
            set
            {
                if (value == true)
                {
                    UpdateMinMax();
                }
                _padRight = value;
            }
        }

        public bool Truncate
        {
            get { return _truncate; }
            set
            {
                if (value == true)
                {
                    UpdateMinMax();
                }
                _truncate = value;
            }
        }

        public bool HasValue
        {
            get
            {
                // A column counts once it has a header or a trailing separator. A leading
                // separator alone does not make it count.
                if (TrailingSeparator.Length > 0 || Header.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }

        public void AddNumberChar(char nextChar)
        {
            // Digits with no preceding '-' or '.' are a left-pad width, so "%5m" gets MinLength 5
            // once the header letter arrives.
            if (PadLeft == false && PadRight == false && Truncate == false)
            {
                PadLeft = true;
            }
            NumberValue += nextChar.ToString();
        }

        public void AddHeaderChar(char nextChar)
        {
            Header += nextChar.ToString();
            // The first header character ends the width digits and flushes them through
            // UpdateMinMax.
            UpdateMinMax();
        }

        private void UpdateMinMax()
        {
            if (PadLeft == true || PadRight == true)
            {
                if (NumberValue.Length > 0)
                {
                    // Convert.ToInt16 throws OverflowException for digit runs above 32767.
                    // Clearing all three flags and NumberValue makes each width apply only once;
                    // setting the flags to false does not call back into this method.
                    MinLength = Convert.ToInt16(NumberValue);
                    PadRight = Truncate = PadLeft = false;
                    NumberValue = "";
                }
            }
            if (Truncate == true)
            {
                if (NumberValue.Length > 0)
                {
                    MaxLength = Convert.ToInt16(NumberValue);
                    PadRight = Truncate = PadLeft = false;
                    NumberValue = "";
                }
            }
        }

        private bool _padLeft;
        private bool _padRight;
        private bool _truncate;
    }
}
