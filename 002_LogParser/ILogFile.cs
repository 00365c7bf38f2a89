/*
 * A loaded log file, known by name, with its parsed line collection.
 */
namespace Bellavex.LogParser
{
    public interface ILogFile
    {
        ILines LogLines { get; }
        bool FileLoaded { get; } 
        string FileName { get; }        
    }
}
