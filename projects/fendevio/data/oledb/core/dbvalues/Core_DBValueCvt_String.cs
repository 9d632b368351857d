namespace fendevio.data.oledb.core.dbvalues
{
	static class Core_DBValueCvt_String
	{
		/// <summary>
		/// Indexed by target type code; a null slot means there is no conversion from text to that
		/// type, and the slot order must match the other to_simple tables.
		/// </summary>
		public static readonly Core_DBValueCvt[] to_simple =
		{
			null,
			null, // SByte,
			null, // Int16,
			null, // Int32,
			null, // Int64,
			null, // Byte,
			null, // UInt16,
			null, // UInt32,
			null, // UInt64,
			null, // Single,
			null, // Double,
			null, // Decimal,
			null,
			null, // UIntPtr,
			null,
			null, // Boolean,
			null,
			null,
			Core_DBValueCvt_String_to_Guid.Instance, // Guid,
			Core_DBValueCvt_String_to_Char.Instance, // Char,
			null,
			null,
			null,
			null,
			null,
			Core_DBValueCvt_String_to_String.Instance, // String,
			null
		};

		/// <summary>
		/// Only conversion to a character array is offered for text.
		/// </summary>
		public static readonly Core_DBValueCvt[] to_array =
		{
			Core_DBValueCvt_String_to_Array.Instance,
		};
	}
}
