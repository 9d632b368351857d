using System;
using System.Collections.Generic;
using System.Reflection;

namespace galvotor.Library.Reflection
{
    /// <summary>
    /// The cached reflection of one property. Two entries are equal when they hold the same
    /// PropertyInfo, so a type's list never holds a property twice.
    /// </summary>
    public class PropertyClass
    {
        private bool _areAttributesFilled;

        public PropertyInfo Property { get; set; }

        public bool IsBeingFilledPropertyAttributes { get; set; }

        /// <summary>
        /// The raw list that REFLECT.FillAttributesOfProperty adds to; read Attributes to have it
        /// filled.
        /// </summary>
        public List<Attribute> CachedAttributes { get; } = new List<Attribute>();

        /// <summary>
        /// The custom attributes of the property, inherited ones included, read on first use only.
        /// </summary>
        public List<Attribute> Attributes
        {
            get
            {
                if (!_areAttributesFilled)
                {
                    var self = this;
                    REFLECT.FillAttributesOfProperty(ref self);
                    _areAttributesFilled = true;
                }

                return CachedAttributes;
            }
        }

        /// <summary>
        /// True for a property that can be both read and written and is no indexer, so its value
        /// can be copied from one object to another.
        /// </summary>
        public bool IsUsable
        {
            get { return Property.CanRead && Property.CanWrite && Property.GetIndexParameters().Length == 0; }
        }

        public override bool Equals(object obj)
        {
            return obj is PropertyClass other && Equals(Property, other.Property);
        }

        public override int GetHashCode()
        {
            return Property == null ? 0 : Property.GetHashCode();
        }
    }
}
