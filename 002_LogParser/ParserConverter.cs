/*
 * Checks a parser's column layout against a sample log line and turns each column's result into a
 * message for the user. SetColumnsUsingParserDefinition stores the line and the date, time and
 * date-time formats, then wraps each configured column as a ParserConverterColumn. Validate walks
 * those columns in order and records a result on each column and on the converter. Once a column
 * fails, every later column is marked PreviousFieldError without being checked.
 * GetValidationMessage then reads those stored results, so it only gives current messages after
 * Validate has run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Bellavex.LogParser
{
    public class ParserConverter
    {
        /// <summary>
        /// Used both per column (ParserConverterColumn.LastResultType) and for the whole layout
        /// (LastResultType): Valid, Invalid and Incomplete describe the layout, and the rest name
        /// the specific fault on a column.
        /// </summary>
        public enum ResultType
        {
            Valid,
            Invalid,
            Unknown,
            Incomplete,
            SeparatorMissing,
            SeparatorTrailingFoundInData,
            PreviousFieldError,
            DateFormat,
            TimeFormat,
            DateTimeFormat,
            DuplicateDateField,
            DuplicateMessageField,
            DuplicateLevelField
        }

        public const string ValidationMessage_Valid = // ... validation message specifically related to a specific column
            "You have a valid parser defined.";
        public const string ValidationMessage_Incomplete = // ... validation message specifically related to a specific column
            "It is recommended that you have a 'level', 'date', and 'message' column to enable all of the features of TelsaRio!";
        public const string ValidationMessage_Valid_ButOtherErrors = // ... validation message specifically related to a specific column
            "The selected column is valid but you have errors on one or more other columns.";
        public const string ValidationMessage_Invalid = // ... validation message specifically related to a specific column
            "Your configurtion is invalid!";
        public const string ValidationMessage_Unknown = // ... validation message specifically related to a specific column
            "Your configurtion is unknown.";
        
        public const string ValidationMessage_SeparatorTrailingFoundInData = // ... validation message specifically related to a specific column
            "Your trailing separator(s) were found in your column data.\nYour log file cannot be properly processed. Consider adding more columns or changing your separator.";
        
        public const string ValidationMessage_DateFormat = // ... validation message specifically related to a specific column
            "Your date format string is invalid for the data in the column.";
        public const string ValidationMessage_TimeFormat = // ... validation message specifically related to a specific column
            "Your time format string is invalid for the data in the column.";
        public const string ValidationMessage_DateTimeFormat = // ... validation message specifically related to a specific column
            "Your date time format string is invalid for the data in the column.";
        
        public const string ValidationMessage_DuplicateDateField = // ... validation message specifically related to a specific column
            "You can only have 1 field of type 'date'.";
        public const string ValidationMessage_DuplicateMessageField = // ... validation message specifically related to a specific column
            "You can only have 1 field of type 'message'.";
        public const string ValidationMessage_DuplicateLevelField = // ... validation message specifically related to a specific column
            "You can only have 1 field of type 'level'.";
        
        public const string ValidationMessage_SeparatorMissing = // ... validation message specifically related to a specific column
            "You must have at least one separator between columns.\nEither add a leading separator to this column or a trailing separator to the previous column.";
        /// <summary>
        /// {0} is filled with FirstErrorColumn + 1, so the user sees a 1-based column number.
        /// </summary>
        public const string ValidationMessage_PreviousFieldError = // ... validation message specifically related to a specific column
            "There was an error on a preceeding column, {0}. Columns following a column with an error cannot be properly evaluated.\nYou need to fix the previous error before trying to fix this one.";
        
        /// <summary>
        /// Rebuilt by SetColumnsUsingParserDefinition, which clears it first; each Add overload
        /// appends to it.
        /// </summary>
        public List<ParserConverterColumn> Columns;

        /// <summary>
        /// Each of these holds the index of the first column of its kind found by the last
        /// Validate, or -1 if none was found. Validate resets all five before it starts.
        /// </summary>
        protected int _dateColumn;
        protected int _timeColumn;
        protected int _dateTimeColumn;
        protected int _levelColumn;
        protected int _messageColumn;
        /// <summary>
        /// The full log line passed to SetColumnsUsingParserDefinition.
        /// </summary>
        protected string Line = string.Empty;

        public ParserConverter()
        {
            // -1 means no column has failed; GetValidationMessage returns an empty string for -1.
            FirstErrorColumn = -1;
            Columns = new List<ParserConverterColumn>();
        }

        /// <summary>
        /// Empty in the base class; derived converters can override it.
        /// </summary>
        public virtual string ParserDefinitionString { get; } = string.Empty;

        public ParserConverterColumn Add(ParserColumn column)
        {
            // Wraps the configuration column in a new converter column, which is what gets
            // appended and returned.
            ParserConverterColumn createdColumn = new ParserConverterColumn(column);
            Columns.Add(createdColumn);

            return createdColumn;
        }

        /// <summary>
        /// records the last column tested
        /// </summary>
        public ResultType LastResultType { get; set; }

        /// <summary>
        /// When we're doing validation, the first column with an error
        /// </summary>
        public int FirstErrorColumn { get; set; }

        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
        public string DateTimeFormat { get; set; }
        public string CultureName { get; set; }

        public void SetColumnsUsingParserDefinition(string fullLine, IParserDefinition def)
        {
            // The formats are copied here because ValidateDateTime reads these properties, not the
            // definition. CultureName is not set here and keeps whatever value it already had.
            Line = fullLine;
            ParserColumns colDefs = def.Columns;
            DateFormat = def.DateFormat;
            TimeFormat = def.TimeFormat;
            DateTimeFormat = def.DateTimeFormat;

            Columns.Clear(); // clear out prior columnconverter defs
            // for each column in the full line breakdown, send it to the columnconverter class to determine its type
            foreach (ParserColumn col in colDefs.Columns)
            {
                Add(col); // add the type to the columnconverter 
            }
        }

        /// <summary>
        /// Empty hook in the base class; derived converters can override it to split a line into
        /// column data.
        /// </summary>
        public virtual void SetColumns(string fullLine, string[] columnData)
        {
        }

        /// <summary>
        /// Empty hook in the base class; derived converters can override it to write their results
        /// back into a definition.
        /// </summary>
        public virtual void UpdateParserDefinition(IParserDefinition parserDef)
        {
        }

        /// <summary>
        /// Appends the caller's own instance rather than a copy, so later changes to it show up in
        /// Columns.
        /// </summary>
        public ParserConverterColumn Add(ParserConverterColumn column)
        {
            Columns.Add(column);

            return column;
        }

        public ResultType Validate()
        {
            // Starts as Valid; the first failing column sets it to Invalid, and the check on each
            // later column depends on this.
            LastResultType = ResultType.Valid;
            _dateColumn = _timeColumn = _dateTimeColumn = _levelColumn = _messageColumn = FirstErrorColumn = -1;

            for (int index = 0; index < Columns.Count; index++)
            {
                ParserConverterColumn column = Columns[index];
                // Reset first so results from an earlier Validate do not linger on columns that
                // now pass.
                column.LastResultType = ResultType.Valid;

                if (LastResultType != ResultType.Valid)
                {
                    // Example: for columns [Date, Date, Message], the second Date gets
                    // DuplicateDateField and Message gets PreviousFieldError, and Validate returns
                    // Invalid.
                    column.LastResultType = ResultType.PreviousFieldError;
                }
                else if (column.ColumnType == ParserColumn.ColumnTypes.DateTime)
                {
                    // The ref field is what lets ValidateDateTime spot a second column of the same
                    // kind and record the index of the first one.
                    ValidateDateTime(column, index, DateTimeFormat,
                        ref _dateTimeColumn, ResultType.DateTimeFormat);
                }
                else if (column.ColumnType == ParserColumn.ColumnTypes.Date)
                {
                    ValidateDateTime(column, index, DateFormat,
                        ref _dateColumn, ResultType.DateFormat);
                }
                else if (column.ColumnType == ParserColumn.ColumnTypes.Time)
                {
                    ValidateDateTime(column, index, TimeFormat,
                        ref _timeColumn, ResultType.TimeFormat);
                }
                else if (column.ColumnType == ParserColumn.ColumnTypes.Severity)
                {
                    ValidateSeverity(column, index);
                }
                else if (column.ColumnType == ParserColumn.ColumnTypes.Message)
                {
                    ValidateMessage(column, index);
                }
                else
                {
                    // Text, Input and any other column type land here. Derived classes can set
                    // LastResultType to stop checks on later columns.
                    ValidateAdditional(column, index);
                }
            }

            // if ok so far, then can check to see if this is being listed as incomplete
            if (LastResultType == ResultType.Valid)
            {
                // if no error yet, then check if level, date and message column are selected
                if (_levelColumn == -1 || _messageColumn == -1 ||
                    (_dateColumn == -1 && _timeColumn == -1 && _dateTimeColumn == -1))
                {
                    // Example: [Date, Message] has no Severity column, so it returns Incomplete.
                    // [Time, Severity, Message] returns Valid, because any one of the three date
                    // kinds is enough.
                    LastResultType = ResultType.Incomplete;
                }
            }

            return LastResultType;
        }

        private void ValidateDateTime(ParserConverterColumn column, int columnIndex, string formatString,
            ref int columnIndexField, ResultType errorType)
        {
            // -1 means this is the first column of this kind; any later one goes to the else
            // branch.
            if (columnIndexField == -1)
            {
                columnIndexField = columnIndex;

                DateTime testDate = DateTime.Now;

                CultureInfo ci = null;

                try
                {
                    // An unknown culture name makes GetCultureInfo throw. The empty catch leaves
                    // ci null, and TryParseExact then uses the current culture.
                    if (!string.IsNullOrEmpty(CultureName))
                    {
                        // guard against problem with "fr" not being recognized
                        ci = CultureInfo.GetCultureInfo(CultureName);
                    }
                }
                catch
                {
                }

                try
                {
                    // The whole trimmed cell must match formatString exactly. AllowWhiteSpaces
                    // lets leading and trailing spaces through. The parsed date is discarded; only
                    // success or failure counts.
                    if (
                        !DateTime.TryParseExact(
                            column.DataWithoutSeparators,
                            formatString,
                            ci,
                            DateTimeStyles.AllowWhiteSpaces,
                            out testDate
                        )
                        )
                    {
                        // FirstErrorColumn is set to this index, which GetValidationMessage later
                        // reports to the other columns.
                        FirstErrorColumn = columnIndex;
                        column.LastResultType = errorType;
                        LastResultType = ResultType.Invalid; // quit now since error occurred
                    }
                }
                catch (Exception)
                {
                    FirstErrorColumn = columnIndex;
                    // An exception, for example from a null format string, is reported as
                    // DateTimeFormat whatever kind of column this is.
                    column.LastResultType = ResultType.DateTimeFormat;
                    LastResultType = ResultType.Invalid;
                }
            }
            else
            {
                // can't have multiple columns of a type
                FirstErrorColumn = columnIndex;
                // A repeat of any of the three kinds (date, time or date-time) is reported as
                // DuplicateDateField.
                column.LastResultType = ResultType.DuplicateDateField;
                LastResultType = ResultType.Invalid; // quit now since error occurred
            }
        }

        /// <summary>
        /// At most one Severity column is allowed. The first one's index is recorded and a second
        /// one makes the layout Invalid.
        /// </summary>
        private void ValidateSeverity(ParserConverterColumn column, int columnIndex)
        {
            if (_levelColumn == -1)
            {
                _levelColumn = columnIndex;
            }
            else
            {
                // can't have multiple columns of a type
                FirstErrorColumn = columnIndex;
                column.LastResultType = ResultType.DuplicateLevelField;
                LastResultType = ResultType.Invalid; // quit now since error occurred
            }
        }

        /// <summary>
        /// Works like ValidateSeverity but for Message columns. The index stored here is one of the
        /// columns Validate needs to avoid Incomplete.
        /// </summary>
        private void ValidateMessage(ParserConverterColumn column, int columnIndex)
        {
            if (_messageColumn == -1)
            {
                _messageColumn = columnIndex;
            }
            else
            {
                // can't have multiple columns of a type
                FirstErrorColumn = columnIndex;
                column.LastResultType = ResultType.DuplicateMessageField;
                LastResultType = ResultType.Invalid; // quit now since error occurred
            }
        }

        /// <summary>
        /// Empty in the base class, so these columns pass unless a derived class flags them.
        /// </summary>
        public virtual void ValidateAdditional(ParserConverterColumn column, int columnIndex)
        {
        }

        public string GetValidationMessage(int column)
        {
            // Guards against no selection (-1) and against indexes past the end of Columns. Any
            // other negative value still reaches the indexer.
            if (column == -1 || column >= Columns.Count())
            {
                return string.Empty;
            }

            string validationMessage = ValidationMessage_Valid;

            switch (Columns[column].LastResultType)
            {
                case ResultType.Valid:
                {
                    // A column that passed gets a message that depends on the overall result, so
                    // the user still learns about errors on other columns.
                    if (LastResultType == ResultType.Valid)
                    {
                        validationMessage = ValidationMessage_Valid;
                    }
                    else if (LastResultType == ResultType.Incomplete)
                    {
                        validationMessage = ValidationMessage_Incomplete;
                    }
                    else
                    {
                        validationMessage = ValidationMessage_Valid_ButOtherErrors;
                    }
                    break;
                }
                case ResultType.Invalid:
                {
                    validationMessage = ValidationMessage_Invalid;
                    break;
                }
                case ResultType.Unknown:
                {
                    validationMessage = ValidationMessage_Unknown;
                    break;
                }
                case ResultType.Incomplete:
                {
                    validationMessage = ValidationMessage_Incomplete;
                    break;
                }
                    case ResultType.SeparatorTrailingFoundInData:
                    {
                        validationMessage = ValidationMessage_SeparatorTrailingFoundInData;
                        break;
                    }
                case ResultType.DateFormat:
                {
                    validationMessage = ValidationMessage_DateFormat;
                    break;
                }
                case ResultType.TimeFormat:
                {
                    validationMessage = ValidationMessage_TimeFormat;
                    break;
                }
                case ResultType.DateTimeFormat:
                {
                    validationMessage = ValidationMessage_DateTimeFormat;
                    break;
                }
                case ResultType.DuplicateDateField:
                {
                    validationMessage = ValidationMessage_DuplicateDateField;
                    break;
                }
                case ResultType.DuplicateMessageField:
                {
                    validationMessage = ValidationMessage_DuplicateMessageField;
                    break;
                }
                case ResultType.DuplicateLevelField:
                {
                    validationMessage = ValidationMessage_DuplicateLevelField;
                    break;
                }
                case ResultType.SeparatorMissing:
                {
                    validationMessage = ValidationMessage_SeparatorMissing;
                    break;
                }
                case ResultType.PreviousFieldError:
                {
                    // Example: if column index 2 failed first, later columns read "...a preceeding
                    // column, 3."
                    validationMessage = string.Format(ValidationMessage_PreviousFieldError, FirstErrorColumn + 1);
                    break;
                }
            }

            return validationMessage;
        }
    }
}
