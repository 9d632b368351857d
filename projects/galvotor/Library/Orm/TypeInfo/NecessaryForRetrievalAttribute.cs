using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// Defines the given field to be always fetched (implicitly), or always duplicated when implementing an update on a type that overrides a type with this field.
    /// </summary>
    public class NecessaryForRetrievalAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NecessaryForRetrievalAttribute() { }
    }
}
