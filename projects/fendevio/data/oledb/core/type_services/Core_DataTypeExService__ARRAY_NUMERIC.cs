/*
 * Supplies fixed typing and sizing facts for a column or parameter of this array kind through one
 * shared Instance. Sizes on the provider, value and binding paths come from
 * DBStructProps.DBNUMERIC.SizeOf. Precision and scale are fixed at 0 on the Value_ and
 * ParamBindInfo paths. The ParamInfo members pass through the record's bPrecision and bScale, so
 * nonzero precision can come only from a parameter record.
 */
using System;

using fendevio.data.oledb.structure;
using fendevio.lib.oledb;


namespace fendevio.data.oledb.core.type_services
{
	// All instances of this type must be stateless! Static properties are allowed but must be readonly and have no side effects.
	internal sealed class Core_DataTypeExService__ARRAY_NUMERIC : Core_DataTypeExService
	{
		/// <summary>
		/// Private, so Instance is the one object of this class.
		/// </summary>
		private Core_DataTypeExService__ARRAY_NUMERIC() { }
		public static readonly Core_DataTypeExService__ARRAY_NUMERIC Instance = new Core_DataTypeExService__ARRAY_NUMERIC();
		public override Type ProviderType__GetDataType() => Structure_TypeCache.TypeOf__System_Array;
		/// <summary>
		/// Both arguments are ignored; the DBNUMERIC struct size is widened to Int64.
		/// </summary>
		public override Int64 ProviderType__GetColumnSize( String TypeName, UIntPtr originalValue ) => DBStructProps.DBNUMERIC.SizeOf;
		public override Int32 Value_GetParamSize( Object value ) => DBStructProps.DBNUMERIC.SizeOf;
		public override Byte Value_GetParamPrecision( Object value ) => 0;
		public override Byte Value_GetParamScale( Object value ) => 0;

		public override UIntPtr ParamBindInfo__GetSize( Object value ) => (UIntPtr) DBStructProps.DBNUMERIC.SizeOf;
		/// <summary>
		/// Returns zero, the same as the Value_ members, unlike the kinds that return Byte.MaxValue
		/// on this path.
		/// </summary>
		public override Byte ParamBindInfo__GetPrecision( Object value ) => 0;
		public override Byte ParamBindInfo__GetScale( Object value ) => 0;

		public override Int32? ParamInfo_GetSize( TDBParamInfo ParamInfo ) => Helper__GetParamSize( ParamInfo );
		/// <summary>
		/// bPrecision and bScale are returned unchanged, replacing the 0 reported on the value and
		/// binding paths.
		/// </summary>
		public override Byte? ParamInfo_GetPrecision( TDBParamInfo ParamInfo ) => ParamInfo.bPrecision;
		public override Byte? ParamInfo_GetScale( TDBParamInfo ParamInfo ) => ParamInfo.bScale;

		public override Type ColumnInfo_GetFieldType( TDBColumnInfo ColumnInfo ) => ProviderType__GetDataType();
		/// <summary>
		/// Column size goes through the base helper and is not fixed to DBNUMERIC.SizeOf.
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
