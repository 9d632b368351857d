/*
 * Reports metadata for arrays of VARIANT values. Every size, whether for provider rows, values or
 * binding, is the fixed VARIANT structure size, whatever the arguments. Precision and scale are 0
 * for values, 255 for binding and null from parameter info. Native parameter and column sizes go
 * through the base int-range helpers.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.type_services;

internal sealed class Core_DataTypeExService__ARRAY_VARIANT : Core_DataTypeExService {
   /// <summary>
   /// Stateless singleton. The private constructor makes this field the only instance.
   /// </summary>
   public static readonly Core_DataTypeExService__ARRAY_VARIANT Instance = new Core_DataTypeExService__ARRAY_VARIANT();

   private Core_DataTypeExService__ARRAY_VARIANT() {
   }

   public override Type ProviderType__GetDataType() {
      return structure.Structure_TypeCache.TypeOf__System_Array;
   }

   /// <summary>
   /// Both arguments are ignored. The size is that of one VARIANT structure.
   /// </summary>
   public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) {
      return DBStructProps.VARIANT.SizeOf;
   }

   public override int Value_GetParamSize(object value) {
      return DBStructProps.VARIANT.SizeOf;
   }

   /// <summary>
   /// Precision and scale are 0 for values, while the binding methods below report 255.
   /// </summary>
   public override byte Value_GetParamPrecision(object value) {
      return 0;
   }

   public override byte Value_GetParamScale(object value) {
      return 0;
   }

   public override nuint ParamBindInfo__GetSize(object value) {
      return DBStructProps.VARIANT.SizeOf;
   }

   public override byte ParamBindInfo__GetPrecision(object value) {
      return 255;
   }

   public override byte ParamBindInfo__GetScale(object value) {
      return 255;
   }

   /// <summary>
   /// Raises an OleDbException when the native size does not fit in int.
   /// </summary>
   public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) {
      return Helper__GetParamSize(ParamInfo);
   }

   public override byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) {
      return null;
   }

   public override byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) {
      return null;
   }

   /// <summary>
   /// The field type is the same System.Array type that provider rows report.
   /// </summary>
   public override Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo) {
      return ProviderType__GetDataType();
   }

   /// <summary>
   /// Raises an OleDbException when the native column size does not fit in int.
   /// </summary>
   public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) {
      return Helper__GetColumnSize(ColumnInfo);
   }

   [Conditional("DEBUG")]
   private static void Debug__CheckParamInfo(TDBParamInfo ParamInfo) {
   }

   [Conditional("DEBUG")]
   private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo) {
   }
}
