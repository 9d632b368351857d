using System.Collections.Generic;

namespace galvotor.Library.TypeHandling.Classes
{
    /// <summary>
    /// What the sender transmits: the descriptions of the root class and every class it reaches,
    /// and the data as JSON.
    /// </summary>
    public class SerializationContainer
    {
        /// <summary>
        /// Simple name of the root class among Classes.
        /// </summary>
        public string ClassName { get; set; }

        public List<ClassContainer> Classes { get; set; }

        /// <summary>
        /// The data as a JSON array, or null when no data was given.
        /// </summary>
        public string Data { get; set; }
    }
}
