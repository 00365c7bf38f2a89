/*
 * Abstract base for row filters: each filter names a column index, a comparison and how it
 * combines with others (And or Or), and subclasses decide matches in TestString. Equality compares
 * these three fields, and the subclasses extend it with their own values.
 */
namespace TelsaRio.LogViewer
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

        private CompareTypes _compare;
        private AndOrTypes _andOr;
        private int _column = -1;
        
        public Filter(int column, CompareTypes compare, AndOrTypes andOr)
        {
            _column = column;
            _compare = compare;
            _andOr = andOr;
        }

        public int Column
        {
            get { return _column; }
        }

        public CompareTypes Compare
        {
            get { return _compare; }
        }

        public AndOrTypes AndOr
        {
            get { return _andOr; }
        }

        /// <summary>
        /// The base version matches nothing; FilterDate and FilterString override it.
        /// </summary>
        public virtual bool TestString(string testValue, string dateTimeFormat)
        {
            return false;
        }

        /// <summary>
        /// Requires the exact same runtime type, so a FilterDate never equals a FilterString with
        /// the same column and comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;
            Filter f = obj as Filter;
            return (this == f);
        }

        /// <summary>
        /// Compares field by field, not by reference; two nulls are equal and a null never equals a
        /// non-null.
        /// </summary>
        public static bool operator ==(Filter left, Filter right)
        {
            bool bEqual = false;
            if (((object)left == null) && ((object)right == null))
            {
                bEqual = true;
            }
            else if (((object)left != null) && ((object)right != null))
            {
                if (left._column == right._column && left._compare == right._compare && left._andOr == right._andOr)
                {
                    bEqual = true;
                }
            }
            return bEqual;
        }

        public static bool operator !=(Filter left, Filter right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Product of column and comparison. Equal filters share both fields and so the same hash,
        /// and every filter with CompareTypes.Unknown hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return _column * (int)_compare;
        }
    }
}
