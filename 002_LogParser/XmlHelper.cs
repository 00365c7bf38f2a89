/*
 * Reads typed settings from XML by taking the value of the first child of the first node an XPath
 * expression selects, and writes simple text elements. When the parent, the node or its first
 * child is missing, the ref overloads leave the variable unchanged. The value-returning overloads
 * seed that variable with the default and call the matching ref overload, so the default comes
 * back in those cases.
 */
using System;
using System.Xml;

namespace Bellavex.LogParser
{
    public class XmlHelper
    {
        public static string FirstChildValue(XmlNode parentNode, string nodeName, string defaultValue)
        {
            string value = defaultValue;

            FirstChildValue(parentNode, nodeName, ref value);

            return value;
        }

        /// <summary>
        /// An empty element has no first child, so it also leaves the prior value in place.
        /// </summary>
        public static void FirstChildValue(XmlNode parentNode, string nodeName, ref string value)
        {
            XmlNode node = null;

            if (parentNode != null)
            {
                node = parentNode.SelectSingleNode(nodeName);

                if ((node != null) && (node.FirstChild != null))
                {
                    value = node.FirstChild.Value;
                }
            }
        }

        public static bool FirstChildValue(XmlNode parentNode, string nodeName, bool defaultValue)
        {
            bool value = defaultValue;

            FirstChildValue(parentNode, nodeName, ref value);

            return value;
        }

        public static void FirstChildValue(XmlNode parentNode, string nodeName, ref bool value)
        {
            XmlNode node = null;

            if (parentNode != null)
            {
                node = parentNode.SelectSingleNode(nodeName);

                if ((node != null) && (node.FirstChild != null))
                {
                    // Booleans are stored as integers: any value above zero is true, so 1 or 5
                    // give true and 0 or -1 give false, while non-numeric text throws
                    // FormatException.
                    value = Convert.ToInt32(node.FirstChild.Value) > 0 ? true : false;
                }
            }
        }

        public static int FirstChildValue(XmlNode parentNode, string nodeName, int defaultValue)
        {
            int value = defaultValue;

            FirstChildValue(parentNode, nodeName, ref value);

            return value;
        }

        public static void FirstChildValue(XmlNode parentNode, string nodeName, ref int value)
        {
            XmlNode node = null;

            if (parentNode != null)
            {
                node = parentNode.SelectSingleNode(nodeName);

                if ((node != null) && (node.FirstChild != null))
                {
                    // Convert.ToInt32 throws FormatException on non-numeric text and
                    // OverflowException outside the int range, and neither is caught here.
                    value = Convert.ToInt32(node.FirstChild.Value);
                }
            }
        }

        public static void FirstChildValue(XmlNode parentNode, string nodeName, ref long value)
        {
            XmlNode node = null;

            if (parentNode != null)
            {
                node = parentNode.SelectSingleNode(nodeName);

                if ((node != null) && (node.FirstChild != null))
                {
                    value = Convert.ToInt64(node.FirstChild.Value);
                }
            }
        }

        public static void FirstChildValue(XmlNode parentNode, string nodeName, ref float value)
        {
            XmlNode node = null;

            if (parentNode != null)
            {
                node = parentNode.SelectSingleNode(nodeName);

                if ((node != null) && (node.FirstChild != null))
                {
                    // The text is parsed as a double using the current culture and then narrowed
                    // to float, so precision beyond float is lost.
                    value = (float)Convert.ToDouble(node.FirstChild.Value);
                }
            }
        }


        public static void AddNode(XmlTextWriter textWriter, string nodeName, string value)
        {
            // Writes one element named nodeName whose text is value; WriteString escapes special
            // characters such as ampersands.
            textWriter.WriteStartElement(nodeName);
            textWriter.WriteString(value);
            textWriter.WriteEndElement();
        }


    }
}
