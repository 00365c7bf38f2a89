using System;
using System.IO;

namespace Bellavex.LogParser
{
    public class FileSettings
    {
        public void ClearLinesAndFilters()
        {

        }

        public static string GetSaveDirectoryRoot()
        {
            var dirRoot = String.Format("{0}\\Bellavex\\LogViewer", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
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
