/*
 * Keeps a named, ordered list of Highlight slots, each a color with optional text and column, and
 * fills blank slots instead of growing the list. A new set starts with ten blank slots.
 * AddHighlight writes a value into the first slot whose text is empty, and ClearAll blanks the
 * slots again. XmlRead and XmlWrite load and save the slots. Whenever SetHighlights or XmlRead
 * leaves the list empty, the ten defaults are appended, so there are slots to fill.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using NLog;

namespace Bellavex.LogParser
{
    /// <summary>    
    /// Highlight class containing a color and text to highlight     
    /// </summary>    
    /// <remarks>
    /// This class has no knowledge of the log file excpect for the column.    
    /// </remarks>    
    public class HighlightSet
    {
        /// <summary>
        /// Element name that XmlWrite emits and XmlRead looks for. A file without it reads as
        /// having no highlights, so the defaults are used.
        /// </summary>
        private static string NodeHighlights = "Highlights2";
        private static string NodeName = "Name";
        private List<Highlight> _highlights = new List<Highlight>();
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>    
        /// HighlightSet Default constructor.     
        /// </summary>    
        public HighlightSet()
        {
            Name = string.Empty;
            AddDefaults();
        }

        /// <summary>    
        /// HighlightSet copy constructor.     
        /// </summary>    
        /// <param name="from">Object to copy from</param>    
        public HighlightSet(HighlightSet from)
        {
            Name = from.Name;
            // Each Highlight is duplicated through its copy constructor, so editing the copy's
            // slots leaves the source untouched. No defaults are added here, so copying an empty
            // set gives an empty set.
            foreach (Highlight highlight in from._highlights)
            {
                _highlights.Add(new Highlight(highlight));
            }
        }

        public string Name { get; set; }

        public List<Highlight> CopyHighlights
        {
            get
            {
                // Returns new Highlight objects, so callers can edit the list and its entries
                // without changing this set.
                var highlights = new List<Highlight>();
                _highlights.ForEach(x => highlights.Add(new Highlight(x)));
                return highlights;
            }
        }
        public void ClearAll()
        {
            // Only text and column are blanked. Colors and the slot count stay, so every slot
            // becomes free again for AddHighlight.
            foreach (Highlight highlight in _highlights)
            {
                highlight.Text = "";
                highlight.Column = "";
            }
        }

        public void SetHighlights(List<Highlight> list)
        {
            // The caller's list object itself becomes the internal list, so later changes to it
            // show up here. An empty list gets the ten defaults appended into that same list.
            _highlights = list;
            if (_highlights.Count == 0)
            {
                AddDefaults();
            }
        }

        /// <summary>
        /// Add highlight.
        /// </summary>
        /// <param name="value">string</param>
        /// <param name="colName">string</param>
        /// <returns>true or false</returns>
        public bool AddHighlight(string value, string colName = "")
        {
            bool added = false;
            bool dup = false;
            // A null or empty value is never added and returns false.
            if (!string.IsNullOrEmpty(value))
            {
                Highlight newHighlight = null;
                // One pass does two jobs: it remembers the first blank slot, and it looks for a
                // filled slot with the same text, ignoring case and column. For slots "", "Error",
                // "", adding "error" finds a duplicate and returns false, while adding "Warn"
                // fills the first slot.
                foreach (Highlight highlight in _highlights)
                {
                    if (string.IsNullOrEmpty(highlight.Text))
                    {
                        if (newHighlight == null)
                        {
                            newHighlight = highlight;
                        }
                        continue;
                    }
                    if (string.Compare(highlight.Text, value, true) == 0)
                    {
                        dup = true;
                        break;
                    }
                }

                // When every slot already holds text, nothing is added and false is returned,
                // since the list is never extended here.
                if (dup == false && newHighlight != null)
                {
                    newHighlight.Text = value;
                    newHighlight.Column = colName;
                    added = true;
                }
            }

            return added;
        }

        /// <summary>
        /// Appends ten slots with empty text and column, so AddHighlight claims their colors in
        /// this order.
        /// </summary>
        private void AddDefaults()
        {
            // default highlights
            _highlights.Add(new Highlight(255, 255, 255, 128, "", ""));
            _highlights.Add(new Highlight(255, 128, 255, 128, "", ""));
            _highlights.Add(new Highlight(255, 128, 255, 255, "", ""));   // cyan
            _highlights.Add(new Highlight(255, 128, 128, 255, "", ""));
            _highlights.Add(new Highlight(255, 255, 128, 128, "", ""));
            _highlights.Add(new Highlight(255, 255, 255, 0, "", ""));
            _highlights.Add(new Highlight(255, 0, 255, 0, "", ""));       // green 
            _highlights.Add(new Highlight(255, 0, 128, 255, "", ""));
            _highlights.Add(new Highlight(255, 128, 0, 128, "", ""));     // purple
            _highlights.Add(new Highlight(255, 255, 0, 0, "", ""));

        }

        protected bool Equals(HighlightSet other)
        {
            // Sets are equal only with the same name and equal highlights at the same positions.
            // The per-index != uses Highlight equality on text, column and color, so reordered
            // slots compare unequal.
            if (other.Name != Name || other._highlights.Count != _highlights.Count)
            {
                return false;
            }
            for (int i = 0; i < _highlights.Count; i++)
            {
                if (other._highlights[i] != _highlights[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Test this object against another object.
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>true or false</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((HighlightSet)obj);
        }

        public override int GetHashCode()
        {
            // Built from name and count only. Equal sets always share both, so the hash agrees
            // with Equals.
            return String.Format("{0}-{1}", Name, _highlights.Count).GetHashCode();
        }

        public static bool operator ==(HighlightSet left, HighlightSet right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(HighlightSet left, HighlightSet right)
        {
            return !(left == right);
        }

        /// <summary>    
        /// Read XML file for highlight     
        /// </summary>    
        /// <param name="parentNode">XmlNode to read from</param>    
        public void XmlRead(XmlNode parentNode)
        {
            try
            {
                XmlNode highlightNode = null;
                Name = XmlHelper.FirstChildValue(parentNode, NodeName, Name);
                // Clearing first makes the file replace the current slots rather than merge with
                // them.
                _highlights.Clear();
                if ((highlightNode = parentNode.SelectSingleNode(NodeHighlights)) != null)
                {
                    foreach (XmlNode node in highlightNode)
                    {
                        var newHighlight = new Highlight();
                        // Each Highlight is added before it reads its node, so a slot is kept even
                        // when its own read stops partway.
                        _highlights.Add(newHighlight);
                        newHighlight.XmlRead(node);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred processing config file: " + ex);
            }

            try
            {
                // Kept outside the first try so the defaults still fill the list when reading
                // threw or found no highlights element.
                if (_highlights.Count == 0)
                {
                    AddDefaults();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred adding default highlight list. Error: " + ex.Message);
            }
        }

        /// <summary>    
        /// Write XML file for highlight.     
        /// </summary>    
        /// <param name="textWriter">Text file writer object</param>    
        public void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                // Writes Name and then one Highlight element per slot inside the highlights
                // element, the layout XmlRead reads back from one parent node.
                XmlHelper.AddNode(textWriter, NodeName, Name);

                textWriter.WriteStartElement(NodeHighlights);
                foreach (var highlight in _highlights)
                {
                    highlight.XmlWrite(textWriter);
                }
                textWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred saving config file: " + ex);
            }
        }
    }
}
