using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using NLog;

namespace Bellavex.LogParser
{
    /// <summary>
    /// This class contains one or more Filters
    /// Typically, the class will be used to hold enabled or disable filters
    /// </summary>
    public class FilterSet : IFilterSet, IEnumerable
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        private const string NodeName = "Name";
        private const string NodeType = "FilterType";
        private const string NodeFilterList = "FilterList";
        private const string NodeFilter = "Filter";

        /// <summary>
        /// Order matters: IsLogLineIncluded evaluates filters in list order.
        /// </summary>
        private List<Filter> _filters = new List<Filter>(); // array of filters for a given config

        #region constructors

        /// <summary>
        /// FilterSet constructor
        /// </summary>      
        public FilterSet()
        {
            Name = string.Empty;
        }

        /// <summary>
        /// FilterSet copy constructor
        /// </summary>
        /// <param name="filterSet">FilterSet to copy</param>
        public FilterSet(FilterSet filterSet)
        {
            // Filters go through Add, so duplicates and obsolete date filters are dropped. Filter
            // objects are shared with the source set, not cloned.
            Name = filterSet.Name;
            foreach (Filter filter in filterSet._filters)
            {
                Add(filter);
            }
        }

        /// <summary>
        /// True when any filter of any type is present.
        /// </summary>
        public bool FilterApplied
        {
            get
            {
                if (_filters.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        public int FilterCount
        {
            get { return _filters.Count; }
        }

        #endregion

        #region properties

        public string Name { get; set; }

        #endregion

        #region standard functions

        public IEnumerator GetEnumerator()
        {
            return _filters.GetEnumerator();
        }

        public void Clear()
        {
            _filters.Clear();
        }

        public IFilterSet Copy()
        {
            return new FilterSet(this);
        }

        /// <summary>    
        /// Add a new filter. In the case of Date/Time filters,
        /// only one of this type of filter is allowed.  If once already exists,
        /// then the old one is removed.
        /// </summary>    
        /// <param name="filterToAdd">Filter</param>    
        /// <returns>bool</returns>    
        public bool Add(Filter filterToAdd)
        {
            // Returns true when the filter was appended and false when an equal one already
            // exists. The loop must break right after RemoveObsoleteDateFilter removes an item,
            // because continuing a foreach over a modified List throws InvalidOperationException.
            bool found = false;
            foreach (Filter filterToCheck in _filters)
            {
                if (filterToCheck.Equals(filterToAdd))
                {
                    found = true;
                    break;
                }

                // if this is a new date filter, make sure if an earlier one already exists - if so remove it
                if (RemoveObsoleteDateFilter(filterToAdd, filterToCheck))
                {
                    found = false; 
                    break;
                }
            }

            if (found == false)
            {
                _filters.Add(filterToAdd);
            }

            return !found;
        }

        /// <summary>
        /// Applies only when both filters are FilterDate. Example: existing &gt;= 10:00 and new
        /// &gt;= 12:00 gives IsObsolete true, so the existing filter is removed and the new one is
        /// added.
        /// </summary>
        private bool RemoveObsoleteDateFilter(Filter filterToAdd, Filter filterToCheck)
        {
            // if this is a new date filter, make sure if an earlier one already exists - if so remove it
            FilterDate dateFilterToAdd = filterToAdd as FilterDate;
            FilterDate dateFilterToCheck = filterToCheck as FilterDate;

            if (dateFilterToAdd == null || dateFilterToCheck == null)
            {
                // if one of the filters isn't a date to date compare, then not obsolete
                return false;
            }

            if (dateFilterToCheck.IsObsolete(dateFilterToAdd))
            {
                _filters.Remove(dateFilterToCheck);
                return true;
            }
            return false;
        }

        /// <summary>    
        /// Remove a specific filter.
        /// </summary>    
        /// <param name="filter">Filter</param>    
        /// <returns>bool</returns>    
        public bool Remove(Filter filter)
        {
            // Removes every equal entry. The index advances only when nothing was removed, because
            // a removal shifts the next element into slot i.
            bool removed = false;
            int i = 0;

            while (i < _filters.Count)
            {
                Filter checkFilter = _filters[i];
                bool restartCount = false;
                if (filter.Equals(checkFilter))
                {
                    restartCount = true;
                    removed = true;
                    _filters.Remove(checkFilter);
                }

                if (restartCount == false)
                {
                    i++;
                }
            }
            return removed;
        }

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

        #endregion

        private bool DoesMultiLineFilterHideTheLine(ILines logLines, IParserDefinition def, ILine line)
        {
            return false;
        }

        /// <summary>
        /// For Contains and Equal, one matching column is enough. For the other compare types,
        /// every column must match, and checking stops at the first failure.
        /// </summary>
        private bool ValidateUsingFilterAgainstAllColumns(ILines logLines, ILine line, Filter filter, int columns)
        {
            bool match = true;
            for (int i = 0; i < columns; i++)
            {
                match = filter.TestValue(logLines, line, i);
                if (filter.Compare == Filter.CompareTypes.Contains
                    || filter.Compare == Filter.CompareTypes.Equal)
                {
                    if (match == false)
                    {
                        continue;
                    }
                    break; // match, so don't check if other columns also match
                }

                if (match == false)
                {
                    // stop checking if one of the columns doesn't match            
                    break;
                }
            }
            return match;
        }

        private bool ValidateUsingFilter(ILines logLines, ILine line, Filter filter)
        {
            bool match = true;
            // At least one column is assumed, so a definition without columns still tests column
            // 0.
            int columns = logLines.ParserDef.Columns.Columns.Count > 0 ? logLines.ParserDef.Columns.Columns.Count : 1;

            // A filter aimed beyond the last column never matches.
            if (filter.Column >= columns)
            {
                return false;
            }

            if (filter.Column == -1)
            {
                match = ValidateUsingFilterAgainstAllColumns(logLines, line, filter, columns);
            }
            else
            {
                match = filter.TestValue(logLines, line, filter.Column);
            }

            return match;
        }

        #region operator overloads

        /// <summary>
        /// Returns whether or not the given line passes the specified filters
        /// </summary>
        /// <param name="logLines">The lines being worked with from the log file</param>
        /// <param name="def">Log file parser definition object</param>
        /// <param name="line">The log file row object to check</param>
        /// <param name="dateTimeFormat">Date time format</param>
        /// <returns>true or false</returns>
        public bool IsLogLineIncluded(ILines logLines, IParserDefinition def, ILine line, string dateTimeFormat)
        {
            if (DoesMultiLineFilterHideTheLine(logLines, def, line) == true)
            {
                return false;
            }

            // Filters run in list order, and an empty set includes every line. A failing And
            // filter excludes the line at once. After an Or filter matches, the remaining filters
            // are skipped. If any Or filter was seen but none matched, the line is excluded.
            // Example: [A And, B Or, C Or] with A pass, B fail, C pass is included; with A failing
            // it is excluded before B and C run.
            bool orFilterMatch = false;
            bool previousFilterWasOr = false;
            bool match = true;
            foreach (Filter filter in _filters)
            {
                // Recorded before the skip below, so an Or filter seen after a match still counts.
                if (filter.AndOr == Filter.AndOrTypes.Or)
                {
                    previousFilterWasOr = true;
                }

                if (orFilterMatch == true)
                {
                    continue;
                }

                match = ValidateUsingFilter(logLines, line, filter);
                
                if (match == false && filter.AndOr == Filter.AndOrTypes.And)
                {
                    break;
                }

                if (match == true && filter.AndOr == Filter.AndOrTypes.Or)
                {
                    orFilterMatch = true;
                    continue;
                }
            }

            if (previousFilterWasOr == true && orFilterMatch == false)
            {
                match = false;
            }
            return match;
        }

        /// <summary>
        /// TestFilter the other filter.
        /// </summary>
        /// <param name="other">FilterSet to compare</param>
        /// <returns>true or false</returns>
        protected bool Equals(FilterSet other)
        {
            // Order-insensitive: equal when the names and counts match and each of the other set's
            // filters is found here.
            bool isEqual = false;
            if (other.Name == Name && other._filters.Count == _filters.Count)
            {
                isEqual = true;
                foreach (Filter filter in other._filters)
                {
                    if (Find(filter))
                    {
                        continue;
                    }
                    isEqual = false;
                    break;
                }
            }

            return isEqual;
        }

        /// <summary>
        /// TestFilter to another object.
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns>true or false</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((FilterSet)obj);
        }

        /// <summary>
        /// Return hashcode for this object.
        /// </summary>
        /// <returns>Return hashcode</returns>
        public override int GetHashCode()
        {
            // Summing gives the same hash regardless of order, which matches the order-insensitive
            // Equals.
            int hashCode = 0;

            foreach (Filter filter in _filters)
            {
                hashCode += filter.GetHashCode();
            }
            return hashCode;
        }

        /// <summary>
        /// The static object.Equals handles null on either side.
        /// </summary>
        public static bool operator ==(FilterSet left, FilterSet right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(FilterSet left, FilterSet right)
        {
            return !(left == right);
        }
        #endregion

        #region XmlReadWrite

        public void XmlRead(XmlNode parentNode)
        {
            try
            {
                // Existing filters are replaced, not merged.
                Name = XmlHelper.FirstChildValue(parentNode, NodeName, Name);

                _filters.Clear();
                XmlNode filterNodes = parentNode.SelectSingleNode(NodeFilterList);
                if (filterNodes != null)
                {
                    // Nodes bypass Add, so duplicates and overlapping date filters load exactly as
                    // stored. Unrecognised FilterType values are skipped.
                    foreach (XmlNode node in filterNodes)
                    {
                        string type = string.Empty;
                        XmlHelper.FirstChildValue(node, NodeType, ref type);
                        // Matching uses the class name written by XmlWrite, so renaming
                        // FilterString or FilterDate orphans saved filters.
                        if (type == typeof(FilterString).Name)
                        {
                            var newFilterString = new FilterString();
                            newFilterString.XmlRead(node);
                            _filters.Add(newFilterString);
                        }
                        else if (type == typeof(FilterDate).Name)
                        {
                            var newFilterDate = new FilterDate();
                            newFilterDate.XmlRead(node);
                            _filters.Add(newFilterDate);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred processing config file: " + ex);
            }
        }

        public void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                XmlHelper.AddNode(textWriter, NodeName, Name);
                textWriter.WriteStartElement(NodeFilterList);
                foreach (var filter in _filters)
                {
                    textWriter.WriteStartElement(NodeFilter);
                    // FilterType is written first so XmlRead can choose the class before reading
                    // that class's own fields.
                    XmlHelper.AddNode(textWriter, NodeType, filter.GetType().Name);
                    filter.XmlWrite(textWriter);
                    textWriter.WriteEndElement();
                }
                textWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred saving config file: " + ex);
            }
        }

        #endregion
    }
}
