/*
 * Tests one column of a log line against a text value, with optional case-insensitivity. Equal and
 * NotEqual require the whole trimmed column to match, while Contains and NotContains search within
 * it. The outcome of the match is then turned into the filter result according to the comparison
 * type. Equality, hashing and XML storage add Value and IgnoreCase to the base fields.
 */
using System;
using System.Xml;

namespace Bellavex.LogParser
{
    public class FilterString : Filter
    {
        private static string NodeIgnoreCase = "IgnoreCase";
        private static string NodeValue = "Value";


        /// <summary>
        /// Chains to the base default, which leaves Column at -1 and both enums at Unknown, with an
        /// empty value and case-insensitive matching.
        /// </summary>
        public FilterString()
        {
            Value = string.Empty;
            IgnoreCase = true;
        }

        public FilterString(int column, string value, CompareTypes compare, AndOrTypes andOr, bool ignoreCase)
            : base(column, compare, andOr)
        {
            Value = value;
            IgnoreCase = ignoreCase;
        }

        public string Value { get; private set; }

        public bool IgnoreCase { get; private set; }

        public override bool TestValue(ILines logLines, ILine line, int columnIndex)
        {
            // Trim note added to remove trailing spaces from log files. Example:
            // 10-11-2012  15:46:00,"CP,1071,          CCS,APR 3393, VERB,OS" -- When parsing columns, there are spaces following the VERB Column. Trim() will remove those and not effect normal/expected use
            string columnValue = line.ColumnValue(logLines, columnIndex).Trim();

            // Compare
            bool wholeWord = !(Compare == CompareTypes.Contains || (Compare == CompareTypes.NotContains));
            // A match passes only for Contains and Equal. Every other type, including the
            // greater-than and less-than ones, passes exactly when there is no match.
            if (IsThereAMatch(columnValue, wholeWord))
            {
                if (Compare == CompareTypes.Contains || Compare == CompareTypes.Equal)
                    return true;
                return false;
            }
            else
            {
                // No match fails for Contains and Equal and falls through to true for all other
                // comparison types.
                if (Compare == CompareTypes.Contains || Compare == CompareTypes.Equal)
                    return false;
            }


            return true;
        }

        private bool IsThereAMatch(string columnValue, bool wholeWord)
        {
            // An empty filter value matches only an empty, already trimmed column, instead of
            // being handed to the search.
            if (Value.Length == 0)
            {
                return columnValue.Length == 0;
            }

            // When whole-value matching is required, a length difference rejects the column before
            // the search. For example, Value "ERR" with Equal against "ERROR" compares 3 with 5
            // and fails.
            if (wholeWord && columnValue.Length != Value.Length)
                return false;

            return StringHelper.Find(columnValue, Value, IgnoreCase, wholeWord);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;
            var value = (FilterString)obj;
            return this == value;
        }

        public static bool operator ==(FilterString left, FilterString right)
        {
            if (ReferenceEquals(left, null) && ReferenceEquals(right, null))
                return true;
            // The casts make this line call Filter's operator for the base fields. Without them it
            // would call this same operator again and recurse without end.
            if (!ReferenceEquals(left, null) && !ReferenceEquals(right, null) && ((Filter)left == (Filter)right) &&
                left.Value == right.Value &&
                left.IgnoreCase == right.IgnoreCase)
                return true;
            return false;
        }

        public static bool operator !=(FilterString left, FilterString right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Reads this class's nodes and then the base nodes, and each existing value serves as the
        /// default when its node is absent.
        /// </summary>
        public override void XmlRead(XmlNode parentNode)
        {
            try
            {
                IgnoreCase = XmlHelper.FirstChildValue(parentNode, NodeIgnoreCase, IgnoreCase);
                Value = XmlHelper.FirstChildValue(parentNode, NodeValue, Value);
                base.XmlRead(parentNode);
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred processing config file: " + ex.ToString());
            }
        }

        /// <summary>
        /// The case flag is written as 1 or 0, followed by the value text and then the base nodes,
        /// matching the read order.
        /// </summary>
        public override void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                XmlHelper.AddNode(textWriter, NodeIgnoreCase, IgnoreCase ? 1.ToString() : 0.ToString());
                XmlHelper.AddNode(textWriter, NodeValue, Value);

                base.XmlWrite(textWriter);
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred saving config file: " + ex.ToString());
            }
        }
    }
}
