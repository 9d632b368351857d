/*
 * Turns the JSON text in ObjectValue into an object of ObjectType on first read of FixedValue and
 * caches it, discarding the cache whenever either property is set.
 */
using galvotor.Library.Mapping.Helpers;

namespace galvotor.Library.Mapping
{
    public class FixedValueMappingObject : MappingObject
    {
        /// <summary>
        /// Null means nothing is cached; wrapping the value lets a deserialized null still count as
        /// cached.
        /// </summary>
        private ValueHolder fixedValue;

        public FixedValueMappingObject()
        {
        }

        public override TypeDescriptor ObjectType
        {
            get => base.ObjectType;
            set
            {
                // Clearing before the base setter makes the next FixedValue read deserialize
                // again, rather than return an object built from the old type.
                InvalidateCache();
                base.ObjectType = value;
            }
        }

        public override string ObjectValue
        {
            get => base.ObjectValue;
            set
            {
                InvalidateCache();
                base.ObjectValue = value;
            }
        }

        public object FixedValue
        {
            get
            {
                if (fixedValue is null)
                {
                    fixedValue = new ValueHolder();
                    fixedValue.Value = galvotor.Library.Converters.JsonConverter.DeserializeObject(ObjectValue, ObjectType.TypeHolder);
                }
                return fixedValue.Value;
            }
        }

        private void InvalidateCache()
        {
            fixedValue = null;
        }

        private sealed class ValueHolder
        {
            internal object Value;
        }
    }
}
