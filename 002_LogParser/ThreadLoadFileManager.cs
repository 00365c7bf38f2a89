using System.Collections.Generic;
using System.IO;
using System.Threading;
using NLog;

namespace Bellavex.LogParser
{
  /// <summary>
  /// Owns one file-loading thread at a time and reports its lines, and whether loading ended,
  /// through LoadFileCompleteEvent.
  /// </summary>
  public class ThreadLoadFileManager
  {
    private static Logger _logger = LogManager.GetCurrentClassLogger();
    public delegate void LoadFileCompleteEventHandler(List<Line> lines, bool finishedLoading);
    private ThreadLoadFile _threadLoadFile;

    #region Events
    public event LoadFileCompleteEventHandler LoadFileCompleteEvent;
    private void OnLoadFileCompleteEvent(List<Line> lines, bool finishedLoading)
    {
      if (LoadFileCompleteEvent != null)
        LoadFileCompleteEvent(lines, finishedLoading);
    }
    #endregion

    /// <summary>
    /// Aborts the loading thread if it's currently executing.
    /// </summary>
    public void Cleanup()
    {
      if (_threadLoadFile != null)
      {
        _logger.Trace("Closing load file tread");
        _threadLoadFile.RequestStop();

        // After RequestStop's own wait, this polls IsAlive at most 12 times at 10 ms each. count++
        // <= 10 holds for count 0 to 10, after the first pass. The reference is dropped whether or
        // not the thread has ended.
        var count = 0;
        do
        {
          Thread.Sleep(10);
        } while (count++ <= 10 && _threadLoadFile.IsAlive);
        _threadLoadFile = null;
      }
    }

    /// <summary>
    /// Starts the thread to load the log file. 
    /// </summary>
    /// <param name="reader">TextReader that points to the log file to load.</param>
    public void StartLoadFileThread(TextReader reader)
    {
      _logger.Trace("StartProcessLinesThread");
      // Unlike Cleanup, a restart waits no longer than RequestStop itself.
      if (_threadLoadFile != null)
      {
        _threadLoadFile.RequestStop();
        _threadLoadFile = null;
      }
      var threadLoadFile = _threadLoadFile = new ThreadLoadFile(reader);
      // The local pins this instance, so notifications from a replaced thread extract that
      // thread's lines.
      _threadLoadFile.OnNotifyAction += action => ThreadLoadFile_OnNotifyAction(threadLoadFile, action);
      _threadLoadFile.Start();
    }

    /// <summary>
    /// Callback that is fired when the loading thread does something.
    /// </summary>
    /// <param name="threadLoadFile">The loading thread that notifies.</param>
    /// <param name="action"></param>
    private void ThreadLoadFile_OnNotifyAction(ThreadLoadFile threadLoadFile, ThreadWorker.NotifyType action)
    {
      var finishedLoading = false;
      // Aborted and Finished both report finishedLoading as true. RowsAdded reports false, so
      // listeners know more lines may follow.
      if (action == ThreadWorker.NotifyType.Aborted)
      {
        // The load was cancelled, so report the loading as finished.
        finishedLoading = true;
      }
      else 
      {
        _logger.Trace($"Load file notify: {action}");
        if (action == ThreadWorker.NotifyType.Finished)
        {
          finishedLoading = true;
        }
      }
      // Lines are extracted on every notification, including an abort.
      OnLoadFileCompleteEvent(threadLoadFile.ExtractLogLines(), finishedLoading);
    }    
  }
}
