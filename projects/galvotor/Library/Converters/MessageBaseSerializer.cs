using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Library.Interfaces;
using Newtonsoft.Json;

namespace galvotor.Library.Converters
{
    /// <summary>
    /// JSON for message arguments and results that may hold streams. A stream is not written into
    /// the JSON: it goes into a <see cref="CommunicationStreamHolder"/> (sent separately) and the
    /// JSON keeps the holder's id at its place; reading puts the holder's stream back there. A
    /// stream that is the whole object is written as null and its holder has no navigation.
    /// </summary>
    public static class MessageBaseSerializer
    {
        public static string SerializeObject(object objectToSerialize, out List<CommunicationStreamHolder> streams)
        {
            var converter = new StreamToHolderConverter(new List<CommunicationStreamHolder>());
            string result = JsonConvert.SerializeObject(objectToSerialize, converter);
            streams = converter.Holders;
            return result;
        }

        public static object DeserializeObject(string serializedObject, Type type, List<CommunicationStreamHolder> streams)
        {
            return JsonConvert.DeserializeObject(serializedObject, type, new StreamToHolderConverter(streams ?? new List<CommunicationStreamHolder>()));
        }

        /// <summary>
        /// Writes each stream as the id of its holder (the JSON path becomes the holder's
        /// navigation) and reads an id back as the holder's stream.
        /// </summary>
        private sealed class StreamToHolderConverter : Newtonsoft.Json.JsonConverter
        {
            public StreamToHolderConverter(List<CommunicationStreamHolder> holders)
            {
                Holders = holders;
            }

            public List<CommunicationStreamHolder> Holders { get; }

            public override bool CanConvert(Type objectType)
            {
                return typeof(Stream).IsAssignableFrom(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var stream = (Stream)value;
                CommunicationStreamHolder holder = Holders.FirstOrDefault(h => ReferenceEquals(h.Stream, stream));
                if (holder == null)
                {
                    holder = new CommunicationStreamHolder
                    {
                        Id = Guid.NewGuid().ToString(),
                        Navigation = string.IsNullOrEmpty(writer.Path) ? null : writer.Path,
                        Stream = stream
                    };
                    Holders.Add(holder);
                }

                if (holder.IsReturn)
                {
                    writer.WriteNull();
                }
                else
                {
                    writer.WriteValue(holder.Id);
                }
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType != JsonToken.String)
                {
                    return null;
                }
                string id = (string)reader.Value;
                return Holders.FirstOrDefault(h => h.Id == id)?.Stream;
            }
        }
    }
}
