/*
 * Background job that computes time deltas for the log file, over all lines or only the filtered
 * ones, and reports Finished when the calculation completes without a stop request.
 */
namespace TelsaRio.LogViewer
{
    public class ThreadDelta : ThreadWorker
    {
        private bool m_filtered;

        public ThreadDelta(LogFile logFile, bool filtered) : base(logFile, "ThreadDelta")
        {
            m_filtered = filtered;
        }

        protected override void DoWork()
        {
            bool bFinished = false;

            if (!m_filtered)
            {
                // _shouldStop is passed by reference so the calculation sees a RequestStop made
                // while it runs.
                bFinished = LogFile.CalculateTimeDeltas(ref _shouldStop);
            }
            else
            {
                bFinished = LogFile.CalculateTimeDeltasFiltered(ref _shouldStop);
            }

            if (!ShouldStop)
            {
                if (bFinished)
                {
                    OnNotify(NotifyType.Finished);
                }
            }

        }
    }
}
