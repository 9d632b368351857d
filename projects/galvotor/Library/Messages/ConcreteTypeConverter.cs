using System;
using Newtonsoft.Json;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Concrete type converter for type &lt;TConcrete&gt;.
	/// </summary>
	/// <typeparam name="TConcrete"></typeparam>
	public class ConcreteTypeConverter<TConcrete> : JsonConverter
	{
		/// <summary>
		/// Accepts every type, so it must only be applied through the attribute to members whose
		/// values fit TConcrete.
		/// </summary>
		public override bool CanConvert(Type objectType)
		{
			// assuming you will only use this for objects you create
			// otherwise your deserialzed objects wont be the same
			return true;
		}

		public override object ReadJson(
		   JsonReader reader,
		   Type objectType,
		   object existingValue,
		   JsonSerializer serializer)
		{
			// Always reads the value as TConcrete, whatever objectType says.
			return serializer.Deserialize<TConcrete>(reader);
		}

		public override void WriteJson(
		   JsonWriter writer,
		   object value,
		   JsonSerializer serializer)
		{
			// Writes with the serializer's normal handling of the runtime value.
			serializer.Serialize(writer, value);
		}
	}
}
