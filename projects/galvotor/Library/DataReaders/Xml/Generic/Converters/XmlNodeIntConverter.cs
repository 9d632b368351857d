/*
 * Reads an XML node's text as a nullable int using invariant culture, returning null for a missing
 * node or blank text.
 */
using galvotor.Library.DataReaders.Xml.Generic.Interfaces;
using System;
using System.Globalization;
using System.Xml;

namespace galvotor.Library.DataReaders.Xml.Generic.Converters
{
    public class XmlNodeIntConverter : IXmlNodeValueConverter
    {
        public Type Type
        {
            get
            {
                return typeof(int?);
            }
        }
        public object GetValue(XmlNode node)
        {
            // Parse errors are not wrapped, so text such as "12.5" or an out-of-range number
            // throws int.Parse's own exception.
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
                return null;
            else
                return int.Parse(node.InnerText, CultureInfo.InvariantCulture);
        }
    }
}
