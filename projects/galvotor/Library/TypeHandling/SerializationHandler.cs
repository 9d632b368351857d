/*
 * Converts a CLR type and its data into a portable form and back again. Serialize records the root
 * class name, the class descriptions that SerializeType produces and the data as JSON text.
 * DeSerialize compiles those descriptions into a fresh assembly via DeSerializeType, finds the
 * root class there by simple name, and reads the JSON back as a List of that generated type. The
 * JsonConverter methods are found by reflection on first use and held in static fields, because
 * both calls must close them over types known only at run time.
 */
using galvotor.Library.Converters;
using galvotor.Library.TypeHandling.Classes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galvotor.Library.TypeHandling
{
    public static class SerializationHandler
    {
        static MethodInfo jsonSerializerMethod;
        /// <summary>
        /// Cached on first use; picks the one-argument generic JsonConverter.SerializeObject.
        /// </summary>
        static MethodInfo GetJsonSerializerMethod() {
            if (jsonSerializerMethod == null) {
                jsonSerializerMethod =
                    typeof(JsonConverter)
                    .GetMethods()
                    .Where(m => m.Name == nameof(JsonConverter.SerializeObject) && m.IsGenericMethodDefinition && m.GetParameters().Length == 1)
                    .FirstOrDefault();
            };

            return jsonSerializerMethod;
        }
        static void SetJsonSerializerMethod(MethodInfo methodInfo) {
            jsonSerializerMethod = methodInfo;
        }

        static MethodInfo jsonDeSerializerMethod;
        /// <summary>
        /// Matches on name alone and takes the first hit, so a single DeSerializeEmptyArray is
        /// relied on; below it is treated as a generic method definition that takes the JSON
        /// string.
        /// </summary>
        static MethodInfo GetJsonDeSerializerMethod() {
            if (jsonDeSerializerMethod == null) {
                jsonDeSerializerMethod =
                    typeof(JsonConverter)
                    .GetMethods()
                    .Where(m => m.Name == nameof(JsonConverter.DeSerializeEmptyArray))
                    .FirstOrDefault();
            };

            return jsonDeSerializerMethod;
        }
        static void SetJsonDeSerializerMethod(MethodInfo methodInfo) {
            jsonDeSerializerMethod = methodInfo;
        }

        public static SerializationContainer Serialize(Type type, IEnumerable data, Func<Type,Type> actualTypeGenerator = null) {
            var sc = new SerializationContainer();
            // Only the simple Name is stored, and DeSerialize finds the generated root class by
            // comparing against Type.Name.
            sc.ClassName = type.Name;

            var types = SerializeType.Serialize(type, actualTypeGenerator);

            sc.Classes = types.Values.ToList();

            var newType = type;
            if (actualTypeGenerator != null) {
                newType = actualTypeGenerator(newType);
            };

            if (data != null) {
                var sourceType = data.GetType();

                // The method is closed over the runtime type of data rather than IEnumerable, e.g.
                // SerializeObject<List<Order>> for a List<Order>, so the serializer sees the
                // concrete type.
                var methodInfo = GetJsonSerializerMethod().MakeGenericMethod(new[] { sourceType });

                sc.Data = (string)methodInfo.Invoke(null, new object[] { data });
            };

            return sc;
        }

        public static DeSerializationContainer DeSerialize(SerializationContainer source) {
            var assembly = DeSerializeType.DeSerialize(source.Classes);

            // Classes are emitted under their simple names, so the root is found the same way; if
            // no generated type has that name, newType is null and MakeGenericType throws.
            var newType = assembly.GetTypes().Where(t => t.Name == source.ClassName).FirstOrDefault();

            Type genericType = typeof(DeSerializationContainer<>).MakeGenericType(newType);
            Type genericListType = typeof(List<>).MakeGenericType(newType);

            // The instance is created through reflection because T is the generated type, then
            // handled as the non-generic DeSerializationContainer so its members can be set
            // without naming T.
            var dsc = (DeSerializationContainer)Activator.CreateInstance(genericType);
            dsc.Assembly = assembly;
            dsc.Type = newType;
            if (source.Data != null) {

                // The JSON text is read as List<newType>, e.g. List<Order> for a generated Order
                // class.
                var data = (IEnumerable)GetJsonDeSerializerMethod().MakeGenericMethod(new[] { genericListType })
                    .Invoke(null, new object[] { source.Data });

                dsc.Data = data;
            };

            return dsc;
        }
    }
}
