/*
 * Holds the settings for one log parser: its name, file pattern, culture, parser kind, date and
 * time formats, and its columns. It also caches the indexes of the severity, date, time, date-time
 * and message columns. Setting ParserType always replaces Columns with a new empty collection of
 * the matching kind. Because of that, the copy constructor, SetParser and XmlRead all set the type
 * before they fill in columns, then call SetColumnInfo to refresh the cached indexes. Validate
 * collects ParserError entries from the columns and from duplicate-type checks. XmlRead and
 * XmlWrite store the settings as child elements and write column definitions only for separator
 * parsers.
 */
using System;
using System.Globalization;
using System.Xml;
using NLog;
using System.Collections.Generic;

// ReSharper disable ConvertPropertyToExpressionBody

namespace Bellavex.LogParser
{
    public class ParserDefinition : IParserDefinition
    {
        #region constructor

        /// <summary>
        /// Setting ParserType here also creates the initial empty separator column collection. A
        /// column index of -1 means no such column.
        /// </summary>
        public ParserDefinition()
        {
            ParserFiles = string.Empty;
            ParserName = string.Empty;
            ParserType = ParserTypes.Separator;
            CultureName = string.Empty;
            DateTimeColumnIndex = -1;
            DateColumnIndex = -1;
            DateFormat = "yyyy-MM-dd";
            DateTimeFormat = "yyyy-MM-dd HH:mm:ss.ffff";
            PatternString = string.Empty;
            SeverityColumn = -1;
            StepByStepWizard = false;
            TimeColumnIndex = -1;
            TimeFormat = "HH:mm:ss.ffff";
        }

        /// <summary>
        /// Only the names and the three formats are taken from the arguments; everything else keeps
        /// the defaults set by the parameterless constructor.
        /// </summary>
        public ParserDefinition(string parserName, string parserFiles, int parserId,
            string dateTimeFormat, string dateFormat, string timeFormat)
            : this()
        {
            ParserName = parserName;
            DateTimeFormat = dateTimeFormat;
            DateFormat = dateFormat;
            TimeFormat = timeFormat;
            ParserFiles = parserFiles;
        }

        public ParserDefinition(IParserDefinition from) : this()
        {
            ParserName = from.ParserName;
            DateTimeFormat = from.DateTimeFormat;
            TimeFormat = from.TimeFormat;
            DateFormat = from.DateFormat;
            SeverityColumn = from.SeverityColumn;
            DateTimeColumnIndex = from.DateTimeColumnIndex;
            DateColumnIndex = from.DateColumnIndex;
            TimeColumnIndex = from.TimeColumnIndex;
            PatternString = from.PatternString;
            // ParserType is assigned before Columns because its setter replaces Columns with an
            // empty collection. Reversing the order would lose the copied columns.
            ParserType = from.ParserType;
            CultureName = from.CultureName;
            ParserFiles = from.ParserFiles;
            StepByStepWizard = from.StepByStepWizard;
            Columns = from.Columns;

            // Recomputes the column indexes from the copied columns and clears the message-column
            // cache.
            SetColumnInfo();
        }

        #endregion constructor

        #region properties

        public ParserColumns Columns { get; protected set; }
        public int DateTimeColumnIndex { get; private set; }
        public int DateColumnIndex { get; private set; }
        public string DateFormat { get; set; }
        public string DateTimeFormat { get; set; }
        public string PatternString { get; set; }
        public string ParserFiles { get; set; }
        public string ParserName { get; set; }
        public int SeverityColumn { get; private set; }
        public bool StepByStepWizard { get; set; }

        public int TimeColumnIndex { get; private set; }
        public string TimeFormat { get; set; }
        private ParserTypes _parserType;

        public enum ParserTypes
        {
            Separator,
            Log4JLog4Net,
            NLog
        }

        // Type of parser to use, whether separator based or pattern based
        public ParserTypes ParserType
        {
            get { return _parserType; }
            // This runs on every assignment, even of the current value, so any columns already
            // configured are dropped.
            set
            {
                _parserType = value;
                switch (_parserType)
                {
                    case ParserTypes.Separator:
                        Columns = new ParserColumnsSeparator();
                        break;
                    case ParserTypes.Log4JLog4Net:
                    case ParserTypes.NLog:
                        Columns = new ParserColumnsPattern();
                        break;
                    default:
                        {
                            // Reached by casting an out-of-range integer, for example a stored
                            // ColumnConfigType of 5.
                            throw new Exception("Invalid value for ParserTypes");
                        }
                }
            }
        }

        /// <summary>
        /// Null when CultureName is empty or names an unknown culture. ParserColumn's date
        /// validation passes it to TryParseExact, which then uses the current culture.
        /// </summary>
        public CultureInfo ConfigCultureInfo { get; private set; }

        private string _cultureName = string.Empty;

        public string CultureName
        {
            get { return _cultureName; }
            set
            {
                // GetCultureInfo throws for an unknown name. The catch then clears both the name
                // and the culture, so an unknown name is never kept.
                _cultureName = value;

                try
                {
                    if (!string.IsNullOrEmpty(_cultureName))
                    {
                        // guard against problem with "fr" not being recognized
                        ConfigCultureInfo = CultureInfo.GetCultureInfo(_cultureName);
                    }
                    else
                    {
                        ConfigCultureInfo = null;
                    }

                    _cultureName = value;
                }
                catch
                {
                    _cultureName = string.Empty;
                    ConfigCultureInfo = null;
                }
            }
        }

        #endregion properties

        protected bool Equals(ParserDefinition other)
        {
            // Compares every stored setting, including the columns through Columns.Equals.
            // GetHashCode uses only ParserName and ParserType, which equal definitions always
            // share.
            return
                other.ConfigCultureInfo == ConfigCultureInfo &&
                other.ParserType == ParserType &&
                other.ParserFiles == ParserFiles &&
                other.ParserName == ParserName &&
                other.CultureName == CultureName &&
                other.DateColumnIndex == DateColumnIndex &&
                other.DateFormat == DateFormat &&
                other.DateTimeColumnIndex == DateTimeColumnIndex &&
                other.Columns.Equals(Columns) &&
                other.PatternString == PatternString &&
                other.SeverityColumn == SeverityColumn &&
                other.StepByStepWizard == StepByStepWizard &&
                other.TimeColumnIndex == TimeColumnIndex &&
                other.TimeFormat == TimeFormat;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ParserDefinition)obj);
        }

        public override int GetHashCode()
        {
            return String.Format("{0}-{1}", ParserName, ParserType).GetHashCode();
        }

        public static bool operator ==(ParserDefinition left, ParserDefinition right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ParserDefinition left, ParserDefinition right)
        {
            return !(left == right);
        }

        public void Validate(ref List<ParserError> list)
        {
            // Errors are only appended and never removed, so callers can pass in a list that
            // already has entries. An empty list afterwards means the definition passed.
            Columns.Validate(ref list, this);

            ValidateOnlyOneColumnOfThisType(ref list, ParserColumn.ColumnTypes.Severity,
                ParserError.ErrorTypes.DuplicateTypeSeverity);
            ValidateOnlyOneColumnOfThisType(ref list, ParserColumn.ColumnTypes.DateTime,
                ParserError.ErrorTypes.DuplicateTypeDateTime);
            ValidateOnlyOneColumnOfThisType(ref list, ParserColumn.ColumnTypes.Date,
                ParserError.ErrorTypes.DuplicateTypeDate);
            ValidateOnlyOneColumnOfThisType(ref list, ParserColumn.ColumnTypes.Time,
                ParserError.ErrorTypes.DuplicateTypeTime);

            // validate logger definition name as not empty
            if (string.IsNullOrEmpty(ParserName))
            {
                list.Add(new ParserError(ParserError.ErrorTypes.ParserDefinitionNameEmpty));
            }
        }

        private void ValidateOnlyOneColumnOfThisType(ref List<ParserError> list, ParserColumn.ColumnTypes colType,
            ParserError.ErrorTypes errorType)
        {
            // Reports one error per type no matter how many extra columns there are. Three
            // Severity columns still add a single DuplicateTypeSeverity.
            if (Columns.GetNumberOfColumnsWithThisType(colType) > 1)
            {
                list.Add(new ParserError(errorType));
            }
        }

        /// <summary>
        /// update the columns with indexes to the interesting columns
        /// update this anytime the column types are updated
        /// </summary>
        public void SetColumnInfo()
        {
            // Resets the indexes first so types that were removed go back to -1. In the loop, a
            // later column of the same type overwrites an earlier one, so the last index wins.
            TimeColumnIndex = DateColumnIndex = DateTimeColumnIndex = SeverityColumn = -1;
            // Clearing the cache makes MessageColumnIndex rescan the columns on its next read.
            _messageColumnComputed = false;
            _messageColumnIndex = -1;
            for (int i = 0; i < Columns.Columns.Count; i++)
            {
                switch (Columns.Columns[i].ColumnType)
                {
                    case ParserColumn.ColumnTypes.DateTime:
                    {
                        DateTimeColumnIndex = i;
                        break;
                    }
                    case ParserColumn.ColumnTypes.Severity:
                    {
                        SeverityColumn = i;
                        break;
                    }
                    case ParserColumn.ColumnTypes.Date:
                    {
                        DateColumnIndex = i;
                        break;
                    }
                    case ParserColumn.ColumnTypes.Time:
                    {
                        TimeColumnIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Set the file parser conifguration options, the parser type and the main pattern string
        /// </summary>
        /// <param name="parserType">separator or Log4J/Log4Net/NLog</param>
        /// <param name="patternString">the primary pattern string</param>
        /// <param name="stepByStepWizard">separator style parser using step by step interface</param>
        public void SetParser(ParserTypes parserType, string patternString, bool stepByStepWizard = false)
        {
            // set new parser type
            ParserType = parserType;

            // set configuration for logger config pattern string
            PatternString = patternString;
            // For pattern parsers the new empty columns are then rebuilt from this definition,
            // which is why PatternString is set first.
            StepByStepWizard = stepByStepWizard;

            // use new configuration pattern to create columns to match - erasing original column definition
            if (parserType == ParserTypes.Log4JLog4Net || parserType == ParserTypes.NLog)
            {
                ((ParserColumnsPattern)Columns).CreateColumnsFromPattern(this);
            }

            // Runs for separator parsers too, where ParserType has just left Columns empty, so
            // every index becomes -1.
            SetColumnInfo();
        }

        /// <summary>
        /// Example: the default DateTimeFormat "yyyy-MM-dd HH:mm:ss.ffff" gives 4. With no
        /// date-time or time column, or with no period in the format, the result is 3. A date-time
        /// column is preferred over a time column.
        /// </summary>
        public int MillisecondPrecision
        {
            get
            {
                // default precision
                int precision = HistoricalDefaultPrecision;

                // we use first datetime column found for precision -- look for number of characters after last '.' in format string
                if (DateTimeColumnIndex != -1)
                {
                    NumberOfCharactersFollowingPeriod(DateTimeFormat, ref precision);
                }
                else if (TimeColumnIndex != -1)
                {
                    NumberOfCharactersFollowingPeriod(TimeFormat, ref precision);
                }

                return precision;
            }
        }

        private void NumberOfCharactersFollowingPeriod(string formatString, ref int precision)
        {
            // Uses the last period, so only the text after it is counted: ".ffff" has length 5,
            // minus 1 for the period, gives 4.
            int indexOfPeriod = formatString.LastIndexOf(".");
            if (indexOfPeriod != -1)
            {
                // don't want to count the "." when determine number of digits following the "."
                precision = formatString.Substring(indexOfPeriod).Length - 1;
            }
        }

        #region configuration save/restore

        private static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Date-time formats are stored under the element name "DateFormat" and date-only formats
        /// under "DateOnlyFormat". Renaming these would stop existing config files from loading.
        /// </summary>
        private const string NodeDateTimeFormat = "DateFormat";
        private const string NodeDateFormat = "DateOnlyFormat";
        private const string NodeTimeFormat = "TimeOnlyFormat";
        private const string NodeConfigurationName = "ConfigurationName";
        private const string NodeConfigurationFiles = "ConfigurationFiles";
        private const string NodeConfigCol = "ConfigColumn";

        // pattern based columns for Log4J/Log4Net parsers - only used in pattern parsers
        private const string NodeColumnConfigType = "ColumnConfigType";
        private const string NodeColumnStepByStepWizard = "StepByStepWizard";
        private const string NodeColumnLoggerConfigString = "ColumnLoggerConfigString";
        private const string NodeCultureName = "CultureName";
        /// <summary>
        /// The millisecond precision used when no format gives one.
        /// </summary>
        private const int HistoricalDefaultPrecision = 3;

        /// <summary>
        /// Reads Xml from configuration file
        /// </summary>
        public void XmlRead(XmlNode parentNode)
        {
            // Any exception is logged and swallowed, leaving whatever was set before it, so a bad
            // file gives a partly loaded definition.
            try
            {
                ParserName = XmlHelper.FirstChildValue(parentNode, NodeConfigurationName, ParserName);
                ParserFiles = XmlHelper.FirstChildValue(parentNode, NodeConfigurationFiles, ParserFiles);
                // Goes through the CultureName setter, so a stored name that is unknown ends up
                // empty.
                CultureName = XmlHelper.FirstChildValue(parentNode, NodeCultureName, string.Empty);

                DateTimeFormat = XmlHelper.FirstChildValue(parentNode, NodeDateTimeFormat, DateTimeFormat);
                DateFormat = XmlHelper.FirstChildValue(parentNode, NodeDateFormat, DateFormat);
                TimeFormat = XmlHelper.FirstChildValue(parentNode, NodeTimeFormat, TimeFormat);
                PatternString = XmlHelper.FirstChildValue(parentNode, NodeColumnLoggerConfigString, PatternString);
                // A missing element reads as 0, which is Separator. This assignment also discards
                // any existing columns, so the columns are read after it.
                ParserType = (ParserTypes) XmlHelper.FirstChildValue(parentNode, NodeColumnConfigType, 0);
                StepByStepWizard = XmlHelper.FirstChildValue(parentNode, NodeColumnStepByStepWizard, StepByStepWizard);

                // get columns - only for separator parsers - appears after Columns node
                if (ParserType == ParserTypes.Separator)
                {
                    XmlNode columns;
                    // The stored columns are read only when a ConfigColumn element is present;
                    // otherwise the collection stays empty.
                    if ((columns = parentNode.SelectSingleNode(NodeConfigCol)) != null)
                    {
                        (Columns as ParserColumnsSeparator).XmlRead(columns);
                    }
                    // Refreshes the cached column indexes for the columns just read.
                    SetColumnInfo();
                }

                // kick-off parser setup from pattern -- this depends on columns being read (for types)
                if (ParserType == ParserTypes.Log4JLog4Net || ParserType == ParserTypes.NLog)
                {
                    // Pattern parsers store no column elements; their columns are rebuilt from
                    // PatternString here.
                    SetParser(ParserType, PatternString, StepByStepWizard);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error occurred processing config file: " + e.ToString());
            }
        }

        /// <summary>
        /// writes file Xml values to config file
        /// </summary>
        public void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                // write Xml file naming info
                XmlHelper.AddNode(textWriter, NodeConfigurationName, ParserName);
                XmlHelper.AddNode(textWriter, NodeConfigurationFiles, ParserFiles);
                // Writes the backing field, which the CultureName setter has already cleared if
                // the name was unknown.
                XmlHelper.AddNode(textWriter, NodeCultureName, _cultureName);

                // datetime format strings
                XmlHelper.AddNode(textWriter, NodeDateTimeFormat, DateTimeFormat);
                XmlHelper.AddNode(textWriter, NodeDateFormat, DateFormat);
                XmlHelper.AddNode(textWriter, NodeTimeFormat, TimeFormat);

                // columns configured
                XmlHelper.AddNode(textWriter, NodeColumnConfigType, ((int) ParserType).ToString());
                // Written as 1 or 0.
                XmlHelper.AddNode(textWriter, NodeColumnStepByStepWizard, StepByStepWizard ? 1.ToString() : 0.ToString());
                XmlHelper.AddNode(textWriter, NodeColumnLoggerConfigString, PatternString);

                // save column definitions for separator parser
                if (ParserType == ParserTypes.Separator)
                {
                    (Columns as ParserColumnsSeparator).XmlWrite(textWriter);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error occurred saving config file: " + e.ToString());
            }
        }

        #endregion configuration save/restore

        /// <summary>
        /// Cache for MessageColumnIndex. Only SetColumnInfo clears it, so call SetColumnInfo after
        /// changing column types or a stale index is returned.
        /// </summary>
        private bool _messageColumnComputed;
        private int _messageColumnIndex = -1;

        public int MessageColumnIndex
        {
            get
            {
                // Scans the columns once and reuses the result until SetColumnInfo clears the
                // cache.
                if (!_messageColumnComputed)
                {
                    // compute this field here if not already computed
                    int genColumn = -1;

                    for (int i = 0; i < Columns.Columns.Count; i++)
                    {
                        var columnType = Columns.Columns[i].ColumnType;
                        // Either marker counts. If several columns match, the last one wins.
                        if (Columns.Columns[i].PatternColumnType == ParserColumn.PatternColumnTypes.Message
                            || columnType == ParserColumn.ColumnTypes.Message
                        )
                        {
                            _messageColumnIndex = i;
                        }
                        else if (columnType == ParserColumn.ColumnTypes.Text)
                        {
                            // if no message type column was found, the last column with a text type will be chosen on the loop through
                            genColumn = i;
                        }
                    }
                    // Example: for [Date, Text, Severity, Text] with no message column, the index
                    // is 3, the last Text column. With no Text columns either, it stays -1.
                    if (_messageColumnIndex == -1)
                    {
                        // if no message field found, use the generic column
                        _messageColumnIndex = genColumn;
                    }
                    _messageColumnComputed = true;
                }

                return _messageColumnIndex;
            }
        }
    }
}
