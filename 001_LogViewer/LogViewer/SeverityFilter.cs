/*
 * One severity entry: a severity type, whether it is enabled, and the text that identifies it in a
 * log. It reads and writes itself as a SeverityFilter element, storing the type as its integer
 * value and the flag as 1 or 0.
 */
using System;
using System.Xml;
using NLog;

namespace TelsaRio.LogViewer
{
    public class SeverityFilter
    {
        static string _nodeSeverityFilter = "SeverityFilter";
        static string _nodeType = "Type";
        static string _nodeEnabled = "Enabled";
        static string _nodeText = "Text";

        static Logger _logger = LogManager.GetCurrentClassLogger();
        private SeverityFilter.SeverityTypes _type;
        private string _text = "";
        private bool _enabled = true;

        /// <summary>
        /// Values are saved as their integer positions, so reordering or inserting members changes
        /// what existing files mean.
        /// </summary>
        public enum SeverityTypes
        {
            Fatal,
            Fatal2,
            Error,
            Error2,
            Warning,
            Warning2,
            Info,
            Info2,
            Debug,
            Debug2,
            Trace,
            Trace2,
            Blank,
            Unknown,
            Unknown2
        }

        public SeverityFilter()
        {
        }
        public SeverityFilter(SeverityFilter.SeverityTypes type, bool enabled, string text)
        {
            _type = type;
            _enabled = enabled;
            _text = text;
        }

        public SeverityFilter.SeverityTypes SeverityType
        {
            get { return _type; }
            set { _type = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// parentNode is the SeverityFilter element itself. Missing children leave the current
        /// values. Non-numeric Type or Enabled text throws inside the helper and is logged, keeping
        /// any values read before it.
        /// </summary>
        public void XmlRead(XmlNode parentNode)
        {
            try
            {
                int intValue = 0;
                XmlHelper.FirstChildValue(parentNode, _nodeType, ref intValue);
                _type = (SeverityFilter.SeverityTypes)intValue;
                XmlHelper.FirstChildValue(parentNode, _nodeEnabled, ref _enabled);
                XmlHelper.FirstChildValue(parentNode, _nodeText, ref _text);
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred processing config file: " + ex.ToString());
            }
        }

        /// <summary>
        /// Writes the element in the layout XmlRead reads back; errors are logged, not thrown.
        /// </summary>
        public void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                textWriter.WriteStartElement(_nodeSeverityFilter);
                XmlHelper.AddNode(textWriter, _nodeType, ((int)_type).ToString());
                XmlHelper.AddNode(textWriter, _nodeEnabled, _enabled ? 1.ToString() : 0.ToString());
                XmlHelper.AddNode(textWriter, _nodeText, _text);
                textWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred saving config file: " + ex.ToString());
            }
        }
    }
}
