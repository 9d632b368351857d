using System.IO;
using System.Xml.Serialization;

namespace galvotor.Library.FileHandlers
{
    public static partial class XmlObjectHandler
    {
        /// <summary>
        /// Deserialize an object of type T from its xml text
        /// </summary>
        /// <typeparam name="T">Type of the object that is deserialized into to get returned</typeparam>
        /// <param name="xml">The xml serialized object</param>
        public static T XmlDeserializeFromString<T>(string xml) where T : class
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
