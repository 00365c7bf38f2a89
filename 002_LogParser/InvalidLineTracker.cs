/*
 * Counts invalid lines in a way that several threads can update and read at once.
 */
using System.Threading;

namespace Bellavex.LogParser
{
    public class InvalidLineTracker : IInvalidLineTracker
    {
        private long _invalidLineCount;

        public long InvalidLineCount
        {
            // Interlocked.Read gives a whole 64-bit value even where a plain long read could be
            // torn.
            get { return Interlocked.Read(ref _invalidLineCount); }
        }

        /// <summary>
        /// Returns the count after this increment, so the first call returns 1.
        /// </summary>
        public long Increment()
        {
            return Interlocked.Increment(ref _invalidLineCount);
        }

        public void Clear()
        {
            Interlocked.Exchange(ref _invalidLineCount, 0);
        }
    }
}
