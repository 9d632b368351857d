using System;
using System.Runtime.Serialization;

namespace galvotor.Library.Language.Objects
{
	/// <summary>
	/// Language object
	/// </summary>
	[DataContract]
	public class Language
	{
		/// <summary>
		/// Language description
		/// </summary>
		[DataMember]
		public string LanguageDescription { get; set; }

		/// <summary>
		/// Language code (ie. EN_us)
		/// </summary>
		[DataMember]
		public string LanguageCode { get; set; }

		/// <summary>
		/// Country flag image
		/// </summary>
		[DataMember]
		public byte[] CountryFlag { get; set; }

		/// <summary>
		/// Timestamp for last change made to language pack
		/// </summary>
		[DataMember]
		public DateTimeOffset? LastServerTimeStamp { get; set; }
	}
}
