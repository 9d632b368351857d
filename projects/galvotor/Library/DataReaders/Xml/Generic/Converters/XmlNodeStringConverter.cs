/*
 * Hands back an XML node's InnerText, the joined text of all its descendants, as a string, or null
 * when the node is missing.
 */
using galvotor.Library.DataReaders.Xml.Generic.Interfaces;
using System;
using System.Xml;

namespace galvotor.Library.DataReaders.Xml.Generic.Converters
{
    public class XmlNodeStringConverter : IXmlNodeValueConverter
    {
        public Type Type
        {
            get
            {
                return typeof(string);
            }
        }

        public object GetValue(XmlNode node)
        {
            string result = null;
            // Empty or whitespace-only text is returned as it is, not turned into null as the
            // numeric and date converters do.
            if(node != null)
            {
                result = node.InnerText;
            }
            return result;
        }
    }
}
