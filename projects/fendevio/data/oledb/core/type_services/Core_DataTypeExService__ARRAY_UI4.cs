/*
 * Reports metadata for arrays of 4-byte unsigned integers. Sizes are the fixed element size
 * whatever the value, with precision 10 and scale 0. Native parameter and column sizes are checked
 * through the base helpers, and the parameter info's own precision and scale are passed through.
 * The class has one shared instance.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.type_services;

internal sealed class Core_DataTypeExService__ARRAY_UI4 : Core_DataTypeExService {
   /// <summary>
   /// Stateless singleton. The private constructor makes this field the only instance.
   /// </summary>
   public static readonly Core_DataTypeExService__ARRAY_UI4 Instance = new Core_DataTypeExService__ARRAY_UI4();

   private Core_DataTypeExService__ARRAY_UI4() {
   }

   public override Type ProviderType__GetDataType() {
      return structure.Structure_TypeCache.TypeOf__System_Array;
   }

   /// <summary>
   /// Both arguments are ignored, and the column size is the element size.
   /// </summary>
   public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) {
      return DBStructProps.SizeOf__UI4;
   }

   public override int Value_GetParamSize(object value) {
      return DBStructProps.SizeOf__UI4;
   }

   /// <summary>
   /// The precision is 10 because the largest UInt32 value, 4294967295, has ten decimal digits.
   /// </summary>
   public override byte Value_GetParamPrecision(object value) {
      return 10;
   }

   public override byte Value_GetParamScale(object value) {
      return 0;
   }

   public override nuint ParamBindInfo__GetSize(object value) {
      return DBStructProps.SizeOf__UI4;
   }

   public override byte ParamBindInfo__GetPrecision(object value) {
      return 10;
   }

   public override byte ParamBindInfo__GetScale(object value) {
      return 0;
   }

   /// <summary>
   /// Raises an OleDbException when the native size does not fit in int.
   /// </summary>
   public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) {
      return Helper__GetParamSize(ParamInfo);
   }

   public override byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) {
      return ParamInfo.bPrecision;
   }

   public override byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) {
      return ParamInfo.bScale;
   }

   public override Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo) {
      return ProviderType__GetDataType();
   }

   public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) {
      return Helper__GetColumnSize(ColumnInfo);
   }

   /// <summary>
   /// These calls are removed from builds without the DEBUG symbol.
   /// </summary>
   [Conditional("DEBUG")]
   private static void Debug__CheckParamInfo(TDBParamInfo ParamInfo) {
   }

   [Conditional("DEBUG")]
   private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo) {
   }
}
