/*
 * Serves as the base for log line filters, holding the target column, a comparison type and how
 * the filter joins its neighbours. Subclasses supply TestValue and extend XmlRead and XmlWrite
 * with their own nodes, calling the base versions for these three fields. Equality compares only
 * these three fields and also requires matching runtime types.
 */
using System;
using System.Xml;
using NLog;

namespace Bellavex.LogParser
{
    public abstract class Filter
    {
        public enum AndOrTypes
        {
            Unknown,
            And,
            Or
        }

        public enum CompareTypes
        {
            Unknown,
            Equal,
            NotEqual,
            Contains,
            NotContains,
            GreaterThan,
            GreaterThanEqual,
            LessThan,
            LessThanEqual
        }

        /// <summary>
        /// A single logger is shared by every filter subclass so that read and write failures are
        /// reported instead of thrown.
        /// </summary>
        protected static Logger _logger = LogManager.GetCurrentClassLogger();

        private const string NodeColumn = "Column";
        private const string NodeCompare = "Compare";
        private const string NodeAndOr = "AndOr";

        public Filter()
            : this(-1, CompareTypes.Unknown, AndOrTypes.Unknown)
        {
        }

        public Filter(int column, CompareTypes compare, AndOrTypes andOr)
        {
            Column = column;
            Compare = compare;
            AndOr = andOr;
        }

        public int Column { get; private set; }

        public CompareTypes Compare { get; private set; }

        public AndOrTypes AndOr { get; private set; }

        /// <summary>
        /// Gives the short symbol for each comparison, with "&lt;&gt;" meaning contains; Unknown
        /// and any other value give an empty string.
        /// </summary>
        public static string CompareTypeAsString(CompareTypes type)
        {
            switch (type)
            {
                case CompareTypes.Equal:
                    return "=";
                case CompareTypes.NotEqual:
                    return "!=";
                case CompareTypes.Contains:
                    return "<>";
                case CompareTypes.NotContains:
                    return "!<>";
                case CompareTypes.GreaterThan:
                    return ">";
                case CompareTypes.GreaterThanEqual:
                    return ">=";
                case CompareTypes.LessThan:
                    return "<";
                case CompareTypes.LessThanEqual:
                    return "<=";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Two objects of different concrete types are never equal here, even when their Column,
        /// Compare and AndOr values match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;

            var value = obj as Filter;
            return this == value;
        }

        /// <summary>
        /// Two nulls count as equal, and a single null is unequal to anything. Otherwise only
        /// Column, Compare and AndOr are compared.
        /// </summary>
        public static bool operator ==(Filter left, Filter right)
        {
            var result = false;
            if (ReferenceEquals(left, null) && ReferenceEquals(right, null))
                result = true;
            else if (!ReferenceEquals(left, null) && !ReferenceEquals(right, null) && left.Column == right.Column &&
                left.Compare == right.Compare && left.AndOr == right.AndOr)
                result = true;
            return result;
        }

        public static bool operator !=(Filter left, Filter right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Combines only fields used by equality, so equal filters hash alike. For example, column
        /// 2 with Equal (value 1) gives 2, and any Unknown comparison gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Column * (int)Compare;
        }

        public virtual void XmlRead(XmlNode parentNode)
        {
            try
            {
                // The enum fields are read as integers and then cast. A cast from int to an enum
                // does not check the range, so an unexpected number in the file becomes an unnamed
                // enum value.
                var andOrType = 0;
                var compareType = 0;
                Column = XmlHelper.FirstChildValue(parentNode, NodeColumn, Column);
                XmlHelper.FirstChildValue(parentNode, NodeCompare, ref compareType);
                XmlHelper.FirstChildValue(parentNode, NodeAndOr, ref andOrType);

                Compare = (CompareTypes)compareType;
                AndOr = (AndOrTypes)andOrType;
            }
            catch (Exception ex)
            {
                // A failure is logged and not rethrown, so fields read before the failure keep
                // their new values and the rest keep their old ones.
                _logger.Error("Error occurred processing config file: " + ex.ToString());
            }
        }

        /// <summary>
        /// Enums are written as their integer codes, matching the integer read in XmlRead.
        /// </summary>
        public virtual void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                XmlHelper.AddNode(textWriter, NodeColumn, Column.ToString());
                XmlHelper.AddNode(textWriter, NodeCompare, ((int)Compare).ToString());
                XmlHelper.AddNode(textWriter, NodeAndOr, ((int)AndOr).ToString());
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred saving config file: " + ex.ToString());
            }
        }

        /// <summary>
        /// Decides whether a line passes this filter; columnIndex picks the column to test for
        /// subclasses that use one.
        /// </summary>
        public abstract bool TestValue(ILines logLines, ILine line, int columnIndex);
    }
}
