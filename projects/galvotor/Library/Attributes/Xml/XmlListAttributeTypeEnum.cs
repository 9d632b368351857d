namespace galvotor.Library.Attributes.Xml
{
	/// <summary>
	/// The XML form of a list. None is 0 and so is the default. SOAP_ENC_Array marks a list written
	/// as a SOAP-encoded array.
	/// </summary>
	public enum XmlListAttributeTypeEnum
	{
		None,
		SOAP_ENC_Array,
		/// <summary>
		/// The list element carries the attribute List="unordered".
		/// </summary>
		Unordered
	}
}
