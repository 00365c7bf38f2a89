/*
 * Holds one raw log line and splits it into column values only when they are first needed, using
 * the root column of the log file's config. Every accessor calls ProcessLine first, which parses
 * once under a per-line lock and then drops the raw text.
 */
using System;
using System.Collections.Generic;

namespace TelsaRio.LogViewer
{
    public class LogLine
    {
        public LogLine(string line, int lineNumber, LogFile logFile, List<ConfigColumn> listDisplay)
        {
            m_logFile = logFile;
            this.m_line = line;
            m_lineNumber = lineNumber;
        }

        public void ProcessLine()
        {
            lock (m_lockObject)
            {
                if (m_line != null)
                {
                    m_list.Clear();
                    m_listSeparators.Clear();
                    this.m_logFile.LogConfig.LogConfigLine.LineColumnValues(m_line, ref m_list, ref m_listSeparators);
                    // Setting m_line to null marks the line as parsed, so later calls skip the
                    // split.
                    m_line = null;
                }
            }
        }

        public int LineNumber
        {
            get { return m_lineNumber; }
        }

        /// <summary>
        /// Rebuilds the line text from its values, skipping Time and Delta leaves. A DateTime
        /// column gives Date, Time and Delta the same text, so keeping only Date writes it once. A
        /// separator follows each kept value while any remain, and values are paired with display
        /// columns by index.
        /// </summary>
        public string FullLine(Config lfc)
        {
            ProcessLine();
            string line = "";
            List<ConfigColumn> listDisplay = new List<ConfigColumn>();
            lfc.LogConfigLine.GetDisplayColumns(ref listDisplay);
            int ixSep = 0;
            for (int ixCol=0;ixCol<m_list.Count;ixCol++)
            {
                if (listDisplay[ixCol].ColumnType != ConfigColumn.ColumnTypes.Time && listDisplay[ixCol].ColumnType != ConfigColumn.ColumnTypes.Delta)
                {
                    line += m_list[ixCol];
                    if (m_listSeparators.Count > ixSep)
                    {
                        line += m_listSeparators[ixSep];
                        ixSep++;
                    }
                }
            }
            return line;
        }

        public string ColumnValue(int column)
        {
            ProcessLine();
            if (column < m_list.Count)
            {
                return m_list[column];
            }
            return "";
        }

        /// <summary>
        /// Returns the line's own list rather than a copy.
        /// </summary>
        public List<string> ColumnValues
        {
            get 
            {
                ProcessLine();
                return m_list;
            }
        }

        /// <summary>
        /// True as soon as any single column value matches.
        /// </summary>
        public bool Find(LogFile logFile, string value, bool wholeWord, bool ignoreCase)
        {
            ProcessLine();
            bool bMatch = false;
            foreach (string val in m_list)
            {
                if (bMatch = StringHelper.Find(val, value, ignoreCase, wholeWord))
                {
                    break;
                }
            }
            return bMatch;
        }

        private LogFile m_logFile;
        private int m_lineNumber;
        private List<string> m_list = new List<string>();
        private List<string> m_listSeparators = new List<string>();
        private string m_line = "";
        private readonly object m_lockObject = new object();
    }
}
