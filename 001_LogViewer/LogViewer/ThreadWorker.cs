/*
 * Base for background jobs on a LogFile: Start runs the subclass's DoWork on a new named thread,
 * and RequestStop sets a flag for the work to poll before it ends the thread by force.
 */
using System.Threading;
namespace TelsaRio.LogViewer
{
    public abstract class ThreadWorker
    {
        public delegate void DoNotify(NotifyType action);

        /// <summary>
        /// Raised from inside DoWork, so handlers run on the worker thread.
        /// </summary>
        public event DoNotify OnDoNotify = null;

        public enum NotifyType
        {
            RowsAdded,
            Finished,
            Aborted
        };

        protected bool _shouldStop = false;
        Thread _threadWorker;
        LogFile _logFile;

        public ThreadWorker(LogFile logFile, string threadName)
        {
            _logFile = logFile;
            _threadName = threadName;
        }

        /// <summary>
        /// Needs Start to have been called first. Waits through up to 20 checks of 100 ms, about 2
        /// seconds, for the thread to finish, then aborts it.
        /// </summary>
        public void RequestStop()
        {
            _shouldStop = true;
            int iPauseCount = 0;
            while (_threadWorker.IsAlive && iPauseCount < 20)
            {
                Thread.Sleep(100);
                iPauseCount++;
            }
            if (_threadWorker.IsAlive)
            {
                _threadWorker.Abort();
                Thread.Sleep(100);
            }
        }

        protected void OnNotify(NotifyType action)
        {
            if (OnDoNotify != null)
            {
                OnDoNotify(action);
            }
        }

        public LogFile LogFile
        {
            get { return _logFile; }
        }

        public bool ShouldStop
        {
            get { return _shouldStop; }
        }

        protected virtual void DoWork()
        {
        }

        void DoWorkCallback()
        {
            this.DoWork();
        }

        public void Start()
        {
            _threadWorker = new Thread(this.DoWorkCallback);
            _threadWorker.Name = _threadName;
            _threadWorker.Start();
        }

        string _threadName = "";
    }
}
