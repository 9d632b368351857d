/*
 * Turns an XML node's text into a nullable DateTime for callers that choose converters through
 * IXmlNodeValueConverter, with Type reporting the produced type.
 */
using galvotor.Library.DataReaders.Xml.Generic.Interfaces;
using System;
using System.Globalization;
using System.Xml;

namespace galvotor.Library.DataReaders.Xml.Generic.Converters
{
    public class XmlNodeDateTimeConverter : IXmlNodeValueConverter
    {
        public Type Type
        {
            get
            {
                return typeof(DateTime?);
            }
        }

        public object GetValue(XmlNode node)
        {
            try
            {
                // A missing node, blank text and the literal text N/A all become null rather than
                // an error.
                if (node == null || string.IsNullOrWhiteSpace(node.InnerText) || node.InnerText == "N/A")
                    return null;
                else
                    return DateTime.Parse(node.InnerText, CultureInfo.InvariantCulture);
            }
            catch(Exception ex)
            {
                // Any parse failure is rethrown as a general Exception that keeps the original as
                // its inner exception.
                throw new Exception("Cannot convert strig value to date-time", ex);
            }
        }
    }
}
