using System.Collections.Generic;
using System.Threading;

namespace Bellavex.LogParser
{
  /// <summary>
  /// Runs at most one filter thread over the log file's lines at a time and forwards each batch it
  /// produces through FilterAppliedEvent.
  /// </summary>
  public class ThreadFilterManager
  {
    #region Fields
    public delegate void FilterAppliedEventHandler(ThreadWorker.NotifyType action, List<Line> logLines);
    private ThreadFilter _threadFilter;
    private ILogFile _logFile;
    #endregion

    #region c'tor
    public ThreadFilterManager(ILogFile logFile)
    {
      _logFile = logFile;
    }
    #endregion

    #region Events
    public event FilterAppliedEventHandler FilterAppliedEvent;
    private void OnFilterAppliedEvent(ThreadWorker.NotifyType action, List<Line> logLines)
    {
      if (FilterAppliedEvent != null)
        FilterAppliedEvent(action, logLines);
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Closes the filter thread if it is executing.
    /// </summary>
    public void Cleanup()
    {
      if (_threadFilter != null)
      {
        _threadFilter.RequestStop();
        _threadFilter = null;
      }
    }

    /// <summary>
    /// Starts the thread that applies the filter to the log file. 
    /// </summary>
    /// <returns>True if the filter was started and false otherwise.</returns>
    public bool StartFilterThread(IFilterSet filterSet, List<Line> lines)
    {
      // Nothing starts until the log file reports FileLoaded; the caller then gets false.
      if (_logFile.FileLoaded)
      {
        // An older filter is stopped before it is replaced. RequestStop blocks for up to 20 x 100
        // ms and then aborts the thread.
        if (_threadFilter != null)
        {
          _threadFilter.RequestStop();
          _threadFilter = null;
        }
        // The thread gets what filterSet.Copy() returns, not the caller's instance.
        var threadFilter = _threadFilter = new ThreadFilter(_logFile.LogLines, lines, filterSet.Copy());
        // Captures this instance, so a late notification from a replaced thread still reads that
        // thread's own lines.
        _threadFilter.OnNotifyAction += action => FilterNotify(threadFilter, action);
        _threadFilter.Start();
        Thread.Sleep(10);   // give the filter thread a chance to startup. 
        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns a bool indicating whether the filter is currently applying.
    /// </summary>
    public bool ApplyingFilter
    {
      // False before the first start and after Cleanup, because _threadFilter is null then.
      get { return _threadFilter != null && _threadFilter.IsAlive; }
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Callback that is fired from the filter thread - the filtered
    /// lines of that thread are passed on to the event handlers here.
    /// </summary>
    private void FilterNotify(ThreadFilter threadFilter, ThreadWorker.NotifyType action)
    {
      // Handlers run synchronously on whichever thread raised the notification.
      OnFilterAppliedEvent(action, threadFilter.ExtractLogLines());
    }
    #endregion
  }
}
