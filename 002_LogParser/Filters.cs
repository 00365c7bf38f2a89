/*
 * Holds an ordered set of log-line filters and decides whether a parsed line passes them. Add
 * rejects a filter equal to one already held, and lets a new date filter replace an existing date
 * filter that it makes obsolete. Remove deletes every equal filter. IsLogLineIncluded tests the
 * line's column values against the filters: every non-Or filter must pass, and when any Or filter
 * exists, at least one Or filter must pass. Equality and the hash code ignore filter order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Bellavex.LogParser
{
    public class Filters : IEnumerable
    {
        private List<Filter> _filters = new List<Filter>();

        public Filters()
        {
        }

        /// <summary>
        /// Copies by calling Add for each filter, so the copy holds the same Filter objects and
        /// goes through the same duplicate checks.
        /// </summary>
        public Filters(Filters filters)
        {
            foreach (Filter f in filters._filters)
            {
                this.Add(f);
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _filters.GetEnumerator();
        }

        /// <summary>
        /// Clear all filters
        /// </summary>
        public void Clear()
        {
            _filters.Clear();
        }

        /// <summary>
        /// Add the filter to the collection. Do not allow two filters for the same column
        /// </summary>
        public bool Add(Filter filter)
        {
            bool found = false;
            FilterDate fd = filter as FilterDate; // detect whether it's a date filter; we may do special processing later
            foreach (Filter f in _filters)
            {
                // If an equal filter is already held, nothing is added and false is returned.
                if (f.Equals(filter))
                {
                    found = true;
                    break;
                }
				if (fd != null)   // check whether there's already a dateTime filter in for the same column (make it obsolete)
				{
					FilterDate fd1 = f as FilterDate;
					if (fd1 != null && fd1.IsObsolete(fd))
					{
						// The break right after removal means the foreach never advances over the
						// changed list; the new date filter is then added in place of the obsolete
						// one.
						_filters.Remove(fd1);
						found = false;
						break;
					}
				}
            }
            if (found == false)
                _filters.Add(filter);
            // True when the filter was added, including when it replaced an obsolete date filter.
            return !found;
        }

        /// <summary>
        /// Remove all (identical) filters that exist for the column.
        /// </summary>
        public bool Remove(Filter filter)
        {
            bool found = false;
            // The index advances only when nothing was removed, because a removal shifts the next
            // element into slot i. For example, with [A, A, B] and filter A, slot 0 is checked
            // three times and B is kept.
            for (int i = 0; i < _filters.Count;)
            {
                Filter f = _filters[i];
				bool removed = false;
                if (filter.Equals(f))
                {
					removed = true;
                    found = true;
                    _filters.Remove(f);
                }
				if (removed == false)
    				i++;
            }
            return found;
        }
        
        /// <summary>
        /// Find the filter
        /// </summary>
        private bool Find(Filter filter)
        {
            bool found = false;
            for (int i = 0; i < _filters.Count; i++)
            {
                if (filter.Equals(_filters[i]))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Returns true when the line passes; with no filters it returns true.
        /// </summary>
        public bool IsLogLineIncluded(Config logConfig, LogLine line, string dateTimeFormat)
        {
            bool found = false; // found at least one filter
            bool foundOr = false;  // there's at least one OR filter
            bool ok=true;
            List<string> list = line.ColumnValues;

            foreach (Filter f in _filters)
            {
                // ok is reset for each filter, so an Or filter skipped below leaves ok true
                // instead of keeping an earlier failure.
                ok = true;

                if (f.AndOr == Filter.AndOrTypes.Or)
                    foundOr = true;
                // Once one Or filter has passed, later Or filters are not tested.
                if (f.AndOr == Filter.AndOrTypes.Or && found == true)
                    continue;
                // Column -1 tests every column value. Contains and Equal pass if any column
                // matches; other compare types pass only if all columns do. A line with no columns
                // leaves ok true.
                if (f.Column == -1)
                {
                    for (int k = 0; k < list.Count; k++)
                    {
                        ok = f.TestString(list[k], dateTimeFormat);
                        if (f.Compare == Filter.CompareTypes.Contains || f.Compare == Filter.CompareTypes.Equal)
                        {
                            if (ok)
                                break;
                        }
                        else
                        {
                            if (!ok)
                                break; // break at any contains condition that is false
                        }
                    }
                }
                else if (f.Column >= list.Count)
                {
                    // A column past the end of the line counts as an empty string for string
                    // filters; any other filter fails on it.
                    if (f is FilterString)
                        ok = f.TestString("", dateTimeFormat);
                    else
                        ok = false;
                }
                else
                    ok = f.TestString(list[f.Column], dateTimeFormat);

                // A failing Or filter is tolerated; a failing non-Or filter ends the loop with ok
                // false, which rejects the line.
                if (ok == false)
                {
                    if (f.AndOr == Filter.AndOrTypes.Or)
                        continue;
                    else
                        break;
                }
                else
                {
                    if (f.AndOr == Filter.AndOrTypes.Or)
                        found = true;
                }
            }
            // For example, with filters [A And, B Or, C Or], if A passes, B fails and C passes,
            // found is true and the line is included; if C also failed, this line rejects it.
            if (foundOr && !found)
                ok = false;
            return ok;
        }

        public bool FilterApplied 
        {
            get
            {
                if (_filters.Count > 0)
                    return true;
                else
                    return false;
            }
        }


        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;
            if (this.GetType() != obj.GetType())
                return false;
            Filters right = obj as Filters;
            // Defers to operator ==, which compares contents.
            return this == right;
        }

        public static bool operator ==(Filters left, Filters right)
        {
            bool equal = false;
            if (((Object)left == null) && ((Object)right == null))
            {
                equal = true;
            }
            else if (((Object)left != null) && ((Object)right != null))
            {
                // Equal counts, plus each left filter being found in right, make the comparison
                // independent of order.
                if (left._filters.Count == right._filters.Count)
                {
                    equal = true;
                    foreach (Filter f in left._filters)
                    {
                        if (right.Find(f) == false)
                        {
                            equal = false;
                            break;
                        }
                    }
                }
            }
            return equal;
        }

        public static bool operator !=(Filters left, Filters right)
        {
            return !(left == right);
        }
        
        public override int GetHashCode()
        {
            int hashCode = 0;
            foreach (Filter f in _filters)
            {
                // Summing keeps the hash independent of filter order, which matches the order-free
                // equality.
                hashCode += f.GetHashCode();
            }
            return hashCode;
        }

    }
}
