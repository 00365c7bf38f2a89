/*
 * Small readers and a writer for the config XML, where each setting is a child element holding a
 * single text value.
 */
using System;
using System.Xml;

namespace TelsaRio.LogViewer
{
    public class XmlHelper
    {
        /// <summary>
        /// Reads the text of the named child element into value. Leaves value unchanged when
        /// parentNode is null or the element is missing or empty.
        /// </summary>
        public static void FirstChildValue(XmlNode parentNode, string nodeName, ref string value)
        {
            XmlNode node = null;
            if (parentNode != null)
            {
                if ((node = parentNode.SelectSingleNode(nodeName)) != null)
                {
                    if (node.FirstChild != null)
                    {
                        value = node.FirstChild.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Any integer above 0 means true, so "1" and "2" give true while "0" and "-1" give false.
        /// Non-numeric text throws FormatException from Convert.ToInt32.
        /// </summary>
        public static void FirstChildValue(XmlNode parentNode, string nodeName, ref bool value)
        {
            XmlNode node = null;
            if (parentNode != null)
            {
                if ((node = parentNode.SelectSingleNode(nodeName)) != null)
                {
                    if (node.FirstChild != null)
                    {
                        value = Convert.ToInt32(node.FirstChild.Value) > 0 ? true : false;
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as the string version, parsed with Convert.ToInt32; the callers shown catch
        /// and log the exceptions that bad text throws.
        /// </summary>
        public static void FirstChildValue(XmlNode parentNode, string nodeName, ref int value)
        {
            XmlNode node = null;
            if (parentNode != null)
            {
                if ((node = parentNode.SelectSingleNode(nodeName)) != null)
                {
                    if (node.FirstChild != null)
                    {
                        value = Convert.ToInt32(node.FirstChild.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one element named nodeName with value as its text, which the writer escapes.
        /// </summary>
        public static void AddNode(XmlTextWriter textWriter, string nodeName, string value)
        {
            textWriter.WriteStartElement(nodeName);
            textWriter.WriteString(value);
            textWriter.WriteEndElement();
        }

    }
}
