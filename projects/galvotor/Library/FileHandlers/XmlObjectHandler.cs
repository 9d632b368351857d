using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Linq;
using galvotor.Library.Extensions;
using Newtonsoft.Json;

namespace galvotor.Library.FileHandlers
{
    /// <summary>
    /// Provides helper methods to easily read XML serialized objects from files
    /// </summary>
    public static partial class XmlObjectHandler
    {
        /// <summary>
        /// Read an xml file and deserialize it into a object of type T
        /// </summary>
        /// <typeparam name="T">Type of the object that is deserialized into to get returned</typeparam>
        /// <param name="PathToXmlFile">Filepath to the file that contains the deserializable xml</param>
        public static IEnumerable<T> XmlDeserializeFromFileMultiple<T>(string PathToXmlFile) where T : class
        {
            // The method is an iterator, so the file stays open until the caller finishes or
            // disposes the enumeration.
            using (XmlReader reader = XmlReader.Create(PathToXmlFile))
            {
                string RootName = typeof(T).Name;
                XmlSerializer serializer = new XmlSerializer(typeof(T), "Items");

                // Each pass skips forward to the next element named after T; ReadFrom leaves the
                // reader after that element, so the loop keeps making progress.
                while (reader.EOF == false)
                {
                    // go to root node
                    if (reader.ReadState == ReadState.Initial)
                        reader.ReadToFollowing("Items");
                    // go to required node
                    if (reader.EOF == false && reader.Name != RootName)
                        reader.ReadToFollowing(RootName);

                    if (reader.EOF)
                        break;

                    // ReadFrom consumes the whole element, so the next pass starts searching past
                    // it.
                    XElement subtree = (XElement)XElement.ReadFrom(reader);

                    if (subtree == null)
                        continue;

                    // The element's markup is handed on as the XML to deserialize.
                    yield return XmlDeserializeFromString<T>(subtree.ToString());
                }
            }
        }
    }
}
