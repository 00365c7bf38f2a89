/*
 * Loads a text log into a list of parsed LogLine rows, either on a background worker or, in
 * preview mode, only the first lines read in place. Alongside the rows it keeps a list of line
 * indices that pass the current filter, plus per-row time-delta strings for all rows and for the
 * filtered rows. Workers report back through notify callbacks, which merge loaded lines, swap in
 * the new filtered list and raise this class's own events. A finished load starts the delta worker
 * and then a filter worker, and each filter swap starts the filtered-delta worker. Callers address
 * rows by filtered index, mapped through _rowsFiltered whenever a filter is applied. Shared lists
 * are guarded by _lockObject, filter changes sit on undo/redo stacks, and bookmarks are stored by
 * line number.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Globalization;

namespace TelsaRio.LogViewer
{
  /// <summary>
  /// Owns the open file stream, its reader and up to four worker objects, so Dispose or Cleanup
  /// must be called to stop the workers and close the file; the finalizer alone releases neither.
  /// </summary>
  public class LogFile : IDisposable
  {

    #region Notify
    /// <summary>
    /// Raised from LoadFileNotify with 1 once loading has finished and with 0 for each intermediate
    /// batch of lines.
    /// </summary>
    public delegate void DoNotifyLoad(int iAction);
    public event DoNotifyLoad OnDoNotifyLoad;
    /// <summary>
    /// Checks for subscribers first, so raising an event with no handlers does nothing.
    /// </summary>
    protected void OnNotifyLoad(int iAction)
    {
      if (OnDoNotifyLoad != null)
      {
        OnDoNotifyLoad(iAction);
      }
    }

    /// <summary>
    /// Raised with 1 after FilterNotify has swapped a newly computed filtered row list into place.
    /// </summary>
    public delegate void DoNotifyFilter(int iAction);
    public event DoNotifyFilter OnDoNotifyFilter;
    protected void OnNotifyFilter(int iAction)
    {
      if (OnDoNotifyFilter != null)
      {
        OnDoNotifyFilter(iAction);
      }
    }

    /// <summary>
    /// Raised with 1 every time the unfiltered delta worker reports, whatever the notify type.
    /// </summary>
    public delegate void DoNotifyDelta(int iAction);
    public event DoNotifyDelta OnDoNotifyDelta;
    protected void OnNotifyDelta(int iAction)
    {
      if (OnDoNotifyDelta != null)
      {
        OnDoNotifyDelta(iAction);
      }
    }

    /// <summary>
    /// Raised with 1 every time the filtered delta worker reports, whatever the notify type.
    /// </summary>
    public delegate void DoNotifyDeltaFilter(int iAction);
    public event DoNotifyDeltaFilter OnDoNotifyDeltaFilter;
    protected void OnNotifyDeltaFilter(int iAction)
    {
      if (OnDoNotifyDeltaFilter != null)
      {
        OnDoNotifyDeltaFilter(iAction);
      }
    }
    #endregion

    #region Variables
    static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Starting a worker of any kind first requests the previous worker of that kind to stop and
    /// drops it, so at most one of each is referenced here.
    /// </summary>
    private ThreadLoadFile _threadLoadFile;
    private ThreadFilter _threadFilter;
    private ThreadDelta _threadDelta;
    /// <summary>
    /// Built with the flag true in StartDeltaThreadFilter, as opposed to _threadDelta, which is
    /// built with false.
    /// </summary>
    private ThreadDelta _threadDeltaFilter;

    /// <summary>
    /// True while the background load runs; StartFilterThread records a requested filter during
    /// that time but postpones the worker until LoadFileNotify sees Finished.
    /// </summary>
    private bool _loadingFile = false;
    /// <summary>
    /// Set when a new filter is requested and cleared in SetFilter; while it is set,
    /// RowCountFiltered reports every loaded line.
    /// </summary>
    private bool _applyingFilter = false;

    private string _fileName = "";
    private List<LogLine> _logLines = new List<LogLine>();
    /// <summary>
    /// Holds the LineNumber of each line included by the active filter, in ascending order, and
    /// these numbers are used directly as indices into _logLines.
    /// </summary>
    private List<int> _rowsFiltered = new List<int>();
    /// <summary>
    /// Filled by CalculateFilteredLines and exchanged with _rowsFiltered in SetFilter, so readers
    /// see either the old complete list or the new one.
    /// </summary>
    private List<int> _rowsFilteredTemp = new List<int>();
    /// <summary>
    /// One entry per line, in line order, whenever a date column is configured; an empty string
    /// means the line has no delta.
    /// </summary>
    private List<string> _rowDeltas = new List<string>();
    private List<string> _rowDeltasFiltered = new List<string>();
    /// <summary>
    /// Maps a "process/thread" key to the last raw date string seen for that key, so each delta is
    /// measured against the previous line of the same thread.
    /// </summary>
    private Dictionary<string, string> _deltaSet = new Dictionary<string, string>();
    private Dictionary<string, string> _deltaSetFiltered = new Dictionary<string, string>();
    private readonly object _lockObject = new object(); 
    private Config _logConfig = null;
    /// <summary>
    /// Column indices the deltas were last computed with; comparing them with the current config
    /// tells CalculateTimeDeltas whether to rebuild everything or only extend.
    /// </summary>
    private int _dateColumnDelta = -1;
    private int _threadColumnDelta = -1;
    private int _processColumnDelta = -1;
    private int _dateColumnDeltaFiltered = -1;
    private int _threadColumnDeltaFiltered = -1;
    private int _processColumnDeltaFiltered = -1;

    private Filters _logFilters = new Filters();
    /// <summary>
    /// Used as stacks whose top is the last element; each entry is the filter that was active
    /// before a change.
    /// </summary>
    private List<Filters> _undoFilters = new List<Filters>();
    private List<Filters> _redoFilters = new List<Filters>();

    private Bookmarks _bookmarks = new Bookmarks();

    // cached values
    private List<ConfigColumn> _displayLineList = new List<ConfigColumn>();

    private bool _disposed = false;

    private TextReader _reader = null;
    private FileStream _fileStream = null;
    /// <summary>
    /// -1 loads the whole file on a worker; any other value makes Open read at most that many lines
    /// itself.
    /// </summary>
    private int _previewCount = -1;
    #endregion

    #region Constructors/Desructors
    /// <summary>
    /// Only records the settings; nothing is read until Open is called with a config.
    /// </summary>
    public LogFile(string fileName, int previewCount)
    {
      _logger.Info("Opening log file: " + fileName);
      _previewCount = previewCount;
      _fileName = fileName;
      _logLines.Clear();
    }

    ~LogFile()
    {
      _logger.Info("Finalizer called for log file: " + _fileName);
      // Finalizer calls Dispose(false)
      Dispose(false);
    }

    public void Dispose()
    {
      _logger.Info("Dispose called for log file: " + _fileName);
      // Dispose() calls Dispose(true)
      Dispose(true);
      // Take yourself off of the Finalization queue 
      // to prevent finalization code for this object
      // from executing a second time.
      GC.SuppressFinalize(this);
    }

    // Virtual so that derived classes can override this as well
    protected virtual void Dispose(bool disposing)
    {
      // Only an explicit Dispose reaches Cleanup; the finalizer path just marks the object
      // disposed, because the streams and workers may already be finalized by then.
      if (!this._disposed)
      {
        if (disposing)
        {
          Cleanup();
        }

        _disposed = true;
      }
    }
    #endregion

    #region Control
    /// <summary>
    /// Stops each worker with RequestStop and forgets it, then closes the reader before the stream
    /// beneath it. The loaded lines, filters and deltas are left as they are, which lets Open call
    /// this before reopening the file.
    /// </summary>
    public void Cleanup()
    {
      if (_threadLoadFile != null)
      {
        _logger.Trace("Closing load file");
        _threadLoadFile.RequestStop();
        _threadLoadFile = null;
      }
      if (_threadFilter != null) 
      {
        _logger.Trace("Closing filter");
        _threadFilter.RequestStop();
        _threadFilter = null;
      }
      if (_threadDelta != null) 
      {
        _logger.Trace("Closing delta");
        _threadDelta.RequestStop();
        _threadDelta = null;
      }
      if (_threadDeltaFilter != null) 
      {
        _logger.Trace("Closing delta 2");
        _threadDeltaFilter.RequestStop();
        _threadDeltaFilter = null;
      }
      if (_reader != null) 
      {
        _logger.Trace("Closing reader");
        _reader.Close();
        _reader.Dispose();
        _reader = null;
      }
      if (_fileStream != null) 
      {
        _logger.Trace("Closing file stream");
        _fileStream.Close();
        _fileStream.Dispose();
        _fileStream = null;
      }
    }

    /// <summary>
    /// Keeps its own Config built from the argument, so the display columns and the date, thread
    /// and process columns come from that object from here on. FileShare.ReadWrite lets another
    /// process keep writing to the log, and the reader is left open after loading so Refresh can
    /// carry on from where it stopped.
    /// </summary>
    public void Open(Config logFileConfig)
    {
      _logger.Debug("Open log file using config object: " + logFileConfig.ToString());
      _logConfig = new Config(logFileConfig);
      Cleanup();
      _fileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      lock (_lockObject)
      {
        _logLines.Clear();
        _displayLineList.Clear();
        // The display column list is rebuilt from the new config before any LogLine is created,
        // because each line is parsed against it.
        _logConfig.LogConfigLine.GetDisplayColumns(ref _displayLineList);
        _reader = new StreamReader(_fileStream);
        if (_previewCount == -1)
        {
          // load the entire file
          _threadLoadFile = new ThreadLoadFile(_reader, _displayLineList, this);
          _threadLoadFile.OnDoNotify += new ThreadWorker.DoNotify(LoadFileNotify);
          _loadingFile = true;
          _threadLoadFile.Start();
        }
        else
        {
          // load previewCount rows
          int iLine = 0;
          string resultLine = _reader.ReadLine();
          while (iLine < _previewCount && resultLine != null)
          {
            LogLine logLine = new LogLine(resultLine, iLine++, this, _displayLineList);
            _logLines.Add(logLine);
            CalculateTimeDelta(logLine, ref _deltaSet, ref _rowDeltas);
            resultLine = _reader.ReadLine();
          }
          // No filter worker runs on this path; SetFilter swaps in whatever the pending filtered
          // list holds and starts the filtered-delta worker.
          SetFilter(_logFilters);
        }
      }
    }

    // read first line in log file
    public static string ReadFirstLine(string fileName)
    {
      FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      StreamReader reader = new StreamReader(fileStream);
      string resultLine = reader.ReadLine();
      reader.Close();
      fileStream.Close();
      return resultLine;
    }

    /// <summary>
    /// Aborted only clears the loading flag. For every other notification the worker's batch is
    /// moved into _logLines under the lock, then cleared so the next batch is not added twice. On
    /// Finished the delta worker starts, then the filter worker with whatever filter was recorded
    /// while loading, and only then are listeners told.
    /// </summary>
    private void LoadFileNotify(ThreadWorker.NotifyType action)
    {
      if (action == ThreadWorker.NotifyType.Aborted)
      {
        _loadingFile = false;
        return;
      }

      _logger.Trace("Load file notify: " + action.ToString());
      lock (_lockObject)
      {
        foreach (LogLine line in _threadLoadFile.LogLines)
        {
          _logLines.Add(line);
        }
        _threadLoadFile.LogLines.Clear();
      }
      if (action == ThreadWorker.NotifyType.Finished)
      {
        _loadingFile = false;
        StartDeltaThread();
        StartFilterThread(_logFilters);
      }
      OnNotifyLoad(action == ThreadWorker.NotifyType.Finished ? 1 : 0);
    }

    /// <summary>
    /// Swaps in the list built for the worker's own filter on any notify type, then raises
    /// OnDoNotifyFilter.
    /// </summary>
    private void FilterNotify(ThreadWorker.NotifyType action)
    {
      _logger.Debug("Filter notify: " + action.ToString());
      SetFilter(_threadFilter.Filters);
      OnNotifyFilter(1);
    }

    private void DeltaNotify(ThreadWorker.NotifyType action)
    {
      _logger.Debug("Delta notify: " + action.ToString());
      OnNotifyDelta(1);
    }

    private void DeltaFilterNotify(ThreadWorker.NotifyType action)
    {
      _logger.Debug("Delta Filter notify: " + action.ToString());
      OnNotifyDeltaFilter(1);
    }

    /// <summary>
    /// A null filter is ignored. The filter and the applying flag are recorded even during a load,
    /// so a filter chosen mid-load is applied when LoadFileNotify calls this again on Finished.
    /// </summary>
    private void StartFilterThread(Filters filters)
    {
      if (filters != null)
      {
        _logFilters = filters;
        _applyingFilter = true;
        if (!_loadingFile)
        {
          if (_threadFilter != null)
          {
            _threadFilter.RequestStop();
            _threadFilter = null;
          }
          _applyingFilter = true;
          _threadFilter = new ThreadFilter(this, _logFilters);
          _threadFilter.OnDoNotify += new ThreadWorker.DoNotify(FilterNotify);
          _threadFilter.Start();
        }
      }
    }

    private void StartDeltaThread()
    {
      if (_threadDelta != null)
      {
        _threadDelta.RequestStop();
        _threadDelta = null;
      }
      _threadDelta = new ThreadDelta(this, false);
      _threadDelta.OnDoNotify += new ThreadWorker.DoNotify(DeltaNotify);
      _threadDelta.Start();
    }

    /// <summary>
    /// Resetting the column trackers to -1 makes CalculateTimeDeltasFiltered see a change and
    /// rebuild for the new filtered rows, unless all three configured columns are themselves -1.
    /// </summary>
    private void StartDeltaThreadFilter()
    {
      if (_threadDeltaFilter != null)
      {
        _threadDeltaFilter.RequestStop();
        _threadDeltaFilter = null;
      }
      _dateColumnDeltaFiltered = -1;
      _threadColumnDeltaFiltered = -1;
      _processColumnDeltaFiltered = -1;
      _threadDeltaFilter = new ThreadDelta(this, true);
      _threadDeltaFilter.OnDoNotify += new ThreadWorker.DoNotify(DeltaFilterNotify);
      _threadDeltaFilter.Start();
    }


    /// <summary>
    /// Builds the key from the process and thread columns, leaving an unconfigured side empty, so
    /// "12/7" and "/7" are both possible keys. The stored date for the key is replaced by this
    /// line's date. A delta is produced only when the previous date exists, differs and both parse
    /// with DateFormat. Exactly one entry is added per line, keeping the list aligned with line
    /// positions.
    /// </summary>
    private void CalculateTimeDelta(LogLine line, ref Dictionary<string, string> processThreadMap, ref List<string> rowDeltasList)
    {
      // new process/thread combination so default to no value
      if (LogConfig.DateColumn != -1)
      {
        string processThread = (LogConfig.ProcessIdColumn != -1 ? line.ColumnValue(LogConfig.ProcessIdColumn) : "")
                             + "/" + (LogConfig.ThreadIdColumn != -1 ? line.ColumnValue(LogConfig.ThreadIdColumn) : "");
        string oldDate = "";
        string newDate = line.ColumnValue(LogConfig.DateColumn);
        if (processThreadMap.ContainsKey(processThread))
        {
          oldDate = processThreadMap[processThread];
          processThreadMap[processThread] = newDate;
        }
        else
        {
          processThreadMap.Add(processThread, newDate);
        }
        string delta = "";
        if (!String.IsNullOrEmpty(oldDate) && !String.IsNullOrEmpty(newDate) && oldDate != newDate)
        {
          DateTime dateOld = new DateTime();
          DateTime dateNew = new DateTime();
          if (DateTime.TryParseExact(oldDate, LogConfig.DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dateOld)
           && DateTime.TryParseExact(newDate, LogConfig.DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dateNew)
           && dateNew != dateOld)
          {
            TimeSpan timeMod = new TimeSpan(0);
            timeMod = dateNew.Subtract(dateOld);
            // Fields are joined with ":" and not padded. 1h 2m 3.004s gives "1:2:3:4", 2.5s gives
            // "2:500" and 0.25s gives "250". Days are folded into the hour count, so 1 day 2 hours
            // gives "26:0:0:0". A later line with an earlier date gives a negative span that fails
            // every test and leaves "".
            if (timeMod.TotalHours >= 1)
            {
              delta = (int)timeMod.TotalHours + ":" + timeMod.Minutes + ":" + timeMod.Seconds + ":" + timeMod.Milliseconds;
            }
            else if (timeMod.Minutes > 0)
            {
              delta = timeMod.Minutes + ":" + timeMod.Seconds + ":" + timeMod.Milliseconds;
            }
            else if (timeMod.Seconds > 0)
            {
              delta = timeMod.Seconds + ":" + timeMod.Milliseconds;
            }
            else if (timeMod.Milliseconds > 0)
            {
              delta = timeMod.Milliseconds.ToString();
            }
          }
        }
        rowDeltasList.Add(delta);
      }
    }
    
    /// <summary>
    /// Reads every line appended since the last read, numbering them on from the current count, and
    /// tests each against the active filter so _rowsFiltered grows in ascending order. Deltas are
    /// not touched here; the incremental branch of CalculateTimeDeltas picks up rows beyond
    /// _rowDeltas.Count. Returns false when no line was added or the file is not open.
    /// </summary>
    public bool Refresh()
    {
      _logger.Trace("Refreshing log file");
      bool refreshed = false;
      if (_reader != null)
      {
        string resultLine = _reader.ReadLine();
        List<ConfigColumn> displayLineList = new List<ConfigColumn>();
        LogConfig.LogConfigLine.GetDisplayColumns(ref displayLineList);
        lock (_lockObject)
        {
          int iLine = _logLines.Count;
          while (resultLine != null)
          {
            LogLine logLine = new LogLine(resultLine, iLine++, this, displayLineList);
            _logLines.Add(logLine);
            refreshed = true;
            if (_logFilters.FilterApplied && _logFilters.IsLogLineIncluded(_logConfig, logLine, _logConfig.DateFormat))
            {
              _rowsFiltered.Add(logLine.LineNumber);
            }
            resultLine = _reader.ReadLine();
          }
        }
      }
      return refreshed;
    }
    #endregion

    #region Properties
    /// <summary>
    /// With 500 lines and an applied filter matching 20 of them this gives 20, with no filter 500,
    /// and while a new filter is still being computed it gives 500.
    /// </summary>
    public int RowCountFiltered
    {
      get
      {
        int count = 0;
        if (_applyingFilter)
        {
          count = _logLines.Count;
        }
        else
        {
          count = _logFilters.FilterApplied ? _rowsFiltered.Count : _logLines.Count;
        }
        return count;
      }
    }

    public int RowCountUnfiltered
    {
      get
      {
        return _logLines.Count;
      }
    }

    public string FileName
    {
      get
      {
        return _fileName;
      }
    }

    public Config LogConfig
    {
      get
      {
        return _logConfig;
      }
    }

    public List<ConfigColumn> DisplayLineList
    {
      get
      {
        return _displayLineList;
      }
    }
    #endregion

    #region Access
    /// <summary>
    /// Date and Time columns are reparsed with DateFormat and shown in the current culture, and an
    /// unparseable value becomes empty. Delta columns are looked up by row index: in the filtered
    /// list when a filter is applied, otherwise in the full list, where row and line index are the
    /// same. Only non-empty raw values within the display column list are reinterpreted.
    /// </summary>
    public string RowColumnValue(int rowIndexFiltered, int columnIndex)
    {
      string value = "";
      if (rowIndexFiltered < RowCountFiltered)
      {
        LogLine line = LogLine(rowIndexFiltered);
        value = line.ColumnValue(columnIndex);
        // do a bit of interpretation of the value if possible
        if (value.Length > 0 && DisplayLineList.Count > columnIndex)
        {
          if (DisplayLineList[columnIndex].ColumnType == ConfigColumn.ColumnTypes.Date)
          {
            DateTime date = new DateTime();
            if (DateTime.TryParseExact(value, LogConfig.DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
              value = date.ToShortDateString();
            }
            else
            {
              value = "";
            }
          }
          else if (DisplayLineList[columnIndex].ColumnType == ConfigColumn.ColumnTypes.Time)
          {
            DateTime date = new DateTime();
            if (DateTime.TryParseExact(value, LogConfig.DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
              value = date.ToLongTimeString() + " " + date.Millisecond;
            }
            else
            {
              value = "";
            }
          }
          else if (DisplayLineList[columnIndex].ColumnType == ConfigColumn.ColumnTypes.Delta)
          {
            if (_logFilters.FilterApplied)
            {
              if (rowIndexFiltered < _rowDeltasFiltered.Count)
              {
                value = _rowDeltasFiltered[rowIndexFiltered];
              }
              else
              {
                value = "";
              }
            }
            else
            {
              if (rowIndexFiltered < _rowDeltas.Count)
              {
                value = _rowDeltas[rowIndexFiltered];
              }
              else
              {
                value = "";
              }
            }
          }
        }
      }
      return value;
    }

    public string RowColumnValueRaw(int rowIndexFiltered, int columnIndex)
    {
      string value = "";
      if (rowIndexFiltered < RowCountFiltered)
      {
        LogLine line = LogLine(rowIndexFiltered);
        value = line.ColumnValue(columnIndex);
      }
      return value;
    }

    /// <summary>
    /// Takes the raw date text of the first and the last loaded line rather than searching for the
    /// earliest and latest, and leaves both empty with no date column or no lines.
    /// </summary>
    public void DateRange(ref string startDate, ref string endDate)
    {
      startDate = "";
      endDate = "";
      lock (_lockObject)
      {
        if (LogConfig.DateColumn != -1 && _logLines.Count > 0)
        {
          startDate = _logLines[0].ColumnValues[LogConfig.DateColumn];
          endDate = _logLines[_logLines.Count - 1].ColumnValues[LogConfig.DateColumn];
        }
      }
      _logger.Debug("Date range: " + startDate + " - " + endDate);
    }


    /// <summary>
    /// With a filter applied, an in-range index is first mapped to its line number; an index past
    /// the end of the filtered list is used unchanged. The result is null when the final index is
    /// outside the loaded lines.
    /// </summary>
    public LogLine LogLine(int lineIndexFiltered)
    {
      if (_logFilters.FilterApplied && lineIndexFiltered < _rowsFiltered.Count)
      {
        lineIndexFiltered = _rowsFiltered[lineIndexFiltered];
      }
      LogLine log = null;
      lock (_lockObject)
      {
        if (lineIndexFiltered < _logLines.Count)
        {
          log = _logLines[lineIndexFiltered];
        }
      }
      return log;    
    }

    /// <summary>
    /// Same mapping as LogLine, but without checking the result against the loaded lines.
    /// </summary>
    public int LineNumber(int lineIndexFiltered)
    {
      if (_logFilters.FilterApplied && lineIndexFiltered < _rowsFiltered.Count)
      {
        lineIndexFiltered = _rowsFiltered[lineIndexFiltered];
      }
      return lineIndexFiltered;
    }
    #endregion

    #region Filters
    /// <summary>
    /// A filter equal to the current one changes nothing. Otherwise the current filter goes onto
    /// the undo stack, redo history is dropped and the new filter is computed in the background.
    /// </summary>
    public void ApplyFilter(Filters filters)
    {
      _logger.Debug("Apply filters: " + filters.ToString());
      if (!filters.Equals(_logFilters))
      {
        _undoFilters.Add(_logFilters);
        _redoFilters.Clear();
        StartFilterThread(filters);
      }
    }

    /// <summary>
    /// The argument is only logged; the list swapped in is whatever CalculateFilteredLines last
    /// built, and the filtered deltas are restarted for it while the lock is held.
    /// </summary>
    private void SetFilter(Filters filters)
    {
      _logger.Debug("Set filter: " + filters.ToString());
      lock (_lockObject)
      {
        // swap filters over
        _rowsFiltered.Clear();
        _rowsFiltered = _rowsFilteredTemp;
        _rowsFilteredTemp = new List<int>();
        _applyingFilter = false;
        StartDeltaThreadFilter();
      }
    }

    /// <summary>
    /// Clears the history and installs a fresh Filters object without recomputing _rowsFiltered.
    /// </summary>
    public void ResetFilter()
    {
      _logger.Debug("Reset filter");
      lock (_lockObject)
      {
        _undoFilters.Clear();
        _redoFilters.Clear();
        _logFilters = new Filters();
      }
    }

    /// <summary>
    /// The lock is taken per line, so the loader and Refresh can append between iterations.
    /// logCount is refreshed each step, so lines added during the scan are included. If the list
    /// has shrunk, the scan stops. With no filter applied, the pending list is left empty.
    /// </summary>
    public void CalculateFilteredLines(ref bool shouldStop, Filters filters)
    {
      _rowsFilteredTemp.Clear();
      if (filters.FilterApplied)
      {
        int logCount = _logLines.Count;
        for (int i = 0; i < logCount; i++)
        {
          lock (_lockObject)
          {
            // if the log file has changed restart
            if (logCount > _logLines.Count)
            {
              break;
            }
            // get current size
            logCount = _logLines.Count;

            LogLine logLine = _logLines[i];
            if (filters.IsLogLineIncluded(_logConfig, logLine, _logConfig.DateFormat))
            {
              _rowsFilteredTemp.Add(logLine.LineNumber);
            }
            if (shouldStop) break;
          }
        }
      }
    }
    #endregion

    #region Search
    /// <summary>
    /// rowIndex is a filtered row index, and the search stops at the first column that matches; an
    /// empty or null value, or a row with no line, gives false.
    /// </summary>
    public bool FindString(int rowIndex, string value)
    {
      bool found = false;
      if (!String.IsNullOrEmpty(value))
      {
        LogLine line = LogLine(rowIndex);
        if (line != null)
        {
          // find in any column
          foreach (string column in line.ColumnValues)
          {
            found = StringHelper.Find(column, value, true, false);
            if (found)
            {
              break;
            }
          }
        }
      }
      return found;
    }
    #endregion

    #region Deltas
    /// <summary>
    /// A change in the date, thread or process column, including the first call, rebuilds every
    /// delta and returns true. Otherwise only rows past _rowDeltas.Count are processed and false is
    /// returned. Each line is fetched under the lock but parsed and measured outside it, so loading
    /// is not held up during the calculation.
    /// </summary>
    public bool CalculateTimeDeltas(ref bool shouldStop)
    {
      bool changed = false;
      if (LogConfig.DateColumn != _dateColumnDelta ||
          LogConfig.ThreadIdColumn != _threadColumnDelta ||
          LogConfig.ProcessIdColumn != _processColumnDelta)
      {
        // calculate deltas for all
        _deltaSet.Clear();
        _rowDeltas.Clear();
        int logCount = _logLines.Count;
        LogLine log = null;
        for (int i = 0; i < logCount; i++)
        {
          lock (_lockObject)
          {
            // if the log file has changed restart
            if (logCount > _logLines.Count)
            {
              break;
            }
            // get current size
            logCount = _logLines.Count;

            log = _logLines[i];
          }
          CalculateTimeDelta(log, ref _deltaSet, ref _rowDeltas);

          if (shouldStop)
          {
            break;
          }
        }
        // set current column delta's
        _dateColumnDelta = LogConfig.DateColumn;
        _threadColumnDelta = LogConfig.ThreadIdColumn;
        _processColumnDelta = LogConfig.ProcessIdColumn;
        changed = true;
      }
      else
      {
        // calculate deltas for new rows only
        int logCount = _logLines.Count;
        LogLine log = null;
        for (int i = _rowDeltas.Count; i < logCount; i++)
        {
          lock (_lockObject)
          {
            // if the log file has changed restart
            if (logCount > _logLines.Count)
            {
              break;
            }
            // get current size
            logCount = _logLines.Count;

            log = _logLines[i];
          }
          // this will calculate the log line on any new row added
          log.ProcessLine();
          CalculateTimeDelta(log, ref _deltaSet, ref _rowDeltas);

          if (shouldStop)
          {
            break;
          }
        }
      }
      return changed;
    }

    /// <summary>
    /// Scans filtered rows in order and returns the first whose date is at or after the search
    /// date. With rows at 10:00, 10:05 and 10:10, searching 10:03 gives row 1. Rows whose date does
    /// not parse are skipped, and -1 means no match or an unparseable search value.
    /// </summary>
    public int FindClosestDateRow(string dateValue)
    {
      _logger.Debug("Find closest date row: " + dateValue.ToString());
      int row = -1;
      DateTime searchDate = new DateTime();
      if (DateTime.TryParseExact(dateValue, LogConfig.DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out searchDate))
      {
        for (int i = 0; i < RowCountFiltered; i++)
        {
          LogLine line = LogLine(i);
          List<string> columns = line.ColumnValues;
          string columnValue = columns[LogConfig.DateColumn];
          DateTime logDate = new DateTime();
          if (DateTime.TryParseExact(columnValue, LogConfig.DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out logDate))
          {
            if (logDate >= searchDate)
            {
              row = i;
              break;
            }
          }
        }
      }
      return row;
    }

    public bool CalculateTimeDeltasFiltered(ref bool shouldStop)
    {
      bool changed = false;
      if (LogConfig.DateColumn != _dateColumnDeltaFiltered ||
          LogConfig.ThreadIdColumn != _threadColumnDeltaFiltered ||
          LogConfig.ProcessIdColumn != _processColumnDeltaFiltered)
      {
        _deltaSetFiltered.Clear();
        _rowDeltasFiltered.Clear();
        if (_logFilters.FilterApplied)
        {
          lock (_lockObject)
          {
            foreach (int lineIndex in _rowsFiltered)
            {
              LogLine log = _logLines[lineIndex];
              CalculateTimeDelta(log, ref _deltaSetFiltered, ref _rowDeltasFiltered);

              if (shouldStop)
              {
                break;
              }
            }
          }
        }
        _dateColumnDeltaFiltered = LogConfig.DateColumn;
        _threadColumnDeltaFiltered = LogConfig.ThreadIdColumn;
        _processColumnDeltaFiltered = LogConfig.ProcessIdColumn;
        changed = true;
      }
      return changed;
    }
    #endregion

    #region Undo/Redo
    /// <summary>
    /// Returns a separate Filters built from the active one, so a caller can edit it and hand it to
    /// ApplyFilter, where Equals decides whether anything changed.
    /// </summary>
    public Filters CopyFilters()
    {
      return new Filters(_logFilters);
    }

    public bool FiltersApplied()
    {
      return _logFilters.FilterApplied;
    }

    public int UndoFilterCount
    {
      get
      {
        return _undoFilters.Count;
      }
    }

    public int RedoFilterCount
    {
      get
      {
        return _redoFilters.Count;
      }
    }

    /// <summary>
    /// After applying A then B from the start, the undo stack holds the initial filter and A. Undo
    /// pops A, pushes B onto redo and recomputes with A.
    /// </summary>
    public void UndoFilter()
    {
      _logger.Debug("Undo filter");
      if (_undoFilters.Count > 0)
      {
        Filters filters = _undoFilters[_undoFilters.Count - 1];
        _undoFilters.RemoveAt(_undoFilters.Count - 1);

        _redoFilters.Add(_logFilters);
        StartFilterThread(filters);
      }
    }

    /// <summary>
    /// Mirror of UndoFilter: the popped filter becomes current and the current one returns to the
    /// undo stack.
    /// </summary>
    public void RedoFilter()
    {
      _logger.Debug("Redo filter");
      if (_redoFilters.Count > 0)
      {
        Filters filters = _redoFilters[_redoFilters.Count - 1];
        _redoFilters.RemoveAt(_redoFilters.Count - 1);

        _undoFilters.Add(_logFilters);
        StartFilterThread(filters);
      }
    }
    #endregion

    #region Find
    /// <summary>
    /// The search starts one row past or before row, so the current row is never matched. Both the
    /// argument and the result are filtered row indices, and -1 means nothing was found in that
    /// direction.
    /// </summary>
    public int Find(int row, string value, bool ignoreCase, bool wholeWord, bool forward)
    {
      int line = -1;
      // find forward
      if (forward)
      {
        for (int i = row + 1; i < RowCountFiltered; i++)
        {
          LogLine logLine = this.LogLine(i);
          if (logLine.Find(this, value, wholeWord, ignoreCase))
          {
            line = i;
            break;
          }
        }
      }
      // find backwards
      else
      {
        for (int i = row - 1; i >= 0; i--)
        {
          LogLine logLine = this.LogLine(i);
          if (logLine.Find(this, value, wholeWord, ignoreCase))
          {
            line = i;
            break;
          }
        }
      }
      _logger.Debug("Found: " + line.ToString() + ", " + row.ToString() + ", " + value + ", " + ignoreCase.ToString() + ", " + wholeWord.ToString() + ", " + forward.ToString());
      return line;
    }
    #endregion

    #region Bookmarks
    public int GetRowIndexOfLine(int lineNumber)
    {
      int row = -1;
      if (!_logFilters.FilterApplied)
      {
        row = lineNumber;
      }
      else
      {
        for (int i = 0; i < _rowsFiltered.Count; i++)
        {
          if (lineNumber == _rowsFiltered[i])
          {
            row = i;
            break;
          }
          else if (_rowsFiltered[i] > lineNumber)
          {
            break;
          }
        }
      }
      return row;
    }

    public void BookmarksClear()
    {
      _bookmarks.Clear();
    }

    /// <summary>
    /// Bookmarks are keyed by line number, not row index, so they survive filter changes; row must
    /// refer to a loaded line.
    /// </summary>
    public bool BookmarkToggle(int row)
    {
      return _bookmarks.Toggle(LogLine(row).LineNumber);
    }

    public bool Bookmarked(int row)
    {
      return _bookmarks.Bookmarked(LogLine(row).LineNumber);
    }

    /// <summary>
    /// Unlike LineNumber, an out-of-range row under a filter gives -1 instead of being used
    /// unchanged.
    /// </summary>
    private int GetLineNumberOfRow(int row)
    {
      int lineNumber = -1;
      if (FiltersApplied())
      {
        if (row < _rowsFiltered.Count)
        {
          lineNumber = _rowsFiltered[row];
        }
      }
      else
      {
        lineNumber = row;
      }
      return lineNumber;
    }

    public int BookmarkPrevious(int row)
    {
      _logger.Trace("Bookmark previous: " + row.ToString());
      int bookmark = -1;
      int newRow = -1;
      int lineNumber = GetLineNumberOfRow(row);
      while ((bookmark = _bookmarks.Previous(lineNumber)) != -1)
      {
        if (FiltersApplied())
        {
          lock (_lockObject)
          {
            if (_logFilters.IsLogLineIncluded(_logConfig, _logLines[bookmark], _logConfig.DateFormat))
            {
              newRow = GetRowIndexOfLine(bookmark);
              break;
            }
            lineNumber = bookmark;
          }
        }
        else
        {
          newRow = bookmark;
          break;
        }
      }
      return newRow;
    }

    /// <summary>
    /// Forward counterpart of BookmarkPrevious, skipping bookmarked lines the active filter
    /// excludes and returning -1 when none remains.
    /// </summary>
    public int BookmarkNext(int row)
    {
      _logger.Trace("Bookmark next: " + row.ToString());
      int bookmark = -1;
      int newRow = -1;
      int lineNumber = GetLineNumberOfRow(row);
      while ((bookmark = _bookmarks.Next(lineNumber)) != -1)
			{
        if (FiltersApplied())
        {
          lock (_lockObject)
          {
            if (_logFilters.IsLogLineIncluded(_logConfig, _logLines[bookmark], _logConfig.DateFormat))
            {
              newRow = GetRowIndexOfLine(bookmark);
              break;
            }
            lineNumber = bookmark;
          }
        }
        else
        {
          newRow = bookmark;
          break;
        }
      }
      return newRow;
    }

    public int BookmarkCount
    {
      get
      {
        return _bookmarks.Count;
      }
    }
    #endregion

  }
}
