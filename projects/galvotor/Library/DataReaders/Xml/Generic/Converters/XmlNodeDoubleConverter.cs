/*
 * Reads an XML node's text as a nullable double under invariant culture, so "1.5" yields 1.5 even
 * where the machine's locale uses a comma as the decimal separator.
 */
using galvotor.Library.DataReaders.Xml.Generic.Interfaces;
using System;
using System.Globalization;
using System.Xml;

namespace galvotor.Library.DataReaders.Xml.Generic.Converters
{
    public class XmlNodeDoubleConverter : IXmlNodeValueConverter
    {
        public Type Type
        {
            get
            {
                return typeof(double?);
            }
        }

        public object GetValue(XmlNode node)
        {
            double? result = null;
            // A missing node or blank text returns null without parsing.
            if(node != null && ! string.IsNullOrWhiteSpace(node.InnerText))
            {
                try
                {
                    result = Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                }
                catch(Exception ex)
                {
                    // Failures surface as a general Exception whose message holds the text and the
                    // original exception's details, with no inner exception.
                    throw new Exception("Cannot convert to double value: " + node.InnerText + "\n" + ex.ToString());
                }
            }
            return result;
        }
    }
}
