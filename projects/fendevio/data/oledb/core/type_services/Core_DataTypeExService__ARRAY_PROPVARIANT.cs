/*
 * Supplies fixed typing and sizing facts for a column or parameter of this array kind through one
 * shared Instance. DBStructProps.PROPVARIANT.SizeOf is the fixed size on the provider, value and
 * binding paths. Precision and scale are 0 from the Value_ members, Byte.MaxValue from the
 * ParamBindInfo members, and null from the ParamInfo members. Size from a parameter or column
 * record goes through the base helpers.
 */
using System;

using fendevio.data.oledb.structure;
using fendevio.lib.oledb;


namespace fendevio.data.oledb.core.type_services
{
	// All instances of this type must be stateless! Static properties are allowed but must be readonly and have no side effects.
	internal sealed class Core_DataTypeExService__ARRAY_PROPVARIANT : Core_DataTypeExService
	{
		/// <summary>
		/// Private, so Instance is the one object of this class.
		/// </summary>
		private Core_DataTypeExService__ARRAY_PROPVARIANT() { }
		public static readonly Core_DataTypeExService__ARRAY_PROPVARIANT Instance = new Core_DataTypeExService__ARRAY_PROPVARIANT();
		public override Type ProviderType__GetDataType() => Structure_TypeCache.TypeOf__System_Array;
		/// <summary>
		/// TypeName and originalValue are ignored; the PROPVARIANT struct size is widened to Int64.
		/// </summary>
		public override Int64 ProviderType__GetColumnSize( String TypeName, UIntPtr originalValue ) => DBStructProps.PROPVARIANT.SizeOf;
		public override Int32 Value_GetParamSize( Object value ) => DBStructProps.PROPVARIANT.SizeOf;
		public override Byte Value_GetParamPrecision( Object value ) => 0;
		public override Byte Value_GetParamScale( Object value ) => 0;

		public override UIntPtr ParamBindInfo__GetSize( Object value ) => (UIntPtr) DBStructProps.PROPVARIANT.SizeOf;
		/// <summary>
		/// Returns Byte.MaxValue (255) here, while the Value_ members report 0 for the same kind.
		/// </summary>
		public override Byte ParamBindInfo__GetPrecision( Object value ) => Byte.MaxValue;
		public override Byte ParamBindInfo__GetScale( Object value ) => Byte.MaxValue;

		public override Int32? ParamInfo_GetSize( TDBParamInfo ParamInfo ) => Helper__GetParamSize( ParamInfo );
		/// <summary>
		/// Returns null, so the record's bPrecision and bScale are not passed on.
		/// </summary>
		public override Byte? ParamInfo_GetPrecision( TDBParamInfo ParamInfo ) => null;
		public override Byte? ParamInfo_GetScale( TDBParamInfo ParamInfo ) => null;

		public override Type ColumnInfo_GetFieldType( TDBColumnInfo ColumnInfo ) => ProviderType__GetDataType();
		/// <summary>
		/// Column size goes through the base helper and is not fixed to PROPVARIANT.SizeOf.
		/// </summary>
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
