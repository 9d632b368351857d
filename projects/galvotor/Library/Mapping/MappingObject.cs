using System.Collections.Generic;

namespace galvotor.Library.Mapping
{
    /// <summary>
    /// One end of a mapping: what kind of object it reads or writes (ObjectType) and which value
    /// of it (ObjectValue, e.g. a property path or a fixed value as JSON). Every public property
    /// has a setter, so a mapping object can be copied into a more specific kind.
    /// </summary>
    public class MappingObject
    {
        private TypeDescriptor objectType;
        private string objectValue;

        public MappingObject()
        {
        }

        public virtual TypeDescriptor ObjectType
        {
            get => objectType;
            set => objectType = value;
        }

        public virtual string ObjectValue
        {
            get => objectValue;
            set => objectValue = value;
        }

        /// <summary>
        /// This object and every mapping object it uses (for a processor: its parameters, at any
        /// depth).
        /// </summary>
        public virtual IEnumerable<MappingObject> GetAllMappingObjects()
        {
            yield return this;
        }

        public override string ToString()
        {
            return string.Format("{0} - ObjectValue: {1}", ObjectType, ObjectValue);
        }
    }
}
