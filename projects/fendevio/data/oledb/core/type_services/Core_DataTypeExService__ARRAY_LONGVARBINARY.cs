/*
 * Supplies fixed typing and sizing facts for a column or parameter of this array kind through one
 * shared Instance. Sizes are constants: Int32.MaxValue (2147483647) on the provider, value and
 * column paths, and the UIntPtrUtils maximum for binding. No length is read from a value, record
 * or column. The ParamInfo members return null for size, precision and scale, and
 * ColumnInfo_GetSize does not use the base helper.
 */
using System;

using fendevio.data.oledb.structure;
using fendevio.lib.oledb;


namespace fendevio.data.oledb.core.type_services
{
	// All instances of this type must be stateless! Static properties are allowed but must be readonly and have no side effects.
	internal sealed class Core_DataTypeExService__ARRAY_LONGVARBINARY : Core_DataTypeExService
	{
		/// <summary>
		/// Private, so Instance is the one object of this class.
		/// </summary>
		private Core_DataTypeExService__ARRAY_LONGVARBINARY() { }
		public static readonly Core_DataTypeExService__ARRAY_LONGVARBINARY Instance = new Core_DataTypeExService__ARRAY_LONGVARBINARY();
		public override Type ProviderType__GetDataType() => Structure_TypeCache.TypeOf__System_Array;
		/// <summary>
		/// The result is Int32.MaxValue widened to Int64, giving 2147483647 for every TypeName and
		/// originalValue.
		/// </summary>
		public override Int64 ProviderType__GetColumnSize( String TypeName, UIntPtr originalValue ) => Int32.MaxValue;
		public override Int32 Value_GetParamSize( Object value ) => Int32.MaxValue;
		public override Byte Value_GetParamPrecision( Object value ) => 0;
		public override Byte Value_GetParamScale( Object value ) => 0;

		/// <summary>
		/// The bind size is built from UIntPtrUtils.MaxValue, not from the Int32.MaxValue used by
		/// the other size members.
		/// </summary>
		public override UIntPtr ParamBindInfo__GetSize( Object value ) => new UIntPtr( fendevio.lib.structure.UIntPtrUtils.MaxValue );
		public override Byte ParamBindInfo__GetPrecision( Object value ) => Byte.MaxValue;
		public override Byte ParamBindInfo__GetScale( Object value ) => Byte.MaxValue;

		/// <summary>
		/// Returns null for size as well as precision and scale, so nothing is taken from the
		/// parameter record.
		/// </summary>
		public override Int32? ParamInfo_GetSize( TDBParamInfo ParamInfo ) => null;
		public override Byte? ParamInfo_GetPrecision( TDBParamInfo ParamInfo ) => null;
		public override Byte? ParamInfo_GetScale( TDBParamInfo ParamInfo ) => null;

		public override Type ColumnInfo_GetFieldType( TDBColumnInfo ColumnInfo ) => ProviderType__GetDataType();
		/// <summary>
		/// The column record is ignored; every column of this kind reports 2147483647.
		/// </summary>
		public override Int32 ColumnInfo_GetSize( TDBColumnInfo ColumnInfo ) => Int32.MaxValue;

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
