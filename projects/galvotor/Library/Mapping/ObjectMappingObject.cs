using galvotor.Library.Mapping.Helpers;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace galvotor.Library.Mapping
{
    /// <summary>
    /// A mapping object that reads or writes a property path (PropertiesList, from ObjectValue)
    /// of an object. Reading and writing go through delegates compiled once per path.
    /// </summary>
    public class ObjectMappingObject : MappingObject
    {
        private List<PropertyInfo> propertiesList;
        private List<Func<object, object>> getters;
        private Action<object, object, OrmTypeInfoContainer> setter;

        public ObjectMappingObject()
        {
        }

        public List<PropertyInfo> PropertiesList
        {
            get => propertiesList;
            set
            {
                propertiesList = value;
                getters = null;
                setter = null;
            }
        }

        /// <summary>
        /// The value at the end of the path; a null anywhere along the path gives null. An empty
        /// path gives the object itself.
        /// </summary>
        public object GetValueFromExpression(object sourceObject)
        {
            if (getters == null)
            {
                getters = (PropertiesList ?? new List<PropertyInfo>()).Select(CreateGetter).ToList();
            }

            object current = sourceObject;
            foreach (var getter in getters)
            {
                if (current == null)
                {
                    return null;
                }
                current = getter(current);
            }
            return current;
        }

        /// <summary>
        /// Writes the value at the end of the path, creating missing objects along it (see
        /// MappingExpressionHelper.CreatePropertySetExpression). The value must already have the
        /// property's type.
        /// </summary>
        public void SetValueFromExpression(object destination, object value, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            if (setter == null)
            {
                setter = MappingExpressionHelper.CreatePropertySetExpression(PropertiesList);
            }
            setter(destination, value, ormTypeInfoContainer);
        }

        private static Func<object, object> CreateGetter(PropertyInfo property)
        {
            ParameterExpression source = Expression.Parameter(typeof(object), "source");
            Expression body = Expression.Convert(
                Expression.Property(Expression.Convert(source, property.DeclaringType), property),
                typeof(object));
            return Expression.Lambda<Func<object, object>>(body, source).Compile();
        }
    }
}
