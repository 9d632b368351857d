using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace galvotor.Library.Interfaces
{
    /// <summary>
    /// Links an uploaded stream to a method argument and to the property path inside it where the
    /// stream belongs; both streams are left out of JSON.
    /// </summary>
    public class CommunicationStreamHolder
    {
        private int argumentOrdinal = 0;
        private string id;
        private string navigation = null;
        private Stream stream;
        private FileStream fileStream;

        public int ArgumentOrdinal { get => argumentOrdinal; set => argumentOrdinal = value; }
        public string Id { get => id; set => id = value; }
        public string Navigation { get => navigation; set => navigation = value; }
        [JsonIgnore]
        public Stream Stream { get => stream; set => stream = value; }
        [JsonIgnore]
        public FileStream FileStream { get => fileStream; set => fileStream = value; }
        /// <summary>
        /// Without a navigation the stream is itself the argument (or result), so it is handed over
        /// in place of the deserialized value.
        /// </summary>
        [JsonIgnore]
        public bool IsReturn { get => string.IsNullOrWhiteSpace(navigation); }
    }
    public static class CommunicationStreamHolderHelper
    {
        /// <summary>
        /// If you use null as a parameter in a method, it can't keep track of the parameters to assign them to the Stream.
        /// This method will properly assing a CommunicationStreamHolder to an object. Let's take the next parameter example:
        /// 1.Addresses[1].FilePath
        /// 1.	Navigation to an EntityCollection<Address>
        /// 2.	Reference to index 1 in Addresses
        /// 3.	Navigate to FilePath on Address
        /// </summary>
        /// <param name="streamHolder">The <see cref="CommunicationStreamHolder"/> holding the stream and its navigation.</param>
        public static object ApplyCommunicationStreamHolderToObjects(this CommunicationStreamHolder streamHolder, object destination)
        {
            object containingElement = destination;
            Stream fileStream = streamHolder.Stream;
            // Without a navigation the stream is itself the argument, so it is returned in place
            // of the destination.
            if (string.IsNullOrWhiteSpace(streamHolder.Navigation)) { return fileStream; }

            object currentElement = containingElement;
            // Example: "Addresses[1].FilePath" splits into "Addresses[1]" and "FilePath"; the
            // indexed part steps into the second item, then FilePath on it receives the stream.
            string[] explodedNavigation = streamHolder.Navigation.Split('.');
            // Only the last segment is assigned; earlier segments move the current element deeper.
            for (int i = 0; i < explodedNavigation.Length; i++) //do for instead of foreach to check on last loop
            {
                string property = explodedNavigation[i];
                int index = 0;
                if (property.EndsWith("]")) // index
                {
                    int firstOfIndex = property.LastIndexOf('[');
                    int lastOfIndex = property.LastIndexOf(']');
                    // The text between the last brackets must parse as an integer or Convert
                    // throws; "[2]" with an empty name indexes the current element itself.
                    index = Convert.ToInt32(property.Substring(firstOfIndex + 1, lastOfIndex - (firstOfIndex + 1)));
                    string propertyName = property.Substring(0, firstOfIndex);
                    IEnumerable iteratable = null;
                    if (string.IsNullOrEmpty(propertyName)) { iteratable = (IEnumerable)currentElement; }
                    else { iteratable = (IEnumerable)currentElement.GetType().GetProperty(propertyName).GetValue(currentElement, null); }
                    var iteratableIterator = iteratable.GetEnumerator();
                    iteratableIterator.Reset();
                    // An empty collection throws here; an index past the end does not, because the
                    // extra MoveNext results are ignored.
                    if (!iteratableIterator.MoveNext())
                    {
                        throw new Exception("Faulty index while iterating to get stream CommunicationHolder.Navigation");
                    }
                    for (int j = 0; j < index; j++)
                    {
                        iteratableIterator.MoveNext();
                    }
                    object next = iteratableIterator.Current;
                    // A path must not end in an index, since an item cannot be replaced through an
                    // enumerator.
                    if (i == explodedNavigation.Length - 1) { throw new Exception("Faulty navigation property"); }
                    currentElement = next;
                }
                else
                {// no index
                    PropertyInfo propertyInfo = currentElement.GetType().GetProperty(property);
                    if (i == explodedNavigation.Length - 1)
                    {//if last
                        // Sets the stream on the parent object; a missing property name makes
                        // propertyInfo null and throws.
                        propertyInfo.SetValue(currentElement, fileStream);
                    }
                    else
                    {
                        currentElement = propertyInfo.GetValue(currentElement, null);
                    }
                }
            }
            // The destination is returned as the same instance, now holding the stream.
            return containingElement;

        }
    }
}
