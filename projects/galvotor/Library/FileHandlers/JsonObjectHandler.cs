using Newtonsoft.Json;
using System.IO;
using System;
using galvotor.Library.Serialization;

namespace galvotor.Library.FileHandlers
{
    /// <summary>
    /// Static helpers that turn objects into JSON text and back, using the default Newtonsoft.Json
    /// settings, for files, streams and strings.
    /// </summary>
    public static class JsonObjectHandler
    {
        public static void SerializeToJson<T>(T obj, string fileName, bool beautify = false)
        {
            // An existing file is removed first, so a failed write leaves no file at all rather
            // than the old content.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            // Open the file to write to
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            using (StreamWriter sw = new StreamWriter(fs))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                // The whole object is serialized to a string in memory before it is written, so
                // very large graphs need that much memory at once.
                if (beautify)
                    sw.Write(JsonConvert.SerializeObject(obj, Formatting.Indented));
                else
                    sw.Write(JsonConvert.SerializeObject(obj));
            }
        }

        /// <summary>
        /// Serializes an object into a valid path.
        /// </summary>
        /// <typeparam name="T">The type of object to serialize.</typeparam>
        /// <param name="obj">A reference to the object to serialize.</param>
        /// <param name="fileName">The path to save the JSON string to.</param>
        public static void SerializeToJson<T>(T obj, string fileName)
        {
            SerializeToJson(obj, fileName, false);
        }

        public static void SerializeToJson<T>(T obj, StreamWriter streamWriter)
        {
            SerializeToJson<T>(obj, streamWriter, false);
        }

        /// <summary>
        /// The caller owns the writer; it is neither flushed nor closed here, so the caller must
        /// flush it before the text reaches the underlying stream.
        /// </summary>
        public static void SerializeToJson<T>(T obj, StreamWriter streamWriter, bool beautify = false)
        {
            // This JsonWriter is never written to; the text goes through streamWriter directly.
            JsonWriter writer = new JsonTextWriter(streamWriter);
            if(beautify)
                streamWriter.Write(JsonConvert.SerializeObject(obj, Formatting.Indented));
            else
                streamWriter.Write(JsonConvert.SerializeObject(obj));
        }

        /// <summary>
        /// Parses the specified JSON string creating a reference to an object T.
        /// </summary>
        /// <typeparam name="T">The type of object to parse, such as "Alarm".</typeparam>
        /// <param name="_json">The raw json string.</param>
        /// <returns>A reference to the object containing the data found within the json string.</returns>
        public static T DeserializeFromJson<T>(string _json)
        {
            return JsonConvert.DeserializeObject<T>(_json);
        }

        /// <summary>
        /// Converts the json into an object. This is slower than DeserializeFromJson because it is
        /// not a generic call and requires additional reflection.
        /// </summary>
        /// <param name="json">The serialized JSON string.</param>
        /// <param name="type">The type of object to return, for example typeof(Guid).</param>
        /// <returns>An object of type type constructed from the JSON data.</returns>
        public static object DeserializeFromJson(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }

        /// <summary>
        /// Converts the object to a json representation.
        /// </summary>
        /// <typeparam name="T">The type of object to serialize.</typeparam>
        /// <param name="subject">A reference to the object that you want to serialize.</param>
        /// <returns>The json representation of the object.</returns>
        public static string SerializeToJson<T>(T subject)
        {
            return SerializeToJson(subject, false);
        }

        /// <summary>
        /// Converts the object to a json representation.
        /// </summary>
        /// <typeparam name="T">The type of object to serialize.</typeparam>
        /// <param name="subject">A reference to the object that you want to serialize.</param>
        /// <param name="beautify">Set to true if you want to include indenting and new lines.</param>
        /// <returns>The json representation of the object.</returns>
        public static string SerializeToJson<T>(T subject, bool beautify = false)
        {
            string result;

            if (beautify)
            {
                result = JsonConvert.SerializeObject(subject, Formatting.Indented);
            }
            else
            {
                result = JsonConvert.SerializeObject(subject);
            }

            return result;
        }

        /// <summary>
        /// Converts the object to a json representation.
        /// </summary>
        /// <param name="obj">A reference to the object that you want to serialize.</param>
        /// <returns>The json representation of the object.</returns>
        public static string SerializeToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Converts the string that was created by <see cref="SerializeMigrateableObject{T}(Serialization.ISerializedObjectMigrator{T}, T)"/>
        /// back into an object.
        /// </summary>
        public static T DeserializeAndMigrateObject<T>(string json, ISerializedObjectMigrator<T> migrator)
        {
            // Null, empty or whitespace-only input yields default(T) without calling the migrator.
            if (string.IsNullOrWhiteSpace(json))
                return default;

            // The outer JSON holds a version number and the inner object as a separate JSON
            // string; the migrator turns that string into T for the stored version.
            var serializedObject = DeserializeFromJson<VersionedSerializedObject>(json);

            return migrator.Deserialize(serializedObject.Object, serializedObject.Version);
        }

        /// <summary>
        /// Converts the object to a json representation and assigns it a version number.
        /// </summary>
        /// <returns>
        /// The json representation of the object with the assigned version number.
        /// </returns>
        public static string SerializeMigrateableObject<T>(ISerializedObjectMigrator<T> migrator, T subject)
        {
            // A null subject gives a null string, which DeserializeAndMigrateObject maps back to
            // default(T).
            if (subject is null)
                return null;

            // Get the serialized object
            string serializedSubject = migrator.Serialize(subject, out int version);

            // The migrator reports the version it wrote, and it is stored next to the payload so a
            // later read can pick the right migration.
            var versionedObject = new VersionedSerializedObject { Version = version, Object = serializedSubject };
            return SerializeToJson(versionedObject);
        }

        /// <summary>
        /// A missing file yields a new T() instead of an error. A file containing the JSON literal
        /// null yields null.
        /// </summary>
        public static T DeserializeFromJsonFile<T>(string fileName) where T : new()
        {
            T res = new T();
            if (File.Exists(fileName))
            {
                JsonSerializer serializer = new JsonSerializer();
                // FileShare.ReadWrite lets the file be read while another process holds it open
                // for writing.
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader sr = new StreamReader(fs))
                    res = (T)serializer.Deserialize(sr, typeof(T));
            }
            return res;
        }

        /// <summary>
        /// The new T() is always replaced by the deserialized value, so an empty stream yields
        /// null, not a new instance. The reader is not disposed here.
        /// </summary>
        public static T DeserializeFromJsonStream<T>(StreamReader stream) where T : new()
        {
            T res = new T();
            JsonSerializer serializer = new JsonSerializer();
            res = (T)serializer.Deserialize(stream, typeof(T));
            return res;
        }

        /// <summary>
        /// The caller owns and must dispose the returned stream. A null source gives an empty
        /// stream positioned at 0.
        /// </summary>
        public static Stream SerializeToJsonStream<T>(T source) where T : new()
        {
            var stream = new MemoryStream();

            if (source != null)
            {
                var serializer = new JsonSerializer();
                // leaveOpen is true so the MemoryStream survives the writer; the writer is only
                // flushed, not disposed. The UTF8 encoding writes a byte order mark first.
                var writer = new StreamWriter(stream, System.Text.Encoding.UTF8, 1024, true);
                serializer.Serialize(writer, source);
                writer.Flush();
            }

            // Rewinding lets the caller read from the start without seeking.
            stream.Position = 0;
            return stream;
        }
    }
}
