using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galvotor.Library.Reflection
{
    /// <summary>
    /// Reflection results cached per type, so each type is reflected once per process (until
    /// ClearCache).
    /// </summary>
    public static class CachedReflectionFunctions
    {
        private static Dictionary<Type, TypeClass> _cachedReflection = new Dictionary<Type, TypeClass>();

        /// <summary>
        /// The types whose cache entry is being created at the moment; REFLECT waits on these.
        /// </summary>
        public static List<Type> CurrentlyCaching { get; } = new List<Type>();

        private static TypeClass GetTypeClass(Type type)
        {
            return REFLECT.GetCachedReflection(ref _cachedReflection, type);
        }

        /// <summary>
        /// The public properties of the type. The cached list itself is returned.
        /// </summary>
        public static List<PropertyClass> GetProperties(Type type)
        {
            return GetTypeClass(type).Properties;
        }

        /// <summary>
        /// The PropertyInfos of the type's public properties, from the cache.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetPropertiesPropertyInfo(this Type type)
        {
            return GetProperties(type).Select(p => p.Property);
        }

        /// <summary>
        /// The public property of that name, or null. Where a property is hidden by one of the
        /// same name, the one reflected first (the most derived) is returned.
        /// </summary>
        public static PropertyClass GetProperty(Type type, string propertyName)
        {
            return GetProperties(type).FirstOrDefault(p => p.Property.Name == propertyName);
        }

        /// <summary>
        /// The entry of type for the property, found by name, so a PropertyInfo reflected from a
        /// base type also finds the entry of the derived type.
        /// </summary>
        public static PropertyClass GetProperty(Type type, PropertyInfo property)
        {
            return GetProperty(type, property.Name);
        }

        /// <summary>
        /// The first attribute of type T on the property, or null.
        /// </summary>
        public static T GetAttributeTOfPropertyClass<T>(this PropertyClass propertyClass) where T : Attribute
        {
            return propertyClass.Attributes.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Resolves a dotted path such as "Customer.Address.City" against type into one
        /// PropertyInfo per step, each looked up on the type of the step before it. With an
        /// extendedTypeProvider every step is looked up on the extended type. The properties are
        /// appended to propertyList when one is given. An empty path gives an empty list; a step
        /// that does not exist gives null.
        /// </summary>
        public static List<PropertyInfo> GetPropertiesFromPath(Type type, string path, IExtendedTypeProvider extendedTypeProvider = null, List<PropertyInfo> propertyList = null)
        {
            if (propertyList == null)
            {
                propertyList = new List<PropertyInfo>();
            }

            if (string.IsNullOrEmpty(path))
            {
                return propertyList;
            }

            var currentType = type;
            foreach (var name in path.Split('.'))
            {
                if (extendedTypeProvider != null)
                {
                    currentType = extendedTypeProvider.GetExtendedType(currentType) ?? currentType;
                }

                var propertyClass = GetProperty(currentType, name);
                if (propertyClass == null)
                {
                    return null;
                }

                propertyList.Add(propertyClass.Property);
                currentType = propertyClass.Property.PropertyType;
            }

            return propertyList;
        }

        /// <summary>
        /// Drops every cached type, e.g. after new assemblies were loaded.
        /// </summary>
        public static void ClearCache()
        {
            _cachedReflection = new Dictionary<Type, TypeClass>();
        }
    }
}
