/*
 * Keeps the list of highlight entries, each pairing a colour with a text to match, as a fixed set
 * of colour slots. A new instance, an empty list passed to SetHighlights, or a config read that
 * yields nothing is seeded with ten entries whose text is empty. AddHighlight never grows the
 * list; it writes text into the first empty slot. XmlRead and XmlWrite load and save the entries
 * under one parent element, delegating each entry to Highlight and logging errors instead of
 * throwing them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace TelsaRio.LogViewer
{
    public class Highlights
    {
        // ------------------------------------------------------------------
        #region Constructors
        public Highlights()
        {
            // Without this seeding AddHighlight would have no empty slot to fill and would always
            // return false.
            AddDefaults();
        }
        #endregion
        // ------------------------------------------------------------------
        #region Member Variables
        private List<Highlight> _highlights = new List<Highlight>();

        /// <summary>
        /// Element name used both to find the parent node on read and to write it on save.
        /// </summary>
        private static string _nodeHighlights = "Highlights";

        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion
        // ------------------------------------------------------------------
        #region Properties
        public List<Highlight> HighlightList { get { return _highlights; } }
        #endregion
        // ------------------------------------------------------------------
        #region Methods
        public void SetHighlights(List<Highlight> list)
        {
            // The caller's list becomes this instance's list, so later changes through either
            // reference are shared; a null list throws on the Count check below.
            _highlights = list;
            // Defaults are appended to the caller's list itself when it is empty.
            if (_highlights.Count == 0)
                AddDefaults();
        }

        /// <summary>
        /// Returns true only when value is non-empty, matches no existing text ignoring case, and
        /// an empty slot was free to take it.
        /// </summary>
        public bool AddHighlight(string value)
        {
            bool added = false;
            bool exists = false;
            if (!String.IsNullOrEmpty(value))
            {
                Highlight emptyHighlight = null;
                foreach (Highlight item in _highlights)
                {
                    if (!String.IsNullOrEmpty(item.Text))
                    {
                        // On a match the loop stops, and even an empty slot already found is not
                        // used, because exists blocks the assignment below. For example, with
                        // "error" stored, "ERROR" returns false.
                        if (String.Compare(item.Text, value, true) == 0)
                        {
                            exists = true;
                            break;
                        }
                    }
                    else if (emptyHighlight == null)
                        emptyHighlight = item;
                }

                // When every slot holds text the value is dropped and false is returned.
                if (!exists && emptyHighlight != null)
                {
                    emptyHighlight.Text = value;
                    added = true;
                }
            }
            return added;
        }

        private void AddDefaults()
        {
            // AddDefaults appends and does not clear, so callers only invoke it on an empty list
            // to end up with exactly ten entries.
            _highlights.Add(new Highlight(Color.FromArgb(255, 255, 255, 128), ""));
            _highlights.Add(new Highlight(Color.FromArgb(255, 128, 255, 128), ""));
            _highlights.Add(new Highlight(Color.FromArgb(255, 128, 255, 255), ""));
            _highlights.Add(new Highlight(Color.FromArgb(255, 128, 128, 255), ""));
            _highlights.Add(new Highlight(Color.FromArgb(255, 255, 128, 128), ""));

            _highlights.Add(new Highlight(Color.FromArgb(255, 255, 255, 0), "" ));
            _highlights.Add(new Highlight(Color.FromArgb(255, 0, 255, 0), ""));
            _highlights.Add(new Highlight(Color.FromArgb(255, 0, 128, 255), ""));
            _highlights.Add(new Highlight(Color.FromArgb(255, 128, 0, 128), ""));
            _highlights.Add(new Highlight(Color.FromArgb(255, 255, 0, 0), ""));
        }
        #endregion
        // ------------------------------------------------------------------
        #region XML Serialization
        // --------------------------------------------------------------
        public void XmlRead(XmlNode parentNode)
        {
            // As this node is not fundamental we will also catch and log any errors.
            // The subnodes are handled by other classes so also no chance for error on these
            // as this module only handles thier parent

            try
            {
                XmlNode thisNode = null;

                // Existing entries are dropped first, so the result reflects only the config.
                _highlights.Clear();

                // With no parent element the list stays empty and the defaults are added below.
                if ((thisNode = parentNode.SelectSingleNode(_nodeHighlights)) != null)
                {
                    foreach (XmlNode item in thisNode)
                    {
                        Highlight highlight = new Highlight();
                        // Each entry is added before it reads itself; if its read throws, that
                        // entry stays in the list and the remaining child nodes are skipped.
                        _highlights.Add(highlight);
                        highlight.XmlRead(item);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error occurred processing config file: " + e.ToString());
            }

            try
            {
                // Runs after any failure above, so a missing node, a null parentNode or an error
                // before any entry was added still ends with the default slots.
                if (_highlights.Count == 0)
                {
                    AddDefaults();
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error occurred adding default highlight list. Error: " + e.Message);
            }
        }
        // --------------------------------------------------------------
        public void XmlWrite(XmlTextWriter textWriter)
        {
            // As this node is not fundamental we will also catch and log any errors.
            // The subnodes are handled by other classes so also no chance for error on these
            // as this module only handles thier parent
            try
            {
                // Empty slots are written too, so a saved list reloads with the same number of
                // entries.
                textWriter.WriteStartElement(_nodeHighlights);
                foreach (Highlight item in _highlights)
                {
                    item.XmlWrite(textWriter);
                }
                textWriter.WriteEndElement();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so a failed save leaves the caller unaware.
                _logger.Error("Error occurred saving config file: " + e.ToString());
            }
        }
        #endregion
    }
}
