using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace galvotor.Library.Serialization
{
    /// <summary>
    /// Serializes to JSON down to a given depth: the root object's members are depth 1; objects
    /// that open below <c>maxDepth</c> are written without members, so deep graphs end there.
    /// </summary>
    public static class MaxDepthJsonSerializer
    {
        public static string SerializeObject(object objectToSerialize, int maxDepth)
        {
            using (var stringWriter = new StringWriter())
            {
                using (var jsonWriter = new DepthCountingJsonTextWriter(stringWriter))
                {
                    var settings = new JsonSerializerSettings
                    {
                        ContractResolver = new MaxDepthContractResolver(() => jsonWriter.CurrentDepth <= maxDepth),
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                    };
                    JsonSerializer.Create(settings).Serialize(jsonWriter, objectToSerialize);
                }
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Counts the objects and arrays that are open while writing.
        /// </summary>
        private sealed class DepthCountingJsonTextWriter : JsonTextWriter
        {
            public DepthCountingJsonTextWriter(TextWriter textWriter) : base(textWriter)
            {
            }

            public int CurrentDepth { get; private set; }

            public override void WriteStartObject()
            {
                CurrentDepth++;
                base.WriteStartObject();
            }

            public override void WriteEndObject()
            {
                CurrentDepth--;
                base.WriteEndObject();
            }

            public override void WriteStartArray()
            {
                CurrentDepth++;
                base.WriteStartArray();
            }

            public override void WriteEndArray()
            {
                CurrentDepth--;
                base.WriteEndArray();
            }
        }

        /// <summary>
        /// Writes a member only while the writer is not deeper than allowed.
        /// </summary>
        private sealed class MaxDepthContractResolver : DefaultContractResolver
        {
            private readonly System.Func<bool> _includeMember;

            public MaxDepthContractResolver(System.Func<bool> includeMember)
            {
                _includeMember = includeMember;
            }

            protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                System.Predicate<object> shouldSerialize = property.ShouldSerialize;
                property.ShouldSerialize = instance => _includeMember() && (shouldSerialize == null || shouldSerialize(instance));
                return property;
            }
        }
    }
}
