using System.Collections.Generic;

namespace galvotor.Library.TypeHandling.Classes
{
    /// <summary>
    /// Describes one class by its simple name and its properties, so the receiver can generate a
    /// matching class.
    /// </summary>
    public class ClassContainer
    {
        public string ClassName { get; set; }

        /// <summary>
        /// Never null; properties are kept in the order they were added.
        /// </summary>
        public List<PropertyContainer> Properties { get; set; } = new List<PropertyContainer>();
    }
}
