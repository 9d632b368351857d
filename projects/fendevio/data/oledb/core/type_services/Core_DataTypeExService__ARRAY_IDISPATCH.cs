/*
 * Supplies fixed typing and sizing facts for a column or parameter of this array kind through one
 * shared Instance. It uses the pointer size SizeOf__Ptr wherever a size is fixed. Precision and
 * scale differ by path: the Value_ members return 0, and the ParamBindInfo members return
 * Byte.MaxValue. The ParamInfo members return null, ignoring the record's bPrecision and bScale.
 */
using System;

using fendevio.data.oledb.structure;
using fendevio.lib.oledb;


namespace fendevio.data.oledb.core.type_services
{
	// All instances of this type must be stateless! Static properties are allowed but must be readonly and have no side effects.
	internal sealed class Core_DataTypeExService__ARRAY_IDISPATCH : Core_DataTypeExService
	{
		/// <summary>
		/// Private, so Instance is the one object of this class.
		/// </summary>
		private Core_DataTypeExService__ARRAY_IDISPATCH() { }
		public static readonly Core_DataTypeExService__ARRAY_IDISPATCH Instance = new Core_DataTypeExService__ARRAY_IDISPATCH();
		public override Type ProviderType__GetDataType() => Structure_TypeCache.TypeOf__System_Array;
		/// <summary>
		/// Both arguments are ignored. The result is SizeOf__Ptr widened to Int64, the same figure
		/// Value_GetParamSize returns as Int32.
		/// </summary>
		public override Int64 ProviderType__GetColumnSize( String TypeName, UIntPtr originalValue ) => DBStructProps.SizeOf__Ptr;
		public override Int32 Value_GetParamSize( Object value ) => DBStructProps.SizeOf__Ptr;
		public override Byte Value_GetParamPrecision( Object value ) => 0;
		public override Byte Value_GetParamScale( Object value ) => 0;

		public override UIntPtr ParamBindInfo__GetSize( Object value ) => (UIntPtr) DBStructProps.SizeOf__Ptr;
		/// <summary>
		/// Returns Byte.MaxValue (255) for precision and scale, while the Value_ members return 0
		/// for the same kind.
		/// </summary>
		public override Byte ParamBindInfo__GetPrecision( Object value ) => Byte.MaxValue;
		public override Byte ParamBindInfo__GetScale( Object value ) => Byte.MaxValue;

		public override Int32? ParamInfo_GetSize( TDBParamInfo ParamInfo ) => Helper__GetParamSize( ParamInfo );
		/// <summary>
		/// Null means no precision or scale is reported from the parameter record. Size, by
		/// contrast, still comes from the base helper.
		/// </summary>
		public override Byte? ParamInfo_GetPrecision( TDBParamInfo ParamInfo ) => null;
		public override Byte? ParamInfo_GetScale( TDBParamInfo ParamInfo ) => null;

		public override Type ColumnInfo_GetFieldType( TDBColumnInfo ColumnInfo ) => ProviderType__GetDataType();
		/// <summary>
		/// Column size goes through the base helper and is not fixed to SizeOf__Ptr.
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
