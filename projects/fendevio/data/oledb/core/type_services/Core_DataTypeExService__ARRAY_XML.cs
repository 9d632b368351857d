/*
 * Reports metadata for arrays of XML values as unbounded. Provider, value and column sizes are the
 * constant 0x7FFFFFFF, and the bind size is the largest value UIntPtrUtils gives. Native parameter
 * info yields null for size, precision and scale, and column size ignores the native description.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.type_services;

internal sealed class Core_DataTypeExService__ARRAY_XML : Core_DataTypeExService {
   /// <summary>
   /// Stateless singleton. The private constructor makes this field the only instance.
   /// </summary>
   public static readonly Core_DataTypeExService__ARRAY_XML Instance =
      new Core_DataTypeExService__ARRAY_XML();

   private Core_DataTypeExService__ARRAY_XML() {
   }

   public override Type ProviderType__GetDataType() {
      return structure.Structure_TypeCache.TypeOf__System_Array;
   }
   /// <summary>
   /// 0x7FFFFFFF equals int.MaxValue, which is 2147483647. The provider's originalValue is ignored.
   /// </summary>
   public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) {
      return 0x7FFFFFFF;
   }

   public override int Value_GetParamSize(object value) {
      return 0x7FFFFFFF;
   }

   public override byte Value_GetParamPrecision(object value) {
      return 0;
   }

   public override byte Value_GetParamScale(object value) {
      return 0;
   }

   /// <summary>
   /// The bind size is the maximum from UIntPtrUtils rather than the int.MaxValue used for the
   /// other sizes.
   /// </summary>
   public override nuint ParamBindInfo__GetSize(object value) {
      return new UIntPtr(UIntPtrUtils.MaxValue);
   }

   public override byte ParamBindInfo__GetPrecision(object value) {
      return 255;
   }

   public override byte ParamBindInfo__GetScale(object value) {
      return 255;
   }

   /// <summary>
   /// Size, precision and scale from parameter info are all null, and the native values are not
   /// read.
   /// </summary>
   public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) {
      return null;
   }

   public override byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) {
      return null;
   }

   public override byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) {
      return null;
   }

   public override Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo) {
      return ProviderType__GetDataType();
   }

   /// <summary>
   /// The native column size is not checked. The constant int.MaxValue is returned instead.
   /// </summary>
   public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) {
      return 0x7FFFFFFF;
   }

   [Conditional("DEBUG")]
   private static void Debug__CheckParamInfo(TDBParamInfo ParamInfo) {
   }

   [Conditional("DEBUG")]
   private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo) {
   }
}
