using System;
using System.Collections;
using System.Reflection;

namespace galvotor.Library.TypeHandling.Classes
{
    /// <summary>
    /// What the receiver gets back: the generated assembly, the generated root type and the data
    /// as a list of that type.
    /// </summary>
    public class DeSerializationContainer
    {
        public Assembly Assembly { get; set; }

        public Type Type { get; set; }

        /// <summary>
        /// A List of Type, or null when no data was sent.
        /// </summary>
        public IEnumerable Data { get; set; }
    }

    /// <summary>
    /// The container made for the generated type T.
    /// </summary>
    public class DeSerializationContainer<T> : DeSerializationContainer
    {
    }
}
