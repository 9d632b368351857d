/*
 * Supplies fixed typing and sizing facts for a column or parameter of this array kind through one
 * shared Instance. It reports the cached array type, SizeOf__UI1 as the size, precision 3 and
 * scale 0, whatever value or type name it receives. Only the ParamInfo and ColumnInfo members read
 * a record: size comes through the base helpers, and precision and scale come straight from the
 * parameter record.
 */
using System;

using fendevio.data.oledb.structure;
using fendevio.lib.oledb;


namespace fendevio.data.oledb.core.type_services
{
	// All instances of this type must be stateless! Static properties are allowed but must be readonly and have no side effects.
	internal sealed class Core_DataTypeExService__ARRAY_UI1 : Core_DataTypeExService
	{
		/// <summary>
		/// Private, so Instance is the one object of this class.
		/// </summary>
		private Core_DataTypeExService__ARRAY_UI1() { }
		public static readonly Core_DataTypeExService__ARRAY_UI1 Instance = new Core_DataTypeExService__ARRAY_UI1();
		public override Type ProviderType__GetDataType() => Structure_TypeCache.TypeOf__System_Array;
		/// <summary>
		/// Both arguments are ignored. The SizeOf__UI1 constant is also returned by
		/// Value_GetParamSize and, cast to UIntPtr, by ParamBindInfo__GetSize.
		/// </summary>
		public override Int64 ProviderType__GetColumnSize( String TypeName, UIntPtr originalValue ) => DBStructProps.SizeOf__UI1;
		public override Int32 Value_GetParamSize( Object value ) => DBStructProps.SizeOf__UI1;
		public override Byte Value_GetParamPrecision( Object value ) => 3;
		public override Byte Value_GetParamScale( Object value ) => 0;

		public override UIntPtr ParamBindInfo__GetSize( Object value ) => (UIntPtr) DBStructProps.SizeOf__UI1;
		/// <summary>
		/// Matches the Value_ members (3 and 0), keeping the value path and the binding path
		/// consistent.
		/// </summary>
		public override Byte ParamBindInfo__GetPrecision( Object value ) => 3;
		public override Byte ParamBindInfo__GetScale( Object value ) => 0;

		public override Int32? ParamInfo_GetSize( TDBParamInfo ParamInfo ) => Helper__GetParamSize( ParamInfo );
		/// <summary>
		/// The record's bPrecision and bScale pass through unchanged instead of the fixed 3 and 0.
		/// </summary>
		public override Byte? ParamInfo_GetPrecision( TDBParamInfo ParamInfo ) => ParamInfo.bPrecision;
		public override Byte? ParamInfo_GetScale( TDBParamInfo ParamInfo ) => ParamInfo.bScale;

		/// <summary>
		/// Delegating keeps the column field type equal to the provider data type.
		/// </summary>
		public override Type ColumnInfo_GetFieldType( TDBColumnInfo ColumnInfo ) => ProviderType__GetDataType();
		public override Int32 ColumnInfo_GetSize( TDBColumnInfo ColumnInfo ) => Helper__GetColumnSize( ColumnInfo );

		[System.Diagnostics.Conditional( "DEBUG" )]
		private static void Debug__CheckParamInfo( TDBParamInfo ParamInfo )
		{

		}

		/// <summary>
		/// Calls to this method are kept only in builds that define DEBUG.
		/// </summary>
		[System.Diagnostics.Conditional( "DEBUG" )]
		private static void Debug__CheckColumnInfo( TDBColumnInfo ColumnInfo )
		{

		}
	}
}
