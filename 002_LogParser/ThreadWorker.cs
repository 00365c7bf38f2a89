/*
 * Base for background jobs that run DoWork on a named dedicated thread and report progress through
 * the OnNotifyAction event. Stopping is cooperative: RequestStop sets a flag that DoWork
 * implementations poll, waits, and aborts the thread only if it is still running. Start must run
 * before RequestStop, which uses the thread Start creates.
 */
using NLog;
using System.Threading;

namespace Bellavex.LogParser
{
    public abstract class ThreadWorker
    {
        public delegate void NotifyAction(NotifyType action);
        public event NotifyAction OnNotifyAction;

        private string _threadName = "";
        protected bool _shouldStop = false;
        private int SLEEP_TIME = 100;
        private int ABORT_RETRY_COUNT = 20;
        private Thread _threadWorker;

        protected virtual int AbortRetryCount { get { return ABORT_RETRY_COUNT; } }        

        public ThreadWorker(string threadName)
        {
            _threadName = threadName;
        }
        
        // Called from the UI Thread to cause the Worker Thread to gracefully exit
        public void RequestStop()
        {
            _shouldStop = true;

            // With the defaults the loop sleeps up to 20 times for 100 ms, so a worker has about
            // two seconds to notice _shouldStop before Abort.
            for (int i = 0; _threadWorker.IsAlive && (i < AbortRetryCount); ++i)
            {
                // Using sleep allows the worker thread to exit gracefully.
                Thread.Sleep(SLEEP_TIME);
            }

            if (_threadWorker.IsAlive)
            {
                _threadWorker.Abort();

                Thread.Sleep(SLEEP_TIME);
            }
        }

        /// <summary>
        /// Handlers run on whichever thread calls OnNotify, which for DoWork is the worker thread,
        /// not the caller of Start.
        /// </summary>
        protected void OnNotify(NotifyType action)
        {
            if (this.OnNotifyAction != null)
            {
                this.OnNotifyAction(action);
            }
        }

        public enum NotifyType
        {
            RowsAdded,
            Finished,
            Aborted
        }
                
        public bool ShouldStop
        {
            get { return _shouldStop; }
        }

        protected virtual void DoWork()
        {
        }

        private void DoWorkCallback()
        {
            DoWork();
        }

        public void Start()
        {
            _threadWorker = new Thread(DoWorkCallback);

            _threadWorker.Name = _threadName;

            _threadWorker.Start();
        }

        public bool IsAlive
        {
            get
            {
                // Copying the field first makes the null check and IsAlive read the same thread
                // object even if Start replaces it meanwhile.
                Thread threadWorkerReference = _threadWorker;

                if (threadWorkerReference == null)
                {
                    return false;
                }

                return threadWorkerReference.IsAlive;
            }
        }        
    }
}
