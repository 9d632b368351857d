/*
 * Supplies per-type metadata for OLE DB data types: the .NET field type, and the size, precision
 * and scale for provider type rows, for parameter values, for parameter binding and for native
 * parameter and column descriptions. Each concrete subclass overrides every abstract member for
 * one type. The protected static helpers narrow native unsigned sizes to int or long, and build
 * and raise an OleDbException when the value does not fit.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.type_services;

internal abstract class Core_DataTypeExService {

   public abstract Type ProviderType__GetDataType();

   public abstract long ProviderType__GetColumnSize(string TypeName, nuint originalValue);

   public abstract int Value_GetParamSize(object value);

   public abstract byte Value_GetParamPrecision(object value);

   public abstract byte Value_GetParamScale(object value);

   public abstract nuint ParamBindInfo__GetSize(object value);

   public abstract byte ParamBindInfo__GetPrecision(object value);

   public abstract byte ParamBindInfo__GetScale(object value);

   public abstract int? ParamInfo_GetSize(TDBParamInfo ParamInfo);

   public abstract byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo);

   public abstract byte? ParamInfo_GetScale(TDBParamInfo ParamInfo);

   public abstract Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo);

   public abstract int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo);

   /// <summary>
   /// Narrows the native parameter size to int. For example, a size of 4096 comes back as 4096. A
   /// size above int.MaxValue fails the check instead.
   /// </summary>
   protected static int Helper__GetParamSize(TDBParamInfo ParamInfo) {
      if (!UIntPtrUtils.CanConvertToInt32(ParamInfo.Size)) {
         OleDbException e = new OleDbException(
            HResultCode.E_FAIL,
            ErrSourceID.OleDbParameter, ErrMessageID.param_err__native_info__cant_process_size_5
         );
         // The values are pushed in a fixed order: ordinal, name, type id, flags and size. They
         // become the arguments of the error message, so the order must stay the same.
         e.push(ParamInfo.iOrdinal).push(ParamInfo.Name).push(ParamInfo.DataTypeID).push(
            ParamInfo.Flags).push(ParamInfo.Size);
         e.raise();
      }
      return (int)ParamInfo.Size;
   }

   protected static int Helper__GetColumnSize(TDBColumnInfo ColumnInfo) {
      if (!UIntPtrUtils.CanConvertToInt32(ColumnInfo.Size)) {
         OleDbException e = new OleDbException(
            HResultCode.E_FAIL,
            ErrSourceID.Core_ColumnInfo, ErrMessageID.column_err__native_info__cant_process_size_5
         );
         e.push(ColumnInfo.iOrdinal).push(ColumnInfo.Name).push(ColumnInfo.DataTypeID).push(
            ColumnInfo.Flags).push(ColumnInfo.Size);
         e.raise();
      }
      return (int)ColumnInfo.Size;
   }

   /// <summary>
   /// Widens the provider's column size to long for schema rows. mappedOleDbType and TypeName are
   /// used only to fill the error message.
   /// </summary>
   protected static long Helper__ProviderType__GetColumnSize(
      OleDbType mappedOleDbType, string TypeName, nuint originalValue) {
      if (!UIntPtrUtils.CanConvertToInt64(originalValue)) {
         OleDbException e = new OleDbException(
            HResultCode.E_FAIL,
            ErrSourceID.OleDbConnection, ErrMessageID.schema_err__provider_types__cant_process_size_3
         );
         e.push(TypeName).push(mappedOleDbType).push(originalValue);
         e.raise();
      }
      // The cast goes through ulong first. The check above keeps the value at or below
      // long.MaxValue, so the result cannot turn negative.
      return (long)(ulong)originalValue;
   }
}
