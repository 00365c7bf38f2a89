/*
 * Holds static text helpers for matching strings and for splitting a file pattern into folder,
 * name and extension. Each wildcard part of the pattern is cut at its first '*' and flagged.
 */
using System;

namespace TelsaRio.LogViewer 
{
    class StringHelper 
    {
        public static bool Find(string strA, string strB, bool ignoreCase, bool wholeWord)
        {
            bool ret = false;
            // In whole-word mode the two strings must be equal in full, compared with
            // String.Compare; otherwise strB need only occur inside strA, compared ordinally.
            if (wholeWord)
            {
                if (String.Compare(strA, strB, ignoreCase) == 0)
                    ret = true;
            }
            else
            {
                StringComparison comp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                if (strA.IndexOf(strB, comp) >= 0)
                    ret = true;
            }
            return ret;            
        }

        // Extract path, filename and extension from the inputfile. 
        // The wildcard (*) isnt supported and will have to be ignored...
        public static void FileComponents(   string inputFileName  
                                           , out string filePath
                                           , out string filename
                                           , out bool wildcardFilename
                                           , out string extension
                                           , out bool wildcardextension)
        {
            filePath = "";
            filename = "";
            extension = "";
            wildcardFilename = false;
            wildcardextension = false;

            int indexredir = -1;
            // Only a backslash counts as a separator; a path ending in one gives an empty
            // filename.
            indexredir = inputFileName.LastIndexOf('\\');
            if (indexredir != -1)
            {

                if (indexredir < inputFileName.Length)
                {
                    filename = inputFileName.Substring(indexredir + 1);
                }

                filePath = inputFileName.Substring(0, indexredir);
            }
            else
            {
                filePath = "";
                filename = inputFileName;
            }

            int indexdot = -1;
            // The last dot splits name from extension, so "a.b.log" gives name "a.b" and extension
            // "log".
            indexdot = filename.LastIndexOf('.');

            if (indexdot != -1)
            {
                if (indexdot < filename.Length)
                {
                    extension = filename.Substring(indexdot + 1);

                    int wildcardIndex = -1;
                    // Anything after the first '*' is discarded. For "C:\logs\app*.lo*": path
                    // "C:\logs", extension "lo*" becomes "lo" with wildcardextension true.
                    wildcardIndex = extension.IndexOf('*');
                    if (wildcardIndex != -1)
                    {
                        extension = extension.Substring(0, wildcardIndex);
                        wildcardextension = true;
                    }
                }
                filename = filename.Substring(0, indexdot);
            }
            else
            {
                extension = "";
            }

            int wildcardIndexFile = -1;
            // Continuing the example, name "app*" becomes "app" with wildcardFilename true.
            wildcardIndexFile = filename.IndexOf('*');
            if (wildcardIndexFile != -1)
            {
                filename = filename.Substring(0, wildcardIndexFile);
                wildcardFilename = true;
            }
        }
    }
}
