using galvotor.Library.Language.Objects;
using System;
using System.Reflection;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// A helper class for the EntityAttribute, provides methods for getting values
    /// </summary>
    public static class EntityAttributeHelper
    {
        /// <summary>
        /// Obtains the EntityAttribute for the generic type T, if the type does not have the attribute, null is returned
        /// </summary>
        /// <typeparam name="T">The type to look up</typeparam>
        /// <returns>The attribute or null if it does not exist</returns>
        private static EntityAttribute GetEntityAttribute<T>()
        {
            // Inherited attributes count, so a subclass without its own EntityAttribute uses its
            // base class's.
            return (EntityAttribute) Attribute.GetCustomAttribute(typeof(T), typeof(EntityAttribute), true);
        }

        /// <summary>
        /// Returns the value of TableName on EntityAttribute for generic parameter T, if the attribute doesnt exist the name of the type is returned instead
        /// </summary>
        /// <typeparam name="T">The type to look up</typeparam>
        /// <returns>The name of the table or alternatively the name of the type</returns>
        public static string GetTableName<T>()
        {
            EntityAttribute attr = GetEntityAttribute<T>();
            // Falls back to the type name both when the attribute is missing and when its table
            // name is null: a class Product with no attribute gives "Product".
            return attr != null ? attr.TableName ?? typeof(T).Name : typeof(T).Name;
        }

        /// <summary>
        /// Returns the value of DisplayGroup on EntityAttribute for generic parameter T, if the attribute doesnt exist, null is returned
        /// </summary>
        /// <typeparam name="T">The type to look up</typeparam>
        /// <returns>The display group or null if the attribute doenst exist</returns>
        public static string GetDisplayGroup<T>()
        {
            EntityAttribute attr = GetEntityAttribute<T>();
            // Null only when there is no attribute. With an attribute the default is an empty
            // string.
            return attr == null ? null : attr.DisplayGroup;
        }

        /// <summary>
        /// Returns true if the EntityAttribute is defined and its IsPersistent value is true, otherwise false
        /// </summary>
        /// <typeparam name="T">The type to look up</typeparam>
        /// <returns>Whether or not the type is IsPersistent</returns>
        public static bool IsPersisted<T>()
        {
            EntityAttribute attr = GetEntityAttribute<T>();
            // A missing attribute counts as not persisted.
            return attr != null && attr.IsPersistent;
        }
    }
}
