/*
 * Reads an XML node's text as a nullable decimal under invariant-culture number rules, so the
 * result does not depend on the machine's locale.
 */
using galvotor.Library.DataReaders.Xml.Generic.Interfaces;
using System;
using System.Globalization;
using System.Xml;

namespace galvotor.Library.DataReaders.Xml.Generic.Converters
{
    public class XmlNodeDecimalConverter : IXmlNodeValueConverter
    {
        public Type Type
        {
            get
            {
                return typeof(decimal?);
            }
        }

        public object GetValue(XmlNode node)
        {
            decimal? result = null;
            // A missing node or whitespace-only text leaves result null without parsing.
            if (node != null && !string.IsNullOrWhiteSpace(node.InnerText))
            {
                try
                {
                    result = Convert.ToDecimal(node.InnerText, CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    // The rethrown exception puts the text and the original exception's full
                    // description into its message instead of setting an inner exception.
                    throw new Exception("Cannot convert to double value: " + node.InnerText + "\n" + ex.ToString());
                }
            }
            return result;
        }
    }
}
