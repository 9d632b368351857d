/*
 * Reports metadata for arrays of variable-length numeric values. Every size, precision and scale
 * for provider rows, values and binding is 0, whatever the argument. Only native parameter and
 * column info give real figures: their sizes are range-checked by the base helpers, and the
 * parameter's own precision and scale are passed through.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.type_services;

internal sealed class Core_DataTypeExService__ARRAY_VARNUMERIC : Core_DataTypeExService {
   /// <summary>
   /// Stateless singleton. The private constructor makes this field the only instance.
   /// </summary>
   public static readonly Core_DataTypeExService__ARRAY_VARNUMERIC Instance =
      new Core_DataTypeExService__ARRAY_VARNUMERIC();

   private Core_DataTypeExService__ARRAY_VARNUMERIC() {
   }

   public override Type ProviderType__GetDataType() {
      return structure.Structure_TypeCache.TypeOf__System_Array;
   }

   /// <summary>
   /// The provider's originalValue is ignored, and the column size is reported as 0.
   /// </summary>
   public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) {
      return 0;
   }

   /// <summary>
   /// Value-based size, precision and scale are all 0 here, even for a non-null value.
   /// </summary>
   public override int Value_GetParamSize(object value) {
      return 0;
   }

   public override byte Value_GetParamPrecision(object value) {
      return 0;
   }

   public override byte Value_GetParamScale(object value) {
      return 0;
   }

   /// <summary>
   /// Binding size, precision and scale are also 0 for every value.
   /// </summary>
   public override nuint ParamBindInfo__GetSize(object value) {
      return 0;
   }

   public override byte ParamBindInfo__GetPrecision(object value) {
      return 0;
   }

   public override byte ParamBindInfo__GetScale(object value) {
      return 0;
   }

   /// <summary>
   /// Unlike the value-based methods, this one returns the real native size. It raises an error
   /// when the size exceeds int.MaxValue.
   /// </summary>
   public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) {
      return Helper__GetParamSize(ParamInfo);
   }

   /// <summary>
   /// Precision and scale come straight from the native parameter description.
   /// </summary>
   public override byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) {
      return ParamInfo.bPrecision;
   }

   public override byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) {
      return ParamInfo.bScale;
   }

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
