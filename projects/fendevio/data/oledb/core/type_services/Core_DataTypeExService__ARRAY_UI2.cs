/*
 * Reports metadata for arrays of 2-byte unsigned integers. Every value-based member ignores its
 * argument and returns the element size, precision 5 and scale 0. Sizes from native parameter and
 * column info go through the base helpers, and precision and scale are copied from the parameter
 * info. The class has one shared instance.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.type_services;

internal sealed class Core_DataTypeExService__ARRAY_UI2 : Core_DataTypeExService {
   /// <summary>
   /// A single shared instance is created here, and the private constructor stops any others. The
   /// class keeps no state, so the instance can be reused from any caller.
   /// </summary>
   public static readonly Core_DataTypeExService__ARRAY_UI2 Instance = new Core_DataTypeExService__ARRAY_UI2();

   private Core_DataTypeExService__ARRAY_UI2() {
   }

   public override Type ProviderType__GetDataType() {
      return structure.Structure_TypeCache.TypeOf__System_Array;
   }

   /// <summary>
   /// TypeName and originalValue are ignored. The reported size is the fixed element size.
   /// </summary>
   public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) {
      return DBStructProps.SizeOf__UI2;
   }

   public override int Value_GetParamSize(object value) {
      return DBStructProps.SizeOf__UI2;
   }

   /// <summary>
   /// The precision is 5 because the largest UInt16 value, 65535, has five decimal digits.
   /// </summary>
   public override byte Value_GetParamPrecision(object value) {
      return 5;
   }

   public override byte Value_GetParamScale(object value) {
      return 0;
   }

   public override nuint ParamBindInfo__GetSize(object value) {
      return DBStructProps.SizeOf__UI2;
   }

   public override byte ParamBindInfo__GetPrecision(object value) {
      return 5;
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
