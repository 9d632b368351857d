/*
 * Reports metadata for arrays of variable-length ANSI text. Parameter sizes come from the ANSI
 * text presentation length given by the value service for the value and Array_VarChar. Null and
 * DBNull give 0, and negative lengths become 0. Precision and scale are 0 for values, 255 for
 * binding and null from parameter info. Provider column sizes are range-checked against long.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.type_services;

internal sealed class Core_DataTypeExService__ARRAY_VARCHAR : Core_DataTypeExService {
   /// <summary>
   /// Stateless singleton. The private constructor makes this field the only instance.
   /// </summary>
   public static readonly Core_DataTypeExService__ARRAY_VARCHAR Instance =
      new Core_DataTypeExService__ARRAY_VARCHAR();

   private Core_DataTypeExService__ARRAY_VARCHAR() {
   }

   public override Type ProviderType__GetDataType() {
      return structure.Structure_TypeCache.TypeOf__System_Array;
   }

   /// <summary>
   /// Returns originalValue as a long. Array_VarChar appears only in the failure message.
   /// </summary>
   public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) {
      return Helper__ProviderType__GetColumnSize(
         OleDbType.Array_VarChar, TypeName, originalValue
      );
   }

   /// <summary>
   /// Null or DBNull returns 0 before any value service is looked up.
   /// </summary>
   public override int Value_GetParamSize(object value) {
      if (DataType_ValueHelper.IsNullOrDbNull(value)) {
         return 0;
      }
      int L = DataType_ValueHelper.GetValueService(
         value, OleDbType.Array_VarChar
      ).GetAnsiTextPresentationLength(value);
      // A negative length is clamped to 0, so the parameter size is never negative.
      if (L < 0) {
         L = 0;
      }
      return L;
   }

   public override byte Value_GetParamPrecision(object value) {
      return 0;
   }

   public override byte Value_GetParamScale(object value) {
      return 0;
   }

   /// <summary>
   /// Null or DBNull returns 0. Otherwise the native ANSI length from the value service is returned
   /// unchanged.
   /// </summary>
   public override nuint ParamBindInfo__GetSize(object value) {
      if (DataType_ValueHelper.IsNullOrDbNull(value)) {
         return 0;
      }
      return DataType_ValueHelper.GetValueService(
         value, OleDbType.Array_VarChar
      ).ParamBindInfo__GetAnsiTextPresentationLength(value);
   }

   /// <summary>
   /// Binding reports 255 for both precision and scale.
   /// </summary>
   public override byte ParamBindInfo__GetPrecision(object value) {
      return 255;
   }

   public override byte ParamBindInfo__GetScale(object value) {
      return 255;
   }

   public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) {
      return Helper__GetParamSize(ParamInfo);
   }

   /// <summary>
   /// Parameter info reports no precision or scale for this type, so the result is null.
   /// </summary>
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
