using System;
using System.Collections.Generic;
using System.Reflection;

namespace galvotor.Library.Reflection
{
    /// <summary>
    /// The cached reflection of one type. REFLECT fills the lists; the IsBeingFilled flags make
    /// other callers wait while a list is being filled.
    /// </summary>
    public class TypeClass
    {
        private bool _arePropertiesFilled;

        public TypeClass(Type type)
        {
            TypeIndicator = type;
        }

        public Type TypeIndicator { get; }

        public bool IsBeingFilledProperties { get; set; }

        public bool IsBeingFilledMethods { get; set; }

        public bool IsBeingFilledAttributes { get; set; }

        /// <summary>
        /// The attribute types whose property lists are being collected at the moment.
        /// </summary>
        public List<Type> IsBeingFilledType { get; } = new List<Type>();

        public bool AreMethodsFilled { get; set; }

        /// <summary>
        /// The raw list that REFLECT.FillProperties adds to; read Properties to have it filled.
        /// </summary>
        public List<PropertyClass> CachedProperties { get; } = new List<PropertyClass>();

        public List<MethodInfo> Methods { get; } = new List<MethodInfo>();

        public List<Attribute> CachedAttributes { get; } = new List<Attribute>();

        /// <summary>
        /// The public properties of the type, reflected on first use only.
        /// </summary>
        public List<PropertyClass> Properties
        {
            get
            {
                if (!_arePropertiesFilled)
                {
                    var self = this;
                    REFLECT.FillProperties(ref self);
                    _arePropertiesFilled = true;
                }

                return CachedProperties;
            }
        }
    }
}
