namespace galvotor.Library.Mapping
{
    /// <summary>
    /// Holds a mapping object; the holder stays in place while its mapping object is replaced by
    /// a more specific kind once the types are known.
    /// </summary>
    public class MappingObjectContainer
    {
        public MappingObjectContainer()
        {
        }

        public MappingObjectContainer(MappingObject mappingObject)
        {
            MappingObject = mappingObject;
        }

        public MappingObject MappingObject { get; set; }

        /// <summary>
        /// The id of the stored value expression the mapping object was read from; null for one
        /// built in code.
        /// </summary>
        public string Id { get; set; }
    }
}
