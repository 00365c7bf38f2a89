/*
 * Provides the per-user folder where the viewer saves its settings, creating it on demand.
 */
using System;
using System.IO;

namespace Bellavex.LogParser
{
    public class FileSettings
    {
        public void ClearLinesAndFilters()
        {

        }

        /// <summary>
        /// Builds the folder path under the local application data folder and calls
        /// Directory.CreateDirectory, which does nothing when the folder already exists, so callers
        /// can write into the returned path at once.
        /// </summary>
        public static string GetSaveDirectoryRoot()
        {
            var dirRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Bellavex", "LogViewer");
            Directory.CreateDirectory(dirRoot);
            return dirRoot;
        }

        public void SaveForSpecificFile(string fileName)
        {

        }

        public void SaveForParserDefinition(string parserName)
        {

        }
    }
}
