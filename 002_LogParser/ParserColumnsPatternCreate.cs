/*
 * Builds the first column list of a parser definition from its pattern string alone.
 * CreateColumnList parses the pattern with the Log4J/Log4Net or NLog pattern parser chosen by
 * ParserType and starts each entry as a Text column. Each column then passes through classifiers
 * in a fixed order, and the first that matches claims it. Only the first date entry becomes the
 * DateTime column and writes its format into the definition; only the first level entry becomes
 * Severity. The found flags and the info list are instance fields reset on each call.
 */
using System;
using System.Collections.Generic;

namespace Bellavex.LogParser
{
    public class ParserColumnsPatternCreate
    {
        /// <summary>
        /// Replaced by a new list on each call; the list returned is this field itself.
        /// </summary>
        protected List<ParserColumn> _columns;

        // The converter tool does much of the work; The Create class relies only on the
        // pattern format string to build ParserColumn objects
        //
        // The converter tool may make assumptions based on data, but the create class
        // must rely on the pattern string. The create class builds the initial version
        // of the parser definition from the pattern string.
        private List<PatternStringColumnInfo> _colInfoList;
        private IParserDefinition _def;
        private bool _dateTimeFound;
        private bool _severityFound;

        public ParserColumnsPatternCreate(IParserDefinition def)
        {
            _def = def;
        }

        public List<ParserColumn> CreateColumnList()
        {
            _columns = new List<ParserColumn>();

            // An empty pattern gives an empty list before ParserType is checked.
            if (_def.PatternString.Length == 0)
            {
                return _columns;
            }

            _colInfoList = GetColumnInfoList();

            _dateTimeFound = false;
            _severityFound = false;

            for (int x = 0; x < _colInfoList.Count; ++x)
            {
                ParserColumn parserCol = CreateParserColumn(_colInfoList[x]);

                // The order matters because each classifier returns true once it has claimed a
                // column and the rest are skipped. A message column gets PatternColumnType Message
                // but keeps the Text column type set in CreateParserColumn.
                if (!ProcessDateColumn(parserCol, x) &&
                    !ProcessSeverityColumn(parserCol, x) &&
                    !ProcessStackTraceColumn(parserCol, x) &&
                    !ProcessMessageColumn(parserCol, x))
                {
                    ProcessTextColumn(parserCol, x);
                }

                _columns.Add(parserCol);
            }

            return _columns;
        }

        private List<PatternStringColumnInfo> GetColumnInfoList()
        {
            // pattern will be something like this: '$U|${longdate}|'
            if (_def.ParserType == ParserDefinition.ParserTypes.Log4JLog4Net)
            {
                var parserLog4 = new PatternStringParserLog4();
                return parserLog4.ParseFormatString(_def.PatternString);
            }
            else if (_def.ParserType == ParserDefinition.ParserTypes.NLog)
            {
                var parserNLog = new PatternStringParserNLog();
                return parserNLog.ParseFormatString(_def.PatternString);
            }
            else
            {
                // Any other parser type throws out of CreateColumnList.
                throw new Exception("Invalid Type");
            }
        }

        private ParserColumn CreateParserColumn(PatternStringColumnInfo colInfo)
        {
            var parserCol = new ParserColumn();
            parserCol.ColumnType = ParserColumn.ColumnTypes.Text; // default

            parserCol.DisplayName = colInfo.Header;
            parserCol.PatternSeparatorTrailing = colInfo.TrailingSeparator;
            parserCol.PatternSeparatorLeading = colInfo.LeadingSeparator;
            parserCol.PatternColumnMinLength = colInfo.MinLength;
            parserCol.PatternColumnMaxLength = colInfo.MaxLength;
            // Classifiers compare against the shortened name, so this must run before them.
            SetAbbreviatedDisplayName(parserCol);

            return parserCol;
        }

        // Don't want to display all of date{xxx} or date:format={xxx}
        private void SetAbbreviatedDisplayName(ParserColumn parserCol)
        {
            // Cuts at the first colon, so "date:format=HH:mm" becomes "date".
            int pos = parserCol.DisplayName.IndexOf(':');
            if (pos != -1)
            {
                parserCol.DisplayName = parserCol.DisplayName.Substring(0, pos); // remove ':' and the rest
            }
        }

        private bool ProcessDateColumn(ParserColumn parserCol, int colIndex)
        {
            // Exact, case-sensitive names; each match gets PatternColumnType DateTime, including
            // later ones.
            if (parserCol.DisplayName == "longdate" ||
                parserCol.DisplayName == "date" ||
                parserCol.DisplayName == "d" ||
                parserCol.DisplayName == "utcdate")
            {
                parserCol.PatternColumnType = ParserColumn.PatternColumnTypes.DateTime;

                if (!_dateTimeFound)
                {
                    parserCol.ColumnType = ParserColumn.ColumnTypes.DateTime;
                    parserCol.PatternColumnFormat = _colInfoList[colIndex].FormatString;
                    _def.DateTimeFormat = _colInfoList[colIndex].FormatString;
                    _dateTimeFound = true;
                }
                else
                {
                    // support multiple date fields in pattern string (just in case)
                    parserCol.ColumnType = ParserColumn.ColumnTypes.Text;
                    parserCol.PatternColumnFormat = _colInfoList[colIndex].FormatString;
                }

                return true;
            }

            return false;
        }

        private bool ProcessSeverityColumn(ParserColumn parserCol, int colIndex)
        {
            // PatternColumnType is left unset here. A duplicate level column still returns true,
            // so it stays Text rather than reaching the later classifiers.
            if (parserCol.DisplayName == "level" || parserCol.DisplayName == "p")
            {
                if (!_severityFound)
                {
                    _severityFound = true;
                    parserCol.ColumnType = ParserColumn.ColumnTypes.Severity;
                }
                else
                {
                    parserCol.ColumnType = ParserColumn.ColumnTypes.Text; // multiple severity columns not supported: just in case
                }

                return true;
            }

            return false;
        }

        private bool ProcessStackTraceColumn(ParserColumn parserCol, int colIndex)
        {
            if (parserCol.DisplayName == "stacktrace" || parserCol.DisplayName == "stacktracedetail")
            {
                parserCol.PatternColumnType = ParserColumn.PatternColumnTypes.Stacktrace;
                parserCol.ColumnType = ParserColumn.ColumnTypes.StackTrace;
                return true;
            }

            return false;
        }

        private bool ProcessMessageColumn(ParserColumn parserCol, int colIndex)
        {
            if (parserCol.DisplayName == "message" || parserCol.DisplayName == "m")
            {
                parserCol.PatternColumnType = ParserColumn.PatternColumnTypes.Message;
                return true;
            }

            return false;
        }

        private void ProcessTextColumn(ParserColumn parserCol, int colIndex)
        {
            parserCol.ColumnType = ParserColumn.ColumnTypes.Text;
        }

    } // end class
} // end namespace
