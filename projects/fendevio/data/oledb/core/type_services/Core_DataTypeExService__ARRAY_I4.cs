/*
 * Supplies fixed typing and sizing facts for a column or parameter of this array kind through one
 * shared Instance. It reports the cached array type, SizeOf__I4 as the size, precision 10 and
 * scale 0, whatever value or type name is passed. Only the ParamInfo and ColumnInfo members read
 * their argument: size comes through the base helpers, and precision and scale come from the
 * parameter record.
 */
using System;

using fendevio.data.oledb.structure;
using fendevio.lib.oledb;


namespace fendevio.data.oledb.core.type_services
{
	// All instances of this type must be stateless! Static properties are allowed but must be readonly and have no side effects.
	internal sealed class Core_DataTypeExService__ARRAY_I4 : Core_DataTypeExService
	{
		/// <summary>
		/// The private constructor leaves Instance as the one object of this class.
		/// </summary>
		private Core_DataTypeExService__ARRAY_I4() { }
		public static readonly Core_DataTypeExService__ARRAY_I4 Instance = new Core_DataTypeExService__ARRAY_I4();
		public override Type ProviderType__GetDataType() => Structure_TypeCache.TypeOf__System_Array;
		/// <summary>
		/// TypeName and originalValue are ignored. Value_GetParamSize returns the same SizeOf__I4
		/// constant, and ParamBindInfo__GetSize returns it cast to UIntPtr.
		/// </summary>
		public override Int64 ProviderType__GetColumnSize( String TypeName, UIntPtr originalValue ) => DBStructProps.SizeOf__I4;
		public override Int32 Value_GetParamSize( Object value ) => DBStructProps.SizeOf__I4;
		public override Byte Value_GetParamPrecision( Object value ) => 10;
		public override Byte Value_GetParamScale( Object value ) => 0;

		public override UIntPtr ParamBindInfo__GetSize( Object value ) => (UIntPtr) DBStructProps.SizeOf__I4;
		/// <summary>
		/// Matches Value_GetParamPrecision and Value_GetParamScale (10 and 0), so the value path
		/// and the binding path report the same numbers.
		/// </summary>
		public override Byte ParamBindInfo__GetPrecision( Object value ) => 10;
		public override Byte ParamBindInfo__GetScale( Object value ) => 0;

		public override Int32? ParamInfo_GetSize( TDBParamInfo ParamInfo ) => Helper__GetParamSize( ParamInfo );
		/// <summary>
		/// Precision and scale are passed through unchanged from the record's bPrecision and
		/// bScale, not replaced by the fixed 10 and 0.
		/// </summary>
		public override Byte? ParamInfo_GetPrecision( TDBParamInfo ParamInfo ) => ParamInfo.bPrecision;
		public override Byte? ParamInfo_GetScale( TDBParamInfo ParamInfo ) => ParamInfo.bScale;

		public override Type ColumnInfo_GetFieldType( TDBColumnInfo ColumnInfo ) => ProviderType__GetDataType();
		public override Int32 ColumnInfo_GetSize( TDBColumnInfo ColumnInfo ) => Helper__GetColumnSize( ColumnInfo );

		/// <summary>
		/// Calls to this method exist only in builds that define DEBUG.
		/// </summary>
		[System.Diagnostics.Conditional( "DEBUG" )]
		private static void Debug__CheckParamInfo( TDBParamInfo ParamInfo )
		{

		}

		[System.Diagnostics.Conditional( "DEBUG" )]
		private static void Debug__CheckColumnInfo( TDBColumnInfo ColumnInfo )
		{

		}
	}
}
