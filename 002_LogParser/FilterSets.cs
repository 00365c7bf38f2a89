/*
 * Keeps a list of named filter sets with lookup, replace and remove by name. Every replace or
 * remove calls AppConfig.Instance.XmlWrite. Lookup matches names case-sensitively, while replace
 * and remove match case-insensitively. Equality compares the lists element by element, in order.
 */
using System.Collections.Generic;

namespace Bellavex.LogParser
{
    public class FilterSets<T> : IFilterSets
    {
        public FilterSets()
        {
            FilterSetList = new List<IFilterSet>();
        }

        public List<IFilterSet> FilterSetList { get; set; }

        /// <summary>
        /// Returns the first set whose name matches exactly, including case, or null when none
        /// does.
        /// </summary>
        public IFilterSet GetFilterSet(string filterSetName)
        {
            IFilterSet filterSetActive = null;
            foreach (var filterSet in FilterSetList)
            {
                if (filterSet.Name == filterSetName)
                {
                    filterSetActive = filterSet;
                    break;
                }
            }
            return filterSetActive;
        }

        /// <summary>
        /// Any set with the same name in a different case is removed first. The list then gets the
        /// result of Copy rather than the passed instance. The config is written once inside
        /// RemoveFilterSet and again here after the add.
        /// </summary>
        public void SetFilterSet(IFilterSet filterSet)
        {
            RemoveFilterSet(filterSet.Name);

            FilterSetList.Add(filterSet.Copy());

            AppConfig.Instance.XmlWrite();
        }

        public void RemoveFilterSet(string filterSetName)
        {
            // Walking backwards lets matching entries be removed without skipping the element
            // after each removal; every case-insensitive match is removed, not just the first.
            for (var i = FilterSetList.Count - 1; i >= 0; i--)
            {
                var filterSet = FilterSetList[i];
                if (string.Compare(filterSet.Name, filterSetName, true) == 0)
                {
                    FilterSetList.Remove(filterSet);
                }
            }

            AppConfig.Instance.XmlWrite();
        }

        /// <summary>
        /// Sets are compared by position, so the same sets in a different order are unequal.
        /// </summary>
        protected bool Equals(FilterSets<T> other)
        {
            var isEqual = true;
            if (FilterSetList.Count != other.FilterSetList.Count)
                return false;
            for (var i = 0; i < FilterSetList.Count; i++)
            {
                if (!FilterSetList[i].Equals(other.FilterSetList[i]))
                    return false;
            }
            return isEqual;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((FilterSets<T>)obj);
        }

        /// <summary>
        /// The count is consistent with Equals, since equal collections always have the same
        /// length.
        /// </summary>
        public override int GetHashCode()
        {
            return FilterSetList.Count;
        }

        public static bool operator ==(FilterSets<T> left, FilterSets<T> right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(FilterSets<T> left, FilterSets<T> right)
        {
            return !(left == right);
        }
    }
}
