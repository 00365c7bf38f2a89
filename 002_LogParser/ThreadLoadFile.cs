using System;
using System.Collections.Generic;
using System.IO;

namespace Bellavex.LogParser
{
    /// <summary>
    /// Reads every line from the reader into Line objects numbered from zero, and notifies
    /// RowsAdded in batches.
    /// </summary>
    public class ThreadLoadFile : ThreadWorker
    {
        private TextReader _reader;
        private List<Line> _logLines = new List<Line>();

        // The updates are primarily triggered based upon the EVERY N rows even if the read is in the BUFFERED
        // MODE ... but, if the rows in the log file is less that the NotifyAfterEveryNRows count, then NOTIFY
        // first N rows will get you notification in the list before the full log file is loaded.
        protected int NotifyAfterFirstNRows = 100;

        // IMPORTANT!
        //
        // Do NOT shrink this value too much because we only want to issue an update every once in a while ... if we shrink
        // this value then we will spend a lot of cpu time issuing events for updating the vistual list.
        protected int NotifyAfterEveryNRows = 25000;

        public ThreadLoadFile(TextReader reader) : base("LoadFile")
        {
            _reader = reader;
        }

        /// <summary>
        /// Hands over the loaded list and starts a fresh one, so the caller owns the returned list.
        /// </summary>
        public List<Line> ExtractLogLines()
        {
            List<Line> theLogLineList = _logLines;

            _logLines = new List<Line>();

            return theLogLineList;
        }

        protected override void DoWork()
        {
            string     lineString;
            NotifyType action = NotifyType.Finished;
            int        count  = 0;

            try
            {
                while ((lineString = _reader.ReadLine()) != null)
                {
                    // count++ gives zero-based line indexes; afterwards count holds the number of
                    // lines read so far.
                    Line line = new Line(lineString, count++);

                    _logLines.Add(line);

                    // Fires once at exactly 100 rows so the list shows early. With the defaults,
                    // later batches fire at 25000, 50000 and so on. Because of the else, a row
                    // matching both rules notifies only once.
                    if (count == NotifyAfterFirstNRows)
                    {
                        OnNotify(NotifyType.RowsAdded);
                    }
                    else
                    if ((count % NotifyAfterEveryNRows) == 0)
                    {
                        OnNotify(NotifyType.RowsAdded);
                    }

                    if (ShouldStop)
                    {
                        action = NotifyType.Aborted;
                        break;
                    }
                }
            }
            catch ( Exception )
            {
                // Don't log an error here...if the user switches screens while a file is loading, then 
                // we get an file handle has been closed exception logged.  We don't know about this file
                // being closed within the body of the loop.
            }

            // Files shorter than the first batch never reach the in-loop notify, so RowsAdded is
            // sent once here unless aborted. For example, a 40-line file gives one RowsAdded, then
            // Finished.
            if ((count < NotifyAfterFirstNRows) && (action != NotifyType.Aborted))
            {
                OnNotify(NotifyType.RowsAdded);
            }

            // Finished is still sent when reading threw, because the catch swallows the exception.
            OnNotify(action);
        }
    }
}
