using System.IO;
using System.Xml.Serialization;

namespace galvotor.Library.DataProviders.Xml.Generic.Helpers
{
    /// <summary>
    /// Turns commands and download definitions into XML text and back with the XmlSerializer, so
    /// the public property names are the element names.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Reads an object of type T from XML text; text that is not such XML throws
        /// InvalidOperationException.
        /// </summary>
        public static T DeserializeFromString<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static string Serialize<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }
    }
}
