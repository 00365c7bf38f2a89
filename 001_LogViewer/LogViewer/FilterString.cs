/*
 * Filters rows by comparing a column's text with a fixed string, optionally ignoring case.
 * Contains and NotContains compare as a substring, and every other comparison compares the whole
 * value.
 */
namespace TelsaRio.LogViewer
{
    public class FilterString : Filter
    {
        private string m_value = "";
        bool m_ignoreCase = true;

        public FilterString(int column, string value, Filter.CompareTypes compare, Filter.AndOrTypes groupBy, bool ignoreCase) : base(column, compare, groupBy)
        {
            this.m_value = value;
            this.m_ignoreCase = ignoreCase;
        }

        public string Value
        {
            get { return m_value; }
        }

        public bool IgnoreCase
        {
            get { return m_ignoreCase; }
        }

        /// <summary>
        /// Works in two steps: first decide whether the text matches Value, then map that to the
        /// comparison. Only Contains and Equal return the match itself; every other type, the
        /// ordering ones included, returns its opposite.
        /// </summary>
        public override bool TestString(string testValue, string dateTimeFormat)
        {
            bool bMatch = false;
            bool wholeWord = (Compare == Filter.CompareTypes.Contains || Compare == Filter.CompareTypes.NotContains) ? false : true;
            // An empty Value matches only an empty text, whatever the mode.
            if (Value.Length == 0)
            {
                if (testValue.Length == 0)
                {
                    bMatch = true;
                }
            }
            else
            {
                // A whole-value match needs equal lengths, so differing lengths are rejected
                // without calling StringHelper.Find. Example: Equal "INFO" against "INFO2" has
                // lengths 4 and 5, so there is no match; Equal returns false and NotEqual true.
                if (wholeWord && testValue.Length != Value.Length)
                {
                    bMatch = false;
                }
                else
                {
                    bMatch = StringHelper.Find(testValue, Value, IgnoreCase, wholeWord);
                }
            }

            bool bReturn = false;
            if (bMatch)
            {
                bReturn = (Compare == Filter.CompareTypes.Contains || Compare == Filter.CompareTypes.Equal) ? true : false;
            }
            else
            {
                bReturn = (Compare == Filter.CompareTypes.Contains || Compare == Filter.CompareTypes.Equal) ? false : true;
            }
            return bReturn;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;
            FilterString f = (FilterString)obj;
            return (this == f);
        }

        public static bool operator ==(FilterString left, FilterString right)
        {
            if (((object)left == null) && ((object)right == null))
            {
                return true;
            }
            else if (((object)left != null) && ((object)right != null))
            {
                if (((Filter)left == (Filter)right) && (left.m_value == right.m_value) && (left.m_ignoreCase == right.m_ignoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool operator !=(FilterString left, FilterString right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Uses Value alone; equal filters share Value and so the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}
