/*
 * ParserConverterColumn holds one column's sample text, separators and chosen type during
 * conversion. The pattern converters rebuild a Log4J/Log4Net or NLog pattern string from those
 * columns and store it in a definition, whose columns are then rebuilt from that pattern. The
 * separator converter copies formats, names and types onto the definition's existing columns by
 * index. SetColumns first matches the column count to the split line data, then resets each column
 * whose data changed.
 */
using NLog;
using System;
using System.Linq;
using System.Text;

namespace Bellavex.LogParser
{
    public class ParserConverterColumn
    {
        public ParserConverterColumn()
        {
            Data = string.Empty;
            Name = string.Empty;
            LeadingSeparators = string.Empty;
            TrailingSeparators = string.Empty;
            ColumnType = ParserColumn.ColumnTypes.Text;
            LastResultType = ParserConverter.ResultType.Unknown;
        }

        /// <summary>
        /// Copies sample text, separators, name and type from an existing definition column;
        /// LastResultType stays Unknown from the default constructor.
        /// </summary>
        public ParserConverterColumn(ParserColumn column)
            : this()
        {
            Data = column.ColumnValue;
            LeadingSeparators = column.PatternSeparatorLeading;
            TrailingSeparators = column.PatternSeparatorTrailing;
            Name = column.DisplayName;
            ColumnType = column.ColumnType;
        }

        public string Data { get; set; }

        public string Name { get; set; }

        public string LeadingSeparators { get; set; }

        public string TrailingSeparators { get; set; }

        public ParserColumn.ColumnTypes ColumnType { get; set; }

        public ParserConverter.ResultType LastResultType { get; set; }

        public string DataWithoutSeparators
        {
            get
            {
                // Strips the separators by length only, without checking that Data starts or ends
                // with them. For example, "[INFO] " with leading "[" and trailing "] " gives
                // Substring(1, 4), which is "INFO". Separators longer than the data make Substring
                // throw.
                return Data.Substring(LeadingSeparators.Length, Data.Length - (TrailingSeparators.Length + LeadingSeparators.Length));
            }
        }

        /// <summary>
        /// Maps a type to its pattern name; a stack trace column's name depends on the parser type,
        /// and unmatched types get "Column".
        /// </summary>
        public string ColumnTypeString(ParserDefinition.ParserTypes type)
        {
            string result = "";

            switch (ColumnType)
            {
                case ParserColumn.ColumnTypes.DateTime:
                    result = "date";
                    break;
                case ParserColumn.ColumnTypes.Severity:
                    result = "level";
                    break;
                case ParserColumn.ColumnTypes.Message:
                    result = "message";
                    break;
                case ParserColumn.ColumnTypes.Date:
                    result = "Date";
                    break;
                case ParserColumn.ColumnTypes.Time:
                    result = "Time";
                    break;
                case ParserColumn.ColumnTypes.StackTrace:
                    if (type == ParserDefinition.ParserTypes.Log4JLog4Net)
                    {
                        result = "stacktrace";
                    }
                    else if (type == ParserDefinition.ParserTypes.NLog)
                    {
                        result = "stacktracedetail";
                    }
                    else
                    {
                        result = "Column";
                    }
                    break;
                default:
                    result = "Column";
                    break;
            }

            return result;
        }

    } // end class

    public abstract class ParserConverterPattern : ParserConverter
    {
        public override void ValidateAdditional(ParserConverterColumn column, int columnIndex)
        {
            // If there is no trailingSeparator and no leadingSeparator then there MUST BE a problem
            // Don't have to do this if the indexOf is 0 because leadingSeparators is '' - and would search for ''
            if ((columnIndex > 0) &&
                    (string.IsNullOrEmpty(Columns[columnIndex - 1].TrailingSeparators)) &&
                    (string.IsNullOrEmpty(Columns[columnIndex].LeadingSeparators)))
            {
                FirstErrorColumn = columnIndex;
                LastResultType = ResultType.Invalid;
                column.LastResultType = ResultType.SeparatorMissing;
            }
            // The trailing separators can't appear anywhere in the data.
            // This also checks if the trailingSeparator is 0 length
            else if ((!string.IsNullOrEmpty(column.TrailingSeparators)) &&
                        (column.DataWithoutSeparators.Contains(column.TrailingSeparators)))
            {
                FirstErrorColumn = columnIndex;
                LastResultType = ResultType.Invalid;
                column.LastResultType = ResultType.SeparatorTrailingFoundInData;
            }
        }

        public override void SetColumns(string fullLine, string[] columnData)
        {
            Line = fullLine;

            // Trimming and padding come first so SetColumnInfo can index Columns by every position
            // in columnData. For example, 3 columns and 5 data items gives two added Generic
            // columns, whose empty Data then differs and is set.
            RemoveExtraColumns(columnData);
            AddAdditionalColumns(columnData);
            SetColumnInfo(columnData);
        }

        private void RemoveExtraColumns(string[] columnData)
        {
            // Handle cases where pattern contains fewer columns than the line data
            // If there are any extra columns defined, remove them and attempt to remove separators
            if (Columns.Count() > columnData.Count())
            {
                Columns.RemoveRange(columnData.Count(), Columns.Count() - columnData.Count());
            }
        }

        private void AddAdditionalColumns(string[] columnData)
        {
            while (Columns.Count() < columnData.Count())
            {
                var newColumn = new ParserConverterColumn();
                newColumn.Name = "Generic";
                Columns.Add(newColumn);
            }
        }

        /// <summary>
        /// A column whose data is unchanged keeps the separators and type chosen earlier.
        /// </summary>
        private void SetColumnInfo(string[] columnData)
        {
            for (int x = 0; x < columnData.Count(); ++x)
            {
                // Any changed columns must update the display data, clear the separator strings
                // and clear the columnType.
                if (Columns[x].Data != columnData[x])
                {
                    Columns[x].Data = columnData[x];
                    Columns[x].TrailingSeparators = string.Empty;
                    Columns[x].LeadingSeparators = string.Empty;
                    Columns[x].ColumnType = ParserColumn.ColumnTypes.Text;
                }
            }
        }

        public override void UpdateParserDefinition(IParserDefinition parserDef)
        {
            // The definition's Columns must be a ParserColumnsPattern; otherwise the as cast gives
            // null and the next call throws.
            parserDef.PatternString = this.ParserDefinitionString;
            var colsPattern = parserDef.Columns as ParserColumnsPattern;
            colsPattern.CreateColumnsFromPattern(parserDef);
        }

    } // end class

    public class ParserConverterPatternLog4 : ParserConverterPattern
    {
        public override string ParserDefinitionString
        {
            get
            {
                if (Columns == null)
                {
                    return string.Empty;
                }

                var sb = new StringBuilder();

                foreach (var column in Columns)
                {
                    // Each column becomes its leading separator, "%", the name or date{format},
                    // then its trailing separator. For example, name "level" with trailing " | "
                    // gives "%level | ", and a DateTime column with format HH:mm:ss gives
                    // "%date{HH:mm:ss}".
                    sb.Append(column.LeadingSeparators);
                    sb.Append("%");
                    if (column.ColumnType == ParserColumn.ColumnTypes.DateTime)
                    {
                        sb.Append("date{");
                        sb.Append(DateTimeFormat);
                        sb.Append("}");
                    }
                    else
                    {
                        sb.Append(column.Name);
                    }
                    sb.Append(column.TrailingSeparators);
                }

                return sb.ToString();
            }
        }
    }

    public class ParserConverterPatternNLog : ParserConverterPattern
    {
        public override string ParserDefinitionString
        {
            get
            {
                if (Columns == null)
                {
                    return string.Empty;
                }

                var sb = new StringBuilder();

                foreach (var column in Columns)
                {
                    // Each column becomes leading separator, "${", the name or "date:format=" plus
                    // the format, "}", then trailing separator, such as "${level}" or
                    // "${date:format=HH:mm:ss}"; ParserColumnsPatternCreate later shortens that
                    // date entry back to "date".
                    sb.Append(column.LeadingSeparators);
                    sb.Append("${");
                    if (column.ColumnType == ParserColumn.ColumnTypes.DateTime)
                    {
                        sb.Append("date:format=");
                        sb.Append(DateTimeFormat);
                    }
                    else
                    {
                        sb.Append(column.Name);
                    }
                    sb.Append("}");
                    sb.Append(column.TrailingSeparators);
                }

                return sb.ToString();
            }
        }
    }

    public class ParserConverterSeparator : ParserConverter
    {
        public override void UpdateParserDefinition(IParserDefinition parserDef)
        {
            parserDef.DateFormat = this.DateFormat;
            parserDef.TimeFormat = this.TimeFormat;
            parserDef.DateTimeFormat = this.DateTimeFormat;
            // Walks the definition's columns and reads the converter column at the same index, so
            // the converter needs at least as many columns or the indexer throws.
            for (int x = 0; x < parserDef.Columns.Columns.Count(); ++x)
            {
                parserDef.Columns.Columns[x].DisplayName = Columns[x].Name;
                parserDef.Columns.Columns[x].ColumnType = Columns[x].ColumnType;
            }
        }
    }
} // end namespace
