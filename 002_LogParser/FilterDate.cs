/*
 * Filters lines by their parsed date-time against one inclusive bound, either on or after it or on
 * or before it. The bound direction also sets the base comparison type, and the column is always
 * -1 because the date comes from the whole line. Equality, hashing and XML storage look at the
 * date and the direction, and the XML methods add their nodes before the base fields.
 */
using System;
using System.Xml;

namespace Bellavex.LogParser
{
    public class FilterDate : Filter
    {
        private static string NodeGreaterOrEqual = "GreaterOrEqual";
        private static string NodeDateTime = "DateTime";

        /// <summary>
        /// Defaults to an on-or-after bound at DateTime's default value, with the And join.
        /// </summary>
        public FilterDate()
            : base(-1, CompareTypes.GreaterThanEqual, AndOrTypes.And)
        {
            GreaterOrEqual = true;
            DateTime = new DateTime();
        }

        public FilterDate(DateTime dateTime, bool greaterOrEqual)
            : base(-1, greaterOrEqual ? CompareTypes.GreaterThanEqual : CompareTypes.LessThanEqual, AndOrTypes.And)
        {
            // Copying through Ticks keeps the instant, but the resulting DateTime always has an
            // Unspecified Kind.
            DateTime = new DateTime(dateTime.Ticks);
            GreaterOrEqual = greaterOrEqual;
        }

        public DateTime DateTime { get; private set; }

        public bool GreaterOrEqual { get; private set; }

        public override bool TestValue(ILines logLines, ILine line, int columnIndex)
        {
            return TestDate(line.LineDateTime(logLines));
        }

        /// <summary>
        /// A line with no parseable date fails the filter in either direction. Both bounds are
        /// inclusive, so a line stamped exactly at DateTime passes.
        /// </summary>
        private bool TestDate(DateTime? testValue)
        {
            // Compare
            if (testValue == null)
                return false;

            if (GreaterOrEqual)
            {
                if (testValue >= DateTime)
                    return true;
            }
            else
            {
                if (testValue <= DateTime)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether this filter makes the input filter obsolete by covering the date range
        /// that the input filter includes.
        /// </summary>
        /// <param name="compare">The filter to compare too.</param>
        public bool IsObsolete(FilterDate compare)
        {
            // Filters with opposite directions never make each other obsolete. For on-or-after,
            // this filter at 10:00 covers one at 11:00 and returns true. Equal dates return false
            // in both directions.
            if (compare == null || GreaterOrEqual != compare.GreaterOrEqual)
                return false;
            if (GreaterOrEqual)
            {
                if (DateTime < compare.DateTime)
                    return true;
            }
            else
            {
                if (DateTime > compare.DateTime)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the date and the direction are compared. The base Column, Compare and AndOr fields
        /// take no part here.
        /// </summary>
        protected bool Equals(FilterDate other)
        {
            return other.DateTime == DateTime && other.GreaterOrEqual == GreaterOrEqual;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((FilterDate)obj);
        }

        /// <summary>
        /// Hashes only the date, which is consistent with Equals because equal filters share their
        /// date.
        /// </summary>
        public override int GetHashCode()
        {
            return DateTime.GetHashCode();
        }

        /// <summary>
        /// Calls the static object.Equals, which handles nulls and same references and then uses
        /// the Equals override above.
        /// </summary>
        public static bool operator ==(FilterDate left, FilterDate right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(FilterDate left, FilterDate right)
        {
            return !(left == right);
        }

        public override void XmlRead(XmlNode parentNode)
        {
            try
            {
                GreaterOrEqual = XmlHelper.FirstChildValue(parentNode, NodeGreaterOrEqual, GreaterOrEqual);
                // Ticks start at 0, and whatever value ends up here is rebuilt into a DateTime.
                long ticks = 0;
                XmlHelper.FirstChildValue(parentNode, NodeDateTime, ref ticks);
                DateTime = new DateTime(ticks);
                // The base read comes afterwards, so Compare is set from the file on its own and
                // is not recomputed from GreaterOrEqual.
                base.XmlRead(parentNode);
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred processing config file: " + ex.ToString());
            }

        }
        /// <summary>
        /// The direction is written as 1 or 0 and the bound as a tick count, followed by the base
        /// nodes, matching the read order.
        /// </summary>
        public override void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                XmlHelper.AddNode(textWriter, NodeGreaterOrEqual, GreaterOrEqual ? 1.ToString() : 0.ToString());
                XmlHelper.AddNode(textWriter, NodeDateTime, DateTime.Ticks.ToString());

                base.XmlWrite(textWriter);
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred saving config file: " + ex.ToString());
            }
        }
    }
}
