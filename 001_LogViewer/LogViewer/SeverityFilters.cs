/*
 * Keeps the list of severity entries used to recognize severity text and makes sure it is not left
 * empty: the constructor, SetSeverityFilters and XmlRead all fall back to a built-in set of 15
 * entries when the list has none. Lookups return the first matching entry, either by type or by
 * enabled text. The list is saved and loaded as a SeverityFilters element holding one
 * SeverityFilter element per entry.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using NLog;

namespace TelsaRio.LogViewer
{
    public class SeverityFilters
    {
        static string _nodeSeverityFilters = "SeverityFilters";

        static Logger _logger = LogManager.GetCurrentClassLogger();
        private List<SeverityFilter> _severityFilters = new List<SeverityFilter>();

        public SeverityFilters()
        {
            AddDefaults();
        }

        public List<SeverityFilter> SeverityFilterList
        {
            get { return _severityFilters; }
        }

        /// <summary>
        /// Takes the caller's list itself, not a copy; if it is empty, the defaults are added to
        /// that same list.
        /// </summary>
        public void SetSeverityFilters(List<SeverityFilter> list)
        {
            _severityFilters = list;
            AddDefaults();
        }
        
        /// <summary>
        /// Matches by type whether or not the entry is enabled; returns null when no entry has that
        /// type.
        /// </summary>
        public SeverityFilter GetSeverityFilter(SeverityFilter.SeverityTypes type)
        {
            SeverityFilter sf = null;
            foreach (SeverityFilter f in _severityFilters)
            {
                if (f.SeverityType == type)
                {
                    sf = f;
                    break;
                }
            }
            return sf;
        }

        /// <summary>
        /// Compares text ignoring case and skips disabled entries. With the defaults, "error" finds
        /// Error, while "ERROR2" finds nothing until Error2 is enabled. Returns null when nothing
        /// matches.
        /// </summary>
        public SeverityFilter GetSeverityFilter(string filterText)
        {
            SeverityFilter sf = null;
            foreach (SeverityFilter f in _severityFilters)
            {
                if (f.Enabled == true && String.Compare(filterText, f.Text, true) == 0)
                {
                    sf = f;
                    break;
                }
            }
            return sf;
        }

        /// <summary>
        /// Acts only on an empty list and never merges, so a list with any entries is left as it
        /// is. In the defaults the plain levels are enabled, while the numbered variants, Blank and
        /// Unknown are disabled.
        /// </summary>
        void AddDefaults()
        {
            if (_severityFilters.Count == 0)
            {
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Fatal, true, "FATAL"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Fatal2, false, "FATAL2"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Error, true, "ERROR"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Error2, false, "ERROR2"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Warning, true, "WARNING"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Warning2, false, "WARNING2"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Info, true, "INFO"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Info2, false, "INFO2"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Debug, true, "DEBUG"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Debug2, false, "DEBUG2"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Trace, true, "TRACE"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Trace2, false, "TRACE2"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Blank, false, ""));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Unknown, false, "UNKNOWN"));
                _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Unknown2, false, "UNKNOWN2"));
            }
        }

        /// <summary>
        /// Replaces the list with the entries under the SeverityFilters element. If that element is
        /// missing, or an exception reaches this method (as a null parentNode would cause), the
        /// list ends up empty and the defaults are restored.
        /// </summary>
        public void XmlRead(XmlNode parentNode)
        {
            try
            {
                XmlNode node = null;
                _severityFilters.Clear();
                if ((node = parentNode.SelectSingleNode(_nodeSeverityFilters)) != null)
                {
                    SeverityFilter sf;
                    foreach (XmlNode n in node)
                    {
                        sf = new SeverityFilter();
                        _severityFilters.Add(sf);
                        sf.XmlRead(n);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred processing config file: " + ex.ToString());
                _severityFilters.Clear();
            }

            // Kept in its own try block so the defaults are restored even after the read above
            // failed.
            try
            {
                AddDefaults();
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred processing config file: " + ex.ToString());
            }
        }

        /// <summary>
        /// Writes every entry, disabled ones included, so a later XmlRead restores the whole list.
        /// </summary>
        public void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                textWriter.WriteStartElement(_nodeSeverityFilters);
                foreach (SeverityFilter f in _severityFilters)
                {
                    f.XmlWrite(textWriter);
                }

                textWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred saving config file: " + ex.ToString());
            }
        }
    }
}
