using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using galvotor.Library.ConfigItems.Config;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galvotor.Common.Tools
{
    public partial class Serializer
    {
        internal sealed partial class ConfigItemJsonConverter
        {
            /// <summary>
            /// The members of a config object that are written: its public properties holding a
            /// config item, a container or a list of them, except those marked
            /// SkipConfigSerialization.
            /// </summary>
            private static IEnumerable<MemberInfo> GetProperties(Type type)
            {
                return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.GetIndexParameters().Length == 0
                        && p.GetCustomAttribute<SkipConfigSerializationAttribute>(true) == null
                        && ConfigConverterAbilityHelper.CanConvert(p.PropertyType));
            }

            /// <summary>
            /// The property that holds a config item's value (Value, the most derived one); null for
            /// anything that is not a config item.
            /// </summary>
            private static PropertyInfo FindJsonProperty(object item)
            {
                if (!(item is IConfigItem))
                {
                    return null;
                }

                for (Type type = item.GetType(); type != null; type = type.BaseType)
                {
                    PropertyInfo property = type.GetProperty("Value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (property != null)
                    {
                        return property;
                    }
                }
                return null;
            }

            private static object GetJsonProperty(object item)
            {
                return FindJsonProperty(item)?.GetValue(item, null);
            }

            private static void SetJsonProperty(object item, object value)
            {
                FindJsonProperty(item)?.SetValue(item, value, null);
            }
        }

        /// <summary>
        /// Leaves out the members marked SkipConfigSerialization.
        /// </summary>
        internal sealed class ConfigContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (member.GetCustomAttribute<SkipConfigSerializationAttribute>(true) != null)
                {
                    property.Ignored = true;
                }
                return property;
            }
        }
    }

    /// <summary>
    /// The types the config JSON converter handles: config items, containers and generic lists of
    /// them.
    /// </summary>
    internal static class ConfigConverterAbilityHelper
    {
        public static bool CanConvert(Type objectType)
        {
            if (IsConfigType(objectType))
            {
                return true;
            }
            return objectType.IsGenericType && IsConfigType(objectType.GetGenericArguments()[0])
                && (typeof(IList).IsAssignableFrom(objectType) || objectType.GetGenericTypeDefinition() == typeof(IList<>));
        }

        private static bool IsConfigType(Type type)
        {
            return typeof(IConfigItem).IsAssignableFrom(type) || typeof(IConfigItemContainer).IsAssignableFrom(type);
        }
    }
}
