/*
 * Turns configuration objects into indented JSON and fills existing configuration objects back
 * from JSON, routing config items, containers and their lists through a custom converter. The
 * converter writes containers as objects carrying a c_Id plus their non-null members. On reading,
 * it only fills instances that already exist. New container items are cloned from an existing one:
 * a fresh instance is wired in, filled by a serialize-then-populate round trip, then walked
 * recursively to get new ids and seed empty child lists.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace galvotor.Common.Tools
{
    public partial class Serializer
    {
        /// <summary>
        /// Adds ConfigContractResolver, so the JSON is written by ConfigItemJsonConverter.WriteJson
        /// below together with that resolver.
        /// </summary>
        public static string Serialize(object config)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.Converters.Add(new ConfigItemJsonConverter());
            var contractResolver = new ConfigContractResolver();
            settings.ContractResolver = contractResolver;
            return JsonConvert.SerializeObject(config, Formatting.Indented, settings);
        }

        /// <summary>
        /// Fills the given config in place instead of creating a new one, and a null json string
        /// leaves it untouched. Because the converter only fills instances that already exist,
        /// nested objects must be constructed before this is called.
        /// </summary>
        public static void Deserialize(string json, object config)
        {
            if (json != null)
            {
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.Converters.Add(new ConfigItemJsonConverter());
                JsonConvert.PopulateObject(json, config, settings);
            }
        }

        /// <summary>
        /// Clones sourceItem as a new item under parentItem and appends it to list. The order
        /// matters. Container-typed properties of the copy are linked as children first, then the
        /// copy is attached to the list and the parent, then its values are copied by a JSON round
        /// trip. Only after that does ProcessCreatedItem give the copy and its descendants new ids,
        /// replacing the c_Id values copied from the source.
        /// </summary>
        public static void AddNewItemBasedOnCurrentItem(IEnumerable<IConfigItemContainer> list, IConfigItemContainer sourceItem, IConfigItemContainer parentItem)
        {
            IConfigItemContainer container;
            var excludeType = sourceItem.GetType();
            // Activator needs a public parameterless constructor on the source's runtime type.
            // Only nested containers that the constructor already created get linked below,
            // because null properties are skipped.
            container = (IConfigItemContainer)Activator.CreateInstance(excludeType);
            foreach (var property in excludeType.GetProperties())
            {
                if (typeof(IConfigItemContainer).IsAssignableFrom(property.PropertyType))
                {
                    var conC = (IConfigItemContainer)property.GetValue(container);
                    if (conC != null)
                    {
                        conC.Parent = container;
                        container.Children.Add(conC);
                    }
                }
            }
            // list is typed as IEnumerable, so its Add method is found on the runtime list type
            // and invoked by reflection.
            list.GetType().GetMethod("Add").Invoke(list, new object[] { container });
            container.Parent = parentItem;
            parentItem.Children.Add(container);
            // Serializing the source and populating the copy transfers every converter-written
            // value, including names and c_Id, into objects that already exist in the copy.
            Serializer.Deserialize(Serializer.Serialize(sourceItem), container);

            // Replaces the name copied from the source with one built from the type's display name
            // and an index taken from the list's length.
            if (typeof(IConfigItemContainerWithName).IsAssignableFrom(container.GetType()))
            {
                ((IConfigItemContainerWithName)container).Name.Value = CreateNameWithIndex(excludeType, list.Count() + 1);
            }

            ProcessCreatedItem(container);
        }

        /// <summary>
        /// Recursively prepares a newly created container tree. Every container reached gets a
        /// fresh Guid id, and each empty list of containers gets one new default element. Parent is
        /// excluded from both branches, so the walk never climbs back up and bounces between parent
        /// and child without end. The Children list is also excluded from the list branch.
        /// </summary>
        private static void ProcessCreatedItem(IConfigItemContainer container)
        {
            container.Id = Guid.NewGuid().ToString();
            var containerType = container.GetType();
            foreach (var property in CachedReflectionFunctions.GetProperties(containerType))
            {
                // A property counts as a list when its type implements the non-generic IList and
                // has at least one generic argument, as List<T> does. Its first generic argument
                // is taken as the element type.
                if (property.Property.PropertyType.GetInterfaces().Any(e => e == typeof(IList)) && property.Property.PropertyType.GetGenericArguments().Count() > 0)
                {
                    // Property names come from lambda expressions rather than string literals, so
                    // these comparisons follow a rename of Children or Parent.
                    var propertyName = ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IList<IConfigItemContainer>>(child => child.Children).Name;
                    if (property.Property.Name != propertyName)
                    {
                        var propertyNameParent = ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IConfigItemContainer>(child => child.Parent).Name;
                        if (property.Property.Name != propertyNameParent)
                        {
                            var genericType = property.Property.PropertyType.GetGenericArguments()[0];
                            if (typeof(IConfigItemContainer).IsAssignableFrom(genericType))
                            {
                                var list = property.Property.GetValue(container, null);
                                // An empty list is seeded with one new element, which is named
                                // with index 1 when its type carries a name, and that element is
                                // processed too. A non-empty list has each existing element
                                // processed instead.
                                if (((IEnumerable<IConfigItemContainer>)list).Count() == 0)
                                {
                                    IConfigItemContainer itemToAdd = null;
                                    if (typeof(IConfigItemContainerWithName).IsAssignableFrom(genericType))
                                    {
                                        itemToAdd = (IConfigItemContainerWithName)Activator.CreateInstance(genericType);
                                        ((IConfigItemContainerWithName)itemToAdd).Name.Value = CreateNameWithIndex(genericType, 1);
                                    }
                                    else
                                    {
                                        itemToAdd = (IConfigItemContainer)Activator.CreateInstance(genericType);
                                    }
                                    property.Property.PropertyType.GetMethod("Add").Invoke(list, new object[] { itemToAdd });
                                    ProcessCreatedItem(itemToAdd);
                                }
                                else
                                {
                                    foreach (IConfigItemContainer e in ((IEnumerable<IConfigItemContainer>)list))
                                    {
                                        ProcessCreatedItem(e);
                                    }
                                }
                            }
                        }
                    }
                }

                // Single container-valued properties are processed independently of the list
                // branch above, and a null value is skipped.
                if (typeof(IConfigItemContainer).IsAssignableFrom(property.Property.PropertyType))
                {
                    var propertyNameParent = ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IConfigItemContainer>(child => child.Parent).Name;
                    if (property.Property.Name != propertyNameParent)
                    {
                        var childContainer = (IConfigItemContainer)property.Property.GetValue(container, null);
                        if (childContainer != null)
                        {
                            ProcessCreatedItem(childContainer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Formats the localized CreateItemNameExpression with the type's display name and the
        /// index, resolved against ContainerList.
        /// </summary>
        private static string CreateNameWithIndex(Type excludeType, int index)
        {
            return LocalizedString.Format("CreateItemNameExpression", LanguageManager.GetDisplayName(excludeType), index).GetString("ContainerList");
        }

        internal sealed partial class ConfigItemJsonConverter : JsonConverter
        {
            protected IList<object> Items = new List<object>();

            /// <summary>
            /// Recurses on itself rather than handing values back to the serializer, and writes
            /// three shapes. IConfigItem values become the token built from GetJsonProperty, or
            /// null. Lists whose element type is a container or config item become arrays of
            /// recursively written elements. Anything else becomes an object holding c_Id for
            /// containers with an id, followed by every non-null member that GetProperties returns.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                if (value != null && typeof(IConfigItem).IsAssignableFrom(value.GetType()))
                {
                    var json = GetJsonProperty(value);
                    if (json != null)
                    {
                        // JToken.FromObject uses a default serializer, not the one passed in, so
                        // this converter is not applied to the item's value.
                        JToken.FromObject(json).WriteTo(writer);
                    }
                    else
                    {
                        writer.WriteNull();
                    }
                    return;
                }

                if (value == null)
                {
                    writer.WriteNull();
                }
                else if (value.GetType().GetInterfaces().Any(e => e == typeof(IList))
                     && value.GetType().GetGenericArguments().Count() > 0)
                {
                    var type = value.GetType().GetGenericArguments()[0];
                    if (typeof(IConfigItemContainer).IsAssignableFrom(type) || typeof(IConfigItem).IsAssignableFrom(type))
                    {
                        writer.WriteStartArray();
                        foreach (var item in (IEnumerable<object>)value)
                        {
                            WriteJson(writer, item, serializer);
                        }
                        writer.WriteEndArray();
                    }
                }
                else
                {
                    // GetProperties decides which fields and properties are written. Each is read
                    // through FieldInfo or PropertyInfo depending on its MemberType.
                    var properties = GetProperties(value.GetType()).ToList();
                    writer.WriteStartObject();
                    if (typeof(IConfigItemContainer).IsAssignableFrom(value.GetType()))
                    {
                        var containerValue = (IConfigItemContainer)value;
                        if (containerValue.Id != null)
                        {
                            writer.WritePropertyName("c_Id");
                            writer.WriteValue(containerValue.Id);
                        }
                    }
                    foreach (var property in properties)
                    {
                        var propertyValue = property.MemberType == MemberTypes.Field
                            ? ((FieldInfo)property).GetValue(value)
                            : ((PropertyInfo)property).GetValue(value, null);
                        // Null members are left out rather than written as null, so populating
                        // from this JSON leaves the target's current value for them in place.
                        if (propertyValue != null)
                        {
                            writer.WritePropertyName(property.Name);
                            WriteJson(writer, propertyValue, serializer);
                        }
                    }
                    writer.WriteEndObject();
                }
            }

            /// <summary>
            /// Never creates the target object. It fills existingValue in place and returns that
            /// same instance, so references to it held elsewhere stay valid. If the type is one
            /// this converter does not handle, or there is no existing instance, the current token
            /// and its children are skipped and existingValue is returned unchanged.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var jsonPropertyInfo = FindJsonProperty(existingValue);

                if (!ConfigConverterAbilityHelper.CanConvert(objectType) || existingValue == null)
                {
                    reader.Skip();
                    return existingValue;
                }

                switch (reader.TokenType)
                {
                    // Handle raw values
                    case JsonToken.String:
                    case JsonToken.Integer:
                    case JsonToken.Float:
                    case JsonToken.Boolean:
                    case JsonToken.Date:
                    case JsonToken.Bytes:
                    case JsonToken.Null:
                        {
                            // Scalar and null tokens are applied only through the JSON property
                            // found for existingValue: the token is deserialized to that
                            // property's type and set with SetJsonProperty. Without such a
                            // property, the token is skipped.
                            if (jsonPropertyInfo != null)
                            {
                                var jsonProperty = serializer.Deserialize(reader, jsonPropertyInfo.PropertyType);
                                SetJsonProperty(existingValue, jsonProperty);
                            }
                            else
                            {
                                reader.Skip();
                            }
                            break;
                        }

                    // Handle complex objects
                    case JsonToken.StartObject:
                        {
                            // A config item object is populated directly when no JSON property was
                            // found. Otherwise the object is loaded and populated into the value
                            // that GetJsonProperty returns.
                            if (typeof(IConfigItem).IsAssignableFrom(objectType))
                            {
                                if (jsonPropertyInfo == null)
                                {
                                    serializer.Populate(reader, existingValue);
                                }
                                else
                                {
                                    var jsonObject = JObject.Load(reader);
                                    serializer.Populate(jsonObject.CreateReader(), GetJsonProperty(existingValue));
                                }
                            }
                            else if (typeof(IConfigItemContainer).IsAssignableFrom(objectType))
                            {
                                var obj = (existingValue as IConfigItemContainer);
                                if (obj != null)
                                {
                                    // The object is loaded into a JObject first, so m_Name and
                                    // c_Id can be read and assigned explicitly before the general
                                    // populate.
                                    var jsonObject = JObject.Load(reader);
                                    JToken token = null;

                                    if (typeof(IConfigItemContainerWithName).IsAssignableFrom(objectType))
                                    {
                                        token = jsonObject.GetValue("m_Name");
                                        if (token != null)
                                        {
                                            ((IConfigItemContainerWithName)obj).Name.Value = token.ToObject<string>();
                                        }
                                    }

                                    token = jsonObject.GetValue("c_Id");
                                    if (token != null)
                                    {
                                        obj.Id = token.ToObject<string>();
                                    }

                                    // Loading consumed the object from the original reader, so
                                    // Populate gets a fresh reader over the loaded JObject.
                                    reader = jsonObject.CreateReader();
                                }
                                serializer.Populate(reader, existingValue);
                            }
                            else
                            {
                                serializer.Populate(reader, existingValue);
                            }
                            break;
                        }

                    // Handle collections
                    case JsonToken.StartArray:
                        {
                            if (objectType.GetInterfaces().Any(e => e == typeof(IList)))
                            {
                                var type = objectType.GetGenericArguments()[0];
                                if (typeof(IConfigItemContainer).IsAssignableFrom(type) || typeof(IConfigItem).IsAssignableFrom(type))
                                {
                                    // The list is cleared, and each JSON element becomes a new
                                    // instance created with the element type's parameterless
                                    // constructor. Each instance is filled by a recursive ReadJson
                                    // and then appended. An array of three objects therefore
                                    // yields exactly three fresh elements, whatever the list held
                                    // before.
                                    var jsonArray = JArray.Load(reader);
                                    ((IList)existingValue).Clear();
                                    foreach (var jsonObject in jsonArray.Children())
                                    {
                                        var value = Activator.CreateInstance(type);
                                        var listReader = jsonObject.CreateReader();
                                        // ReadJson switches on the current token, so each element
                                        // reader must first be advanced onto the element's first
                                        // token. If that read yields nothing, the default instance
                                        // is still added unfilled.
                                        if (listReader.Read())
                                        {
                                            ReadJson(listReader, value.GetType(), value, serializer);
                                        }
                                        ((IList)existingValue).Add(value);
                                    }
                                }
                                else if (CanConvert(objectType))
                                {
                                    ((IList)existingValue).Clear();
                                    // Other convertible lists are cleared before Populate, because
                                    // populating a list appends to its existing contents.
                                    serializer.Populate(reader, existingValue);
                                }
                                else
                                {
                                    reader.Skip();
                                }
                            }
                            else
                            {
                                reader.Skip();
                            }
                            break;
                        }

                    // Ignore unknown tokens
                    default:
                        {
                            // Any other token is skipped together with its children.
                            reader.Skip();
                            break;
                        }
                }

                return existingValue;
            }

            /// <summary>
            /// Uses the same ConfigConverterAbilityHelper check that ReadJson applies to
            /// objectType.
            /// </summary>
            public override bool CanConvert(Type objectType)
            {
                return ConfigConverterAbilityHelper.CanConvert(objectType);
            }
        }
    }
}
