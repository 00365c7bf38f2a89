/*
 * Stores named highlight sets and persists the configuration through AppConfig.Instance.XmlWrite
 * on every replace or remove. Lookup matches names case-sensitively, while replace and remove
 * ignore case. Equality compares the two lists position by position.
 */
using System;
using System.Collections.Generic;

namespace Bellavex.LogParser
{
    public class HighlightSets
    {
        private List<HighlightSet> _highlightsSetList = new List<HighlightSet>();

        /// <summary>
        /// Returns the first set whose name matches exactly, including case, or null when none
        /// does.
        /// </summary>
        public HighlightSet GetHighlightSet(string highlightSetName)
        {
            foreach (var highlightSet in _highlightsSetList)
            {
                if (highlightSet.Name == highlightSetName)
                    return highlightSet;
            }
            return null;
        }

        public List<HighlightSet> HighlightsSetList { get { return _highlightsSetList; } }

        /// <summary>
        /// Removes any same-named set, ignoring case, and then adds a new HighlightSet built from
        /// the argument rather than the argument itself. The config is written in both steps.
        /// </summary>
        public void SetHighlightSet(HighlightSet highlightSet)
        {
            RemoveHighlightSet(highlightSet.Name);

            _highlightsSetList.Add(new HighlightSet(highlightSet));

            AppConfig.Instance.XmlWrite();
        }

        public void RemoveHighlightSet(string highlightSetName)
        {
            // Iterates from the end so removals do not shift entries that are still to be checked;
            // every case-insensitive match is removed.
            for (var i = _highlightsSetList.Count - 1; i >= 0; i--)
            {
                var highlightSet = _highlightsSetList[i];
                if (string.Compare(highlightSet.Name, highlightSetName, true) == 0)
                {
                    _highlightsSetList.Remove(highlightSet);
                }
            }

            AppConfig.Instance.XmlWrite();
        }

        /// <summary>
        /// Lists of different lengths are unequal at once; otherwise entries are compared in order
        /// with HighlightSet's != operator.
        /// </summary>
        protected bool Equals(HighlightSets other)
        {
            var isEqual = true;
            if (HighlightsSetList.Count != other.HighlightsSetList.Count)
                return false;
            for (var i = 0; i < HighlightsSetList.Count; i++)
            {
                if (HighlightsSetList[i] != other.HighlightsSetList[i])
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
            return Equals((HighlightSets)obj);
        }

        /// <summary>
        /// Uses object's default hash rather than anything derived from the list contents.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(HighlightSets left, HighlightSets right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(HighlightSets left, HighlightSets right)
        {
            return !(left == right);
        }
    }
}
