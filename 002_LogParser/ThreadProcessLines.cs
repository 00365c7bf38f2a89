using System;

namespace Bellavex.LogParser
{
  public class ThreadProcessLines : ThreadWorker
  {
    private ILogFile _logFile;
    
    /// <summary>
    /// Initializes the thread that processes the lines of a log file.
    /// </summary>
    /// <param name="logFile">Log file whose lines are processed.</param>
    public ThreadProcessLines(ILogFile logFile) : base("ThreadProcessLines")
    {
      _logFile = logFile;
    }
    protected override void DoWork()
    {
      var maxLineCount = _logFile.LogLines.RowCount;
      var processedCount = 0;
      try
      {
        // Runs while the file is still loading, or until every row counted so far is processed.
        // RowCount is read again each pass so rows added during the load are picked up.
        while (!_logFile.FileLoaded || processedCount < maxLineCount)
        {
          if (processedCount == maxLineCount)
          {
            System.Threading.Thread.Sleep(100);
            maxLineCount = _logFile.LogLines.RowCount;
          }
          while (processedCount < maxLineCount)
          {
            var line = _logFile.LogLines.LogLine(processedCount, true);
            // A row not yet available ends this pass. processedCount is not advanced, so the same
            // index is tried again after the wait below.
            if (line == null)
              break;
            line.ProcessLine(_logFile.LogLines);
            processedCount++;
          }
          if (ShouldStop)
          {
            break;
          }
          if (processedCount < maxLineCount)
            System.Threading.Thread.Sleep(100);   // a line not there yet: wait for it, then go on from it
          maxLineCount = _logFile.LogLines.RowCount;
        }
      }
      catch (Exception)
      {
      }
      // A stop request ends the work without any notification. Only a natural end reports
      // Finished.
      if (!ShouldStop)
        OnNotify(NotifyType.Finished);
    }
  }
}
