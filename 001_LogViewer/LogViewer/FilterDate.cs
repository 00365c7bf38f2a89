/*
 * Filters rows by a date bound: a value passes when it parses with the given format and lies on or
 * after, or on or before, the stored date. The comparison is derived from the direction and the
 * combine mode is always And. IsObsolete lets callers spot a bound made redundant by another one
 * in the same direction.
 */
using System;
using System.Globalization;

namespace TelsaRio.LogViewer
{
    public class FilterDate : Filter
    {
        DateTime m_dateTime = new DateTime();
        bool m_greaterOrEqual = true;

        /// <summary>
        /// greaterOrEqual picks GreaterThanEqual or LessThanEqual for the base comparison.
        /// </summary>
        public FilterDate(int column, DateTime dateTime, bool greaterOrEqual)
            : base(column, greaterOrEqual?Filter.CompareTypes.GreaterThanEqual:Filter.CompareTypes.LessThanEqual, Filter.AndOrTypes.And)
        {
            // Rebuilding from ticks keeps the instant but gives the copy DateTimeKind.Unspecified.
            this.m_dateTime = new DateTime(dateTime.Ticks);
            this.m_greaterOrEqual = greaterOrEqual;
        }

        public DateTime DateTime
        {
            get { return m_dateTime; }
        }

        public bool GreaterOrEqual
        {
            get { return m_greaterOrEqual; }
        }

        /// <summary>
        /// Empty, null or unparseable values never pass. Parsing uses dateTimeFormat exactly, with
        /// surrounding whitespace allowed, and the bound itself counts as passing.
        /// </summary>
        public override bool TestString(string testValue, string dateTimeFormat)
        {
            bool bReturn = false;
            if (!String.IsNullOrEmpty(testValue))
            {
                DateTime dateTime = new DateTime();
                if (DateTime.TryParseExact(testValue, dateTimeFormat, null, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dateTime))
                {
                    if (GreaterOrEqual)
                    {
                        bReturn = dateTime >= DateTime ? true : false;
                    }
                    else
                    {
                        bReturn = dateTime <= DateTime ? true : false;
                    }
                }
                else
                {
                    bReturn = false;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// True when compare has the same direction and a stricter bound, so that under And every
        /// value passing compare also passes this filter. Example: this "&gt;= 10:00" against
        /// compare "&gt;= 11:00" gives true; swapped, or with equal dates, it gives false. Opposite
        /// directions or a null compare give false.
        /// </summary>
        public bool IsObsolete(FilterDate compare)
        {
            bool bReturn = false;
            if (compare != null)
            {
                if (GreaterOrEqual == compare.GreaterOrEqual)
                {
                    if (GreaterOrEqual)
                    {
                        if (DateTime < compare.DateTime)
                        {
                            bReturn = true;
                        }
                    }
                    else
                    {
                        if (DateTime > compare.DateTime)
                        {
                            bReturn = true;
                        }
                    }
                }
            }
            return bReturn;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;
            FilterDate f = (FilterDate)obj;
            return (this == f);
        }

        /// <summary>
        /// Adds the date and the direction to the base field comparison.
        /// </summary>
        public static bool operator ==(FilterDate left, FilterDate right)
        {
            if (((object)left == null) && ((object)right == null))
            {
                return true;
            }
            else if (((object)left != null) && ((object)right != null))
            {
                if (((Filter)left == (Filter)right) && (left.m_dateTime == right.m_dateTime) && (left.m_greaterOrEqual == right.m_greaterOrEqual))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool operator !=(FilterDate left, FilterDate right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Based on the date alone; equal filters have equal dates, so they share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return DateTime.GetHashCode();
        }
    }
}
