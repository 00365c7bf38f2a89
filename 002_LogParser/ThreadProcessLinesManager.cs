/*
 * Owns at most one ThreadProcessLines worker for a log file and passes its notifications on to
 * subscribers of ProcessLinesCompleteEvent. Starting a new run first stops and drops any worker
 * already held, and Cleanup does the same stop without starting another. The manager keeps no
 * result itself; listeners decide what to do on RowsAdded, Finished or Aborted.
 */
using NLog;
using Bellavex.LogParser;

namespace Bellavex.LogParser
{
    public class ThreadProcessLinesManager
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        private ThreadProcessLines _threadProcessLines;
        private ILogFile _logFile;

        public delegate void ProcessLinesCompleteEventHandler(ThreadWorker.NotifyType action);
        public event ProcessLinesCompleteEventHandler ProcessLinesCompleteEvent;

        private void OnProcessLinesCompleteEvent(ThreadWorker.NotifyType action)
        {
            // The null check keeps an event with no subscribers from throwing a
            // NullReferenceException.
            if (ProcessLinesCompleteEvent != null)
            {
                ProcessLinesCompleteEvent(action);
            }
        }

        public ThreadProcessLinesManager(ILogFile logFile)
        {
            _logFile = logFile;            
        }
        
        public void Cleanup()
        {
            if (_threadProcessLines != null)
            {
                _logger.Trace("Closing Process Lines");

                _threadProcessLines.RequestStop();
                _threadProcessLines = null;
            }
        }

        public void StartProcessLinesThread()
        {
            _logger.Trace("StartProcessLinesThread");

            // RequestStop waits for the running worker to exit, aborting it if it does not, so the
            // old worker has stopped before the new one is created.
            if (_threadProcessLines != null)
            {
                _threadProcessLines.RequestStop();
                _threadProcessLines = null;
            }

            _threadProcessLines = new ThreadProcessLines(_logFile);
            // The handler is attached before Start so that a notification raised early by the
            // worker is not missed.
            _threadProcessLines.OnNotifyAction += new ThreadWorker.NotifyAction(ThreadProcessLines_OnDoNotify);
            _threadProcessLines.Start();
        }

        private void ThreadProcessLines_OnDoNotify(ThreadWorker.NotifyType action)
        {
            OnProcessLinesCompleteEvent(action);
        }
    }
}
