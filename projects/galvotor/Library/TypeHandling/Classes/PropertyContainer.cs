namespace galvotor.Library.TypeHandling.Classes
{
    /// <summary>
    /// Describes one property: its name and its type as source text. A reference to another
    /// described class holds that class's simple name.
    /// </summary>
    public class PropertyContainer
    {
        public string PropertyName { get; set; }

        public string PropertyType { get; set; }

        /// <summary>
        /// The property holds a list of PropertyType.
        /// </summary>
        public bool IsCollection { get; set; }

        /// <summary>
        /// PropertyType names a class that is described in the same set, not a framework type.
        /// </summary>
        public bool IsReferenceToNewClass { get; set; }
    }
}
