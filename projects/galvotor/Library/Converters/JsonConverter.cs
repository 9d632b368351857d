/*
 * Wraps Newtonsoft.Json to turn objects into JSON text or streams and back, using default
 * serializer settings. The string methods call JsonConvert directly, the depth-limited overload
 * hands off to MaxDepthJsonSerializer, and the stream methods leave the caller's stream open.
 * JsonCopy builds a copy by serializing and then deserializing, so the copy keeps only what
 * Newtonsoft writes and reads.
 */
using System.IO;
using System.Text;

using Newtonsoft.Json;
using galvotor.Library.Serialization;

namespace galvotor.Library.Converters
{

    public static class JsonConverter
    {

        public static string SerializeObject<T>(T objectToSerialize)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(objectToSerialize);
        }

		public static string SerializeObject<T>(T objectToSerialize, int maxDepth)
		{
			return MaxDepthJsonSerializer.SerializeObject(objectToSerialize, maxDepth);
		}

        public static string SerializeObject<T>(T objectToSerialize, bool doNotSerializeNullValue)
        {
            // Only when the flag is set does null give a null string. Otherwise null is written as
            // the JSON text null.
            if (doNotSerializeNullValue && objectToSerialize == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(objectToSerialize);
            }
        }

        public static void Serialize(object value, Stream s)
        {
            // Uses the default encoding, a 4096-byte buffer and leaveOpen set to true, so
            // disposing the writers keeps the caller's stream usable. Deserialize uses the same
            // encoding, so the two must change together.
            using (StreamWriter textWriter = new StreamWriter(s, Encoding.Default, 0x1000, true))
            {
                using (JsonTextWriter jsonWriter = new JsonTextWriter(textWriter))
                {
                    JsonSerializer ser = new JsonSerializer();
                    ser.Serialize(jsonWriter, value);
                    // Flushing the JSON writer first and then the text writer pushes all buffered
                    // text into the stream before the method returns.
                    jsonWriter.Flush();
                }
                textWriter.Flush();
            }
        }

        public static T Deserialize<T>(Stream s)
        {
            // If the stream starts with a byte order mark, that mark overrides the default
            // encoding. Setting leaveOpen keeps the caller's stream usable after reading.
            using (StreamReader textReader = new StreamReader(s, Encoding.Default, true, 0x1000, true))
            {
                using (JsonTextReader jsonReader = new JsonTextReader(textReader))
                {
                    JsonSerializer ser = new JsonSerializer();
                    return ser.Deserialize<T>(jsonReader);
                }
            }
        }

        public static T DeserializeObject<T>(string serializedObject)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(serializedObject);
        }

        /// <param name="serializedObject">the Json (or other formats) string</param>
        /// <param name="doNotDeSerializeNullValue">if the Json is NullOrEmpty do not try to deserialize and returns null/default</param>
        public static T DeserializeObject<T>(string serializedObject, bool doNotDeSerializeNullValue)
        {
            // Only a null string returns default(T) here. An empty string still goes to
            // JsonConvert.
            if (doNotDeSerializeNullValue && serializedObject == null)
            {
                return default(T);
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(serializedObject);
            }
        }

        /// <summary>
        /// Reads a JSON array into T (a list type); empty text gives an empty T instead of null.
        /// </summary>
        public static T DeSerializeEmptyArray<T>(string serializedObject) where T : new()
        {
            // Null, empty or whitespace text gives a new empty T; for example, a List<int> comes
            // back as an empty list. The literal JSON text null still goes through JsonConvert.
            if (string.IsNullOrWhiteSpace(serializedObject))
            {
                return new T();
            }
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(serializedObject);
        }

        public static T PopulateObject<T>(string serializedObject, ref T destination)
        {
            // Fills the existing instance with the members present in the JSON and returns that
            // same instance. The ref parameter is never reassigned.
            Newtonsoft.Json.JsonConvert.PopulateObject(serializedObject, destination);
            return destination;
        }

        public static string SerializeObject(object objectToSerialize)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(objectToSerialize);
        }

        public static string SerializeObject(object objectToSerialize, bool doNotSerializeNullValue)
        {
            if (doNotSerializeNullValue && objectToSerialize == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(objectToSerialize);
            }
        }

        public static object DeserializeObject(string serializedObject, System.Type type)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject(serializedObject, type);
        }

        public static TTarget JsonCopy<TTarget>(object source)
        {
            // The target type may differ from the source type, because members are matched by
            // their JSON names.
            return DeserializeObject<TTarget>(SerializeObject(source));
        }

        public static object JsonCopy(object source)
        {
            if (source == null)
            {
                return null;
            }
            // Deserializing into the source's runtime type keeps its concrete type instead of
            // producing a plain JSON object.
            return DeserializeObject(SerializeObject(source), source.GetType());
        }

    }

}
