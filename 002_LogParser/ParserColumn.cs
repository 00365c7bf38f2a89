using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using NLog;

// ReSharper disable DoNotCallOverridableMethodsInConstructor

namespace Bellavex.LogParser
{
    /// <summary>
    /// One configured column: display name, value and type, plus the settings that pattern-based
    /// parsers use to locate it in a line.
    /// </summary>
    public class ParserColumn
    {
        /// <summary>
        /// Saved configurations store these members as integers, so a member's position must not
        /// change. New members go at the end.
        /// </summary>
        public enum ColumnTypes
        {
            Text,
            DateTime, // combined date and time in one field
            Severity,
            Date, // date only
            Time, // time only
            /// <summary>
            /// Removing an obsolete member would shift the integer of every later member and
            /// misread saved files.
            /// </summary>
            [Obsolete("Used for Old version. Remove if we ever update to the next format.")]
            Obsolete_Delta, // milliseconds from the beginning of the log file to the entry
            Input,
            [Obsolete("Used for Old version. Remove if we ever update to the next format.")]
            Obsolete_ProcessId, // process id from Log4J/Log4Net
            [Obsolete("Used for Old version. Remove if we ever update to the next format.")]
            Obsolete_ThreadId, // thread id from Log4J/Log4Net
            Message, // message field from Log4J/Log4Net
            StackTrace, // stack trace field from Log4J/Log4Net
        }

        /// <summary>
        /// These are the column types from Log4J/Log4Net as identified in their Layouts
        /// </summary>
        public enum PatternColumnTypes
        {
            Generic,
            Stacktrace,
            DateTime,
            Message
        }

        /// <summary>
        /// content of this column, used for editing log file parser configuration
        /// </summary>
        public string ColumnValue { get; set; }

        /// <summary>
        /// configuration type assigned to this column, used for editing log file parser configuration
        /// </summary>
        public ColumnTypes ColumnType { get; set; }

        /// <summary>
        /// the name that will be displayed in the log file for this column, used for editing log file parser configuration
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// pattern to match on the front of column data when using pattern based log file parsers (Separator type uses separators and GetColumn Functions)
        /// </summary>
        public string PatternSeparatorLeading { get; set; }

        /// <summary>
        /// pattern to match on the end of column data when using pattern based log file parsers (Separator type uses separators and GetColumn Functions)
        /// </summary>
        public string PatternSeparatorTrailing { get; set; }

        /// <summary>
        /// formatting string to specify how to interpret data within the column when using pattern based log file parsers
        /// </summary>
        public string PatternColumnFormat { get; set; }

        /// <summary>
        /// minimum data length of this column when using pattern based log file parsers
        /// </summary>
        public int PatternColumnMinLength { get; set; }

        /// <summary>
        /// maximum data length of this column when using pattern based log file parsers
        /// </summary>
        public int PatternColumnMaxLength { get; set; }

        public PatternColumnTypes PatternColumnType { get; set; }

        #region constructor

        public ParserColumn()
        {
            // Text Type assigned to all columns
            ColumnValue = "";
            DisplayName = "";
            ColumnType = ColumnTypes.Text;
            // these are used for the pattern based configured loggers
            PatternSeparatorLeading = "";
            PatternSeparatorTrailing = "";
            PatternColumnFormat = "";
            // -1 means no length limit. The pattern parser applies a minimum length only when it
            // is not -1.
            PatternColumnMinLength = -1;
            PatternColumnMaxLength = -1;
            PatternColumnType = PatternColumnTypes.Generic;
        }

        public ParserColumn(string columnValue) :
            this()
        {
            ColumnValue = columnValue;
        }

        /// <summary>
        /// Copies every field that Equals compares, so a copy compares equal to its source.
        /// </summary>
        public ParserColumn(ParserColumn from) :
            this()
        {
            ColumnValue = from.ColumnValue;
            DisplayName = from.DisplayName;
            ColumnType = from.ColumnType;
            PatternSeparatorLeading = from.PatternSeparatorLeading;
            PatternSeparatorTrailing = from.PatternSeparatorTrailing;
            PatternColumnType = from.PatternColumnType;
            PatternColumnFormat = from.PatternColumnFormat;
            PatternColumnMinLength = from.PatternColumnMinLength;
            PatternColumnMaxLength = from.PatternColumnMaxLength;
        }

        #endregion constructor

        /// <summary>
        /// Compares all nine configured fields, including the pattern settings.
        /// </summary>
        protected bool Equals(ParserColumn other)
        {
            return other.ColumnValue == ColumnValue && other.DisplayName == DisplayName &&
                other.ColumnType == ColumnType && other.PatternColumnType == PatternColumnType && other.PatternSeparatorLeading == PatternSeparatorLeading &&
                   other.PatternSeparatorTrailing == PatternSeparatorTrailing && other.PatternColumnFormat == PatternColumnFormat && other.PatternColumnMinLength == PatternColumnMinLength &&
                   other.PatternColumnMaxLength == PatternColumnMaxLength;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The types must match exactly, so an instance of a subclass never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((ParserColumn) obj);
        }

        /// <summary>
        /// Uses only ColumnValue and DisplayName. Equals also compares both of these, so equal
        /// columns always hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return String.Format("{0}-{1}", ColumnValue, DisplayName).GetHashCode();
        }

        public static bool operator ==(ParserColumn left, ParserColumn right)
        {
            // object.Equals(object, object) handles a null on either side before it calls the
            // override, so the operators do not recurse.
            return Equals(left, right);
        }

        public static bool operator !=(ParserColumn left, ParserColumn right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Only Separator parsers are checked here. A DateTime, Date or Time column adds one
        /// DataFormat error when ColumnValue does not parse with the matching format and culture.
        /// Other types add nothing.
        /// </summary>
        public void Validate(ref List<ParserError> list, IParserDefinition parserDef)
        {
            // column data types with .NET format specific error detection - for Separator based
            if (parserDef.ParserType == ParserDefinition.ParserTypes.Separator)
            {
                switch (ColumnType)
                {
                    case ColumnTypes.DateTime:
                    {
                        ValidateDateTimeColumn(ref list, parserDef);
                        break;
                    }
                    case ColumnTypes.Date:
                    {
                        ValidateDateColumn(ref list, parserDef);
                        break;
                    }
                    case ColumnTypes.Time:
                    {
                        ValidateTimeColumn(ref list, parserDef);
                        break;
                    }
                }
            }
        }

        public void ValidateDateTimeColumn(ref List<ParserError> list, IParserDefinition parserDef)
        {
            DateTime testDate = DateTime.Now;
            // Only success matters. The parsed value is discarded, and AllowWhiteSpaces tolerates
            // extra spaces in ColumnValue.
            if (
                !DateTime.TryParseExact(
                    ColumnValue,
                    parserDef.DateTimeFormat,
                    parserDef.ConfigCultureInfo,
                    DateTimeStyles.AllowWhiteSpaces,
                    out testDate
                )
                )
            {
                list.Add(new ParserError(ParserError.ErrorTypes.DataFormat));
            }
        }

        public void ValidateDateColumn(ref List<ParserError> list, IParserDefinition parserDef)
        {
            DateTime testDate = DateTime.Now;
            if (
                !DateTime.TryParseExact(
                    ColumnValue,
                    parserDef.DateFormat,
                    parserDef.ConfigCultureInfo,
                    DateTimeStyles.AllowWhiteSpaces,
                    out testDate
                )
                )
            {
                list.Add(new ParserError(ParserError.ErrorTypes.DataFormat));
            }
        }

        public void ValidateTimeColumn(ref List<ParserError> list, IParserDefinition parserDef)
        {
            DateTime testDate = DateTime.Now;
            if (
                !DateTime.TryParseExact(
                    ColumnValue,
                    parserDef.TimeFormat,
                    parserDef.ConfigCultureInfo,
                    DateTimeStyles.AllowWhiteSpaces,
                    out testDate
                )
                )
            {
                list.Add(new ParserError(ParserError.ErrorTypes.DataFormat));
            }
        }

        #region configuration save/restore

        private static Logger _logger = LogManager.GetCurrentClassLogger();

        public const string NodeConfigCol = "ConfigColumn";
        private const string NodeColumnType = "ColumnType";
        private const string NodeDisplayName = "DisplayName";

        /// <summary>
        /// Reads Xml from configuration file
        /// </summary>
        public void XmlRead(XmlNode nodeConfigCol)
        {
            // Exceptions are logged and swallowed, so assignments made before the failure stay in
            // place.
            try
            {
                int columnType = 0;

                if (nodeConfigCol != null)
                {
                    DisplayName = XmlHelper.FirstChildValue(nodeConfigCol, NodeDisplayName, DisplayName);
                    XmlHelper.FirstChildValue(nodeConfigCol, NodeColumnType, ref columnType);

                    // Stored values of the obsolete process id and thread id types are read back
                    // as Text.
                    if (columnType == (int) ColumnTypes.Obsolete_ProcessId || columnType == (int) ColumnTypes.Obsolete_ThreadId) // bug fix from older versions
                    {
                        // turn old process id and thread id into text fields
                        ColumnType = ColumnTypes.Text;
                    }
                    else
                    {
                        // The cast does not check that the integer is a defined ColumnTypes
                        // member.
                        ColumnType = (ColumnTypes) columnType;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error occurred processing config file: " + e.ToString());
            }
        }

        /// <summary>
        /// writes file Xml values to Xml file
        /// </summary>
        public void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                // Only DisplayName and ColumnType are written, which matches what XmlRead reads
                // back. ColumnValue and the pattern settings are not saved.
                textWriter.WriteStartElement(NodeConfigCol);
                // write column details - column name and type
                XmlHelper.AddNode(textWriter, NodeDisplayName, DisplayName);
                // The type is stored as its integer, which is why the ColumnTypes order is fixed.
                XmlHelper.AddNode(textWriter, NodeColumnType, ((int) ColumnType).ToString());
                textWriter.WriteEndElement();
            }
            catch (Exception e)
            {
                _logger.Error("Error occurred saving config file: " + e.ToString());
            }
        }

        #endregion configuration save/restore
    }
}
