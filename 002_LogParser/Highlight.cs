using System;
using System.Windows.Media;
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
    public class Highlight
    {
        public const string NodeHighlight = "Highlight";

        private const string NodeColor = "Color";
        private const string NodeText = "Text";
        private const string NodeColumn = "Column";

        private static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Highlight()
        {
            // FromRgb sets alpha to 255, so the default is opaque black.
            Color = Color.FromRgb(0, 0, 0); // black
            Text = string.Empty;
            Column = string.Empty;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="from">Object to copy from</param>
        public Highlight(Highlight from)
        {
            // from must be non-null. Color is a value type and strings are immutable, so the copy
            // shares no mutable state with from.
            Color = from.Color;
            Text = from.Text;
            Column = from.Column;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="A">Alpha value</param>
        /// <param name="R">Red value</param>
        /// <param name="G">Green value</param>
        /// <param name="B">Blue value</param>
        /// <param name="text">Text to highlight</param>
        /// <param name="column">Column to match or "" to highlight any column</param>
        public Highlight(Byte A, Byte R, Byte G, Byte B, string text, string column = "")
        {
            Color = Color.FromArgb(A, R, G, B);
            Text = text;
            Column = column;
        }

        public Color Color { get; set; }

        /// <summary>
        /// A, R, G and B are read-only views of Color; set Color to change them.
        /// </summary>
        public Byte A
        {
            get { return Color.A; }
        }

        public Byte R
        {
            get { return Color.R; }
        }

        public Byte G
        {
            get { return Color.G; }
        }

        public Byte B
        {
            get { return Color.B; }
        }

        public string Text { get; set; }

        public string Column { get; set; }

        /// <summary>
        /// other must be non-null; the public Equals checks this before casting.
        /// </summary>
        protected bool Equals(Highlight other)
        {
            if (other.Text == Text && other.Column == Column && other.Color == Color)
            {
                return true;
            }
            return false;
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
            // The types must match exactly, so a subclass instance never equals a base Highlight
            // with the same fields.
            if (obj.GetType() != GetType())
                return false;
            return Equals((Highlight)obj);
        }

        /// <summary>
        /// Build hashcode for this object.
        /// </summary>
        /// <returns>Hashcode</returns>
        public override int GetHashCode()
        {
            // Built from the same three fields that Equals compares, so equal objects give equal
            // hash codes. These properties are settable, so an instance must not change while it
            // is a key in a hash set or dictionary.
            return String.Format("{0}-{1}-{2}", Text, Column, Color).GetHashCode();
        }

        public static bool operator ==(Highlight left, Highlight right)
        {
            // The static object.Equals handles null on either side and then calls the virtual
            // Equals. Using == here would recurse.
            return Equals(left, right);
        }

        public static bool operator !=(Highlight left, Highlight right)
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
                string colorText = "";
                XmlHelper.FirstChildValue(parentNode, NodeColor, ref colorText);
                // An empty value keeps the current Color.
                if (string.IsNullOrEmpty(colorText) == false)
                {
                    // Parses the form that Color.ToString writes in XmlWrite, such as #FF000000
                    // for opaque black.
                    Color = (Color)ColorConverter.ConvertFromString(colorText);
                }
                Text = XmlHelper.FirstChildValue(parentNode, NodeText, Text);
                Column = XmlHelper.FirstChildValue(parentNode, NodeColumn, Column);
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown. Fields set before the failure keep their new
                // values.
                _logger.Error("Error occurred processing config file: " + ex);
            }
        }

        /// <summary>    
        /// Write XML file for highlight
        /// </summary>    
        /// <param name="textWriter">Text file writer object</param>    
        public void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                textWriter.WriteStartElement(NodeHighlight);
                XmlHelper.AddNode(textWriter, NodeColor, Color.ToString());
                XmlHelper.AddNode(textWriter, NodeText, Text);
                XmlHelper.AddNode(textWriter, NodeColumn, Column);
                textWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown to the caller.
                _logger.Error("Error occurred saving config file: " + ex);
            }
        }
    }
}
