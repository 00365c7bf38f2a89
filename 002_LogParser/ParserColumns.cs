/*
 * Base for column layouts. Subclasses split a line into column offsets and an optional date-time
 * through LineColumnValues. This class supplies the column list, value equality over the ordered
 * columns and a shared date parser. RemoveQuotesIfNeeded, Validate and IsValidLine do nothing or
 * accept every line unless overridden.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Bellavex.LogParser
{
    public abstract class ParserColumns
    {
        protected List<ParserColumn> _columns = new List<ParserColumn>();
        protected static Logger _logger = LogManager.GetCurrentClassLogger();

        public List<ParserColumn> Columns
        {
            get { return _columns; }
        }

        public abstract bool LineColumnValues(IParserDefinition def, string line, ref int[] arrayColOffsets, ref DateTime? dateTime, bool allowDateTimeError, out bool dateTimeError);

        public virtual void RemoveQuotesIfNeeded(ref string value)
        {
        }

        public virtual void Validate(ref List<ParserError> list, IParserDefinition parserDef)
        {
        }

        public virtual bool IsValidLine(string line)
        {
            // override to test if the given line is valid for the parser
            return true;
        }

        /// <summary>
        /// Two layouts are equal when they have the same count and each column matches, by
        /// ParserColumn.Equals, the one at the same position.
        /// </summary>
        protected bool Equals(ParserColumns other)
        {
            // Validate the columns
            if (other.Columns.Count != Columns.Count)
            {
                return false;
            }

            for (int x = 0; x < Columns.Count; ++x)
            {
                if (!other.Columns[x].Equals(Columns[x]))
                {
                    return false;
                }
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((ParserColumns)obj);
        }

        public override int GetHashCode()
        {
            // Equal layouts have equal column counts, so using the count keeps the hash consistent
            // with Equals.
            return Columns.Count;
        }

        public static bool operator ==(ParserColumns left, ParserColumns right)
        {
            // The static object.Equals handles nulls and identical references, and otherwise calls
            // the overridden Equals above.
            return Equals(left, right);
        }

        public static bool operator !=(ParserColumns left, ParserColumns right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Returns the live list itself, or a fresh list with one default column when none are
        /// defined, so a display always has a column.
        /// </summary>
        public List<ParserColumn> GetDisplayColumns()
        {
            if (_columns.Count > 0)
            {
                return _columns;
            }

            return new List<ParserColumn>() { new ParserColumn() };
        }

        public int GetNumberOfColumnsWithThisType(ParserColumn.ColumnTypes type)
        {
            return _columns.Count(x => x.ColumnType == type);
        }

        /// <summary>
        /// When the format ends in "tt" and the value has at least two characters, the last two
        /// characters are cut from both. The value is parsed, and 12 hours are added if the cut
        /// text was PM. For example, "03:15:00 PM" with "hh:mm:ss tt" parses as 03:15 and becomes
        /// 15:15.
        /// </summary>
        protected bool ParseDateColumn(int columnIndex, string dateString, string dateFormatString, IParserDefinition def, ref DateTime? dateTime)
        {
            bool succeeded = false;

            bool pmValue = false;
            string tmpDateString = dateString;
            string tmpDateFormatString = dateFormatString;

            // Handle an invalid DateTime PM Bug in NET 2.0
            if (dateFormatString.IndexOf("tt") != -1)
            {
                if (dateFormatString.Length == dateFormatString.IndexOf("tt") + 2 && // format ends with 'tt'
                    dateString.Length >= 2)
                {
                    if (string.Compare(dateString.Substring(dateString.Length - 2), "PM", true) == 0)
                    {
                        pmValue = true;
                    }

                    tmpDateString = dateString.Substring(0, dateString.Length - 2);
                    tmpDateFormatString = dateFormatString.Substring(0, dateFormatString.Length - 2);
                }
            }

            DateTime tempDateTime = DateTime.Now;

            try
            {
                // Parsing uses the definition's culture and allows surrounding white space.
                if (DateTime.TryParseExact(tmpDateString, tmpDateFormatString, def.ConfigCultureInfo, DateTimeStyles.AllowWhiteSpaces, out tempDateTime))
                {
                    // Only DateTime, Date and Time columns set the result; other column types
                    // still return true on a good parse but leave dateTime as it was. Any
                    // exception, such as a bad column index, returns false.
                    if (_columns[columnIndex].ColumnType == ParserColumn.ColumnTypes.DateTime ||
                        _columns[columnIndex].ColumnType == ParserColumn.ColumnTypes.Date ||
                        _columns[columnIndex].ColumnType == ParserColumn.ColumnTypes.Time)
                    {
                        dateTime = new DateTime(tempDateTime.Ticks);

                        // Handle an invalid DateTime PM Bug in NET 2.0
                        if (pmValue)
                        {
                            dateTime = dateTime + new TimeSpan(12, 0, 0);
                        }
                    }
                    succeeded = true;
                }
                else
                {
                    succeeded = false;
                }
            }
            catch (Exception)
            {
                succeeded = false;
            }

            return succeeded;
        }
    }
} // end namespace
