/*
 * Holds the settings for one log format (name, numeric id, date format, logger type and pattern
 * string) and a root ConfigColumn that describes how a line splits into columns. Each method that
 * rebuilds or loads the column tree ends by calling SetColumnInfo, which caches the display index
 * of the date, severity, process id and thread id columns for the getters. Validate gathers
 * problems into a caller-supplied list rather than throwing. XmlRead and XmlWrite map the same
 * fields to the element names held in the static fields, and log any exception instead of passing
 * it on.
 */
using System.Collections.Generic;
using System.Xml;

namespace Bellavex.LogParser
{
    public class Config
    {
        /// <summary>
        /// XML element names shared by XmlRead and XmlWrite; a name changed here changes both the
        /// file format and what existing files can be read.
        /// </summary>
        private static string _nodeDateFormat = "DateFormat";
        private static string _nodeConfigurationName = "ConfigurationName";
        private static string _nodeConfigurationFiles = "ConfigurationFiles";
        private static string _nodeConfigurationId = "ConfigurationId";
        private static string _nodeConfigCol = "ConfigColumn";
        private static string _nodeColumnConfigType = "ColumnConfigType";
        private static string _nodeColumnLoggerConfigString = "ColumnLoggerConfigString";
        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        public enum ConfigTypes
        {
            Separator,
            Log4JLog4Net,
            NLog
        }
        public Config.ConfigTypes ConfigType { get; set; }
        public string LoggerConfigString { get { return _loggerConfigString; } }
        /// <summary>
        /// Cached display indices filled by SetColumnInfo; -1 means no column of that type is
        /// present.
        /// </summary>
        private int _severityColumn = -1;
        private int _dateTimeColumn = -1;
        private int _threadIdColumn = -1;
        private int _processIdColumn = -1;
        /// <summary>
        /// Standard .NET date pattern with four fractional-second digits, used unless a
        /// constructor, the setter or XmlRead replaces it.
        /// </summary>
        private string _dateFormat = "yyyy-MM-dd HH:mm:ss.ffff";
        private string _configurationName = "";
        private string _configurationFiles = "";
        private int _configurationId;
        private ConfigColumn _logConfigLine = new ConfigColumn();
        private string _loggerConfigString = "";

        /// <summary>
        /// Leaves the name empty, so Validate reports ConfigurationNameEmpty until a name is set.
        /// </summary>
        public Config()
        {
            ConfigType = Config.ConfigTypes.Separator;
        }

        /// <summary>
        /// The column tree is left as created and SetColumnInfo is not called, so the cached
        /// indices stay -1 until a later call rebuilds them.
        /// </summary>
        public Config(string configurationName, int configurationId, string dateFormat)
        {
            _configurationName = configurationName;
            _configurationId = configurationId;
            _dateFormat = dateFormat;
            _loggerConfigString = "";
            ConfigType = Config.ConfigTypes.Separator;
        }

        public Config(Config from)
        {
            _configurationName = from._configurationName;
            _configurationId = from._configurationId;
            _dateFormat = from._dateFormat;
            _severityColumn = from._severityColumn;
            _dateTimeColumn = from._dateTimeColumn;
            _processIdColumn = from._processIdColumn;
            _threadIdColumn = from._threadIdColumn;
            _loggerConfigString = from._loggerConfigString;
            ConfigType = from.ConfigType;
            // The column tree is built anew through the ConfigColumn copy constructor, and the
            // cached indices are then recomputed from that tree.
            _logConfigLine = new ConfigColumn(from._logConfigLine);
            SetColumnInfo();
        }
        /// <summary>
        /// Appends to the list and never clears it, so callers can pass the same list to several
        /// checks.
        /// </summary>
        public void Validate(ref List<ConfigError> list)
        {
            _logConfigLine.Validate(ref list, this);
            ValidateType(ref list, ConfigColumn.ColumnTypes.Severity, ConfigError.ErrorTypes.DuplicateTypeSeverity);
            ValidateType(ref list, ConfigColumn.ColumnTypes.DateTime, ConfigError.ErrorTypes.DuplicateTypeDateTime);
            ValidateType(ref list, ConfigColumn.ColumnTypes.ProcessId, ConfigError.ErrorTypes.DuplicateTypeProcessId);
            ValidateType(ref list, ConfigColumn.ColumnTypes.ThreadId, ConfigError.ErrorTypes.DuplicateTypeThreadId);
            if (string.IsNullOrEmpty(_configurationName))
            {
                list.Add(new ConfigError(-1, ConfigError.ErrorTypes.ConfigurationNameEmpty));
            }
        }
        /// <summary>
        /// Only Severity, DateTime, ProcessId and ThreadId map to a duplicate error; any other type
        /// stays NoError and adds nothing to the list.
        /// </summary>
        public void ValidateType(ref List<ConfigError> list, ConfigColumn.ColumnTypes colType)
        {
            var errorType = ConfigError.ErrorTypes.NoError;
            if (colType == ConfigColumn.ColumnTypes.Severity)
            {
                errorType = ConfigError.ErrorTypes.DuplicateTypeSeverity;
            }
            else if (colType == ConfigColumn.ColumnTypes.DateTime)
            {
                errorType = ConfigError.ErrorTypes.DuplicateTypeDateTime;
            }
            else if (colType == ConfigColumn.ColumnTypes.ProcessId)
            {
                errorType = ConfigError.ErrorTypes.DuplicateTypeProcessId;
            }
            else if (colType == ConfigColumn.ColumnTypes.ThreadId)
            {
                errorType = ConfigError.ErrorTypes.DuplicateTypeThreadId;
            }
            if (errorType != ConfigError.ErrorTypes.NoError)
            {
                ValidateType(ref list, colType, errorType);
            }
        }
        private void ValidateType(ref List<ConfigError> list, ConfigColumn.ColumnTypes colType, ConfigError.ErrorTypes errorType)
        {
            int count = 0;
            // CheckTypeCount adds to count through the ref argument, which is why count starts at
            // zero here.
            _logConfigLine.CheckTypeCount(colType, ref count);
            if (count > 1)
            {
                list.Add(new ConfigError(-1, errorType));
            }
        }
        private void SetColumnInfo()
        {
            // Reset first so a type that vanished from the rebuilt tree reads as -1 and not as its
            // old index.
            _dateTimeColumn = _processIdColumn = _threadIdColumn = _severityColumn = -1;
            List<ConfigColumn> columns = new List<ConfigColumn>();
            _logConfigLine.GetDisplayColumns(ref columns);
            // If two columns share a type, the later one overwrites the earlier, so the last index
            // wins. For display columns [Date, Severity, other], DateColumn is 0, SeverityColumn
            // is 1, and the process and thread indices stay -1.
            for (int i = 0; i < columns.Count; i++)
            {
                ConfigColumn column = columns[i];
                switch (column.ColumnType)
                {
                    case ConfigColumn.ColumnTypes.Date:
                        _dateTimeColumn = i;
                        break;
                    case ConfigColumn.ColumnTypes.ProcessId:
                        _processIdColumn = i;
                        break;
                    case ConfigColumn.ColumnTypes.ThreadId:
                        _threadIdColumn = i;
                        break;
                    case ConfigColumn.ColumnTypes.Severity:
                        _severityColumn = i;
                        break;
                }
            }
        }
        public string DateFormat { get { return _dateFormat; } set { _dateFormat = value; } }
        public int DateColumn { get { return _dateTimeColumn; } }
        public int SeverityColumn { get { return _severityColumn; } }
        public int ProcessIdColumn { get { return _processIdColumn; } }
        public int ThreadIdColumn { get { return _threadIdColumn; } }
        public string ConfigurationName { get { return _configurationName; } set { _configurationName = value; } }
        /// <summary>
        /// Swapping the tree here does not call SetColumnInfo, so the cached indices keep
        /// describing the previous tree.
        /// </summary>
        public ConfigColumn LogConfigLine { get { return _logConfigLine; } set { _logConfigLine = value; } }
        public void SetLoggerConfiguration(Config.ConfigTypes configType, string configString)
        {
            // Type and string are stored before the tree is rebuilt because
            // CreateColumnsBasedLoggerConfigString receives this instance.
            ConfigType = configType;
            _loggerConfigString = configString;
            _logConfigLine.CreateColumnsBasedLoggerConfigString(this);
            SetColumnInfo();
        }
        public void SetLineSeparators(string separators, string separatorsStart, string separatorsEnd)
        {
            // Choosing separators always switches the format back to Separator mode, whatever
            // logger type was set before.
            ConfigType = Config.ConfigTypes.Separator;
            _logConfigLine.SetSeparators(separators, separatorsStart, separatorsEnd);
            SetColumnInfo();
        }
        #region XML IO
        public void XmlRead(XmlNode parentNode)
        {
            try
            {
                // Starts at 0, which is Separator, the value kept if the helper leaves it
                // unchanged.
                int configType = 0;
                XmlHelper.FirstChildValue(parentNode, _nodeConfigurationName, ref _configurationName);
                XmlHelper.FirstChildValue(parentNode, _nodeConfigurationId, ref _configurationId);
                XmlHelper.FirstChildValue(parentNode, _nodeDateFormat, ref _dateFormat);
                XmlHelper.FirstChildValue(parentNode, _nodeColumnLoggerConfigString, ref _loggerConfigString);
                XmlHelper.FirstChildValue(parentNode, _nodeColumnConfigType, ref configType);
                // The stored integer is cast to the enum without a range check.
                ConfigType = (Config.ConfigTypes)configType;
                XmlNode node = null;
                // The column tree is read only when the ConfigColumn element exists; if it is
                // absent, the current tree is kept.
                if ((node = parentNode.SelectSingleNode(_nodeConfigCol)) != null)
                {
                    _logConfigLine.XmlRead(node);
                }
                SetColumnInfo();
            }
            catch (System.Exception ex)
            {
                _logger.Error("Error occurred processing config file: " + ex.ToString());
            }
        }
        public void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                // Writes the scalar settings as child elements and then the column tree, using the
                // same element names XmlRead looks up.
                XmlHelper.AddNode(textWriter, _nodeConfigurationName, _configurationName);
                XmlHelper.AddNode(textWriter, _nodeConfigurationId, _configurationId.ToString());
                XmlHelper.AddNode(textWriter, _nodeDateFormat, _dateFormat);
                // The enum is stored as its integer value, which XmlRead casts back.
                XmlHelper.AddNode(textWriter, _nodeColumnConfigType, ((int)ConfigType).ToString());
                XmlHelper.AddNode(textWriter, _nodeColumnLoggerConfigString, _loggerConfigString);
                _logConfigLine.XmlWrite(textWriter);
            }
            catch (System.Exception ex)
            {
                _logger.Error("Error occurred saving config file: " + ex.ToString());
            }
        }
        #endregion
    }
}
