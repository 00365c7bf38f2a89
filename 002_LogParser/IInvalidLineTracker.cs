/*
 * Counts invalid log lines through Increment, read back by InvalidLineCount and reset by Clear.
 */
namespace Bellavex.LogParser
{
    public interface IInvalidLineTracker
    {
        long InvalidLineCount { get; }

        long Increment();

        void Clear();
    }
}
