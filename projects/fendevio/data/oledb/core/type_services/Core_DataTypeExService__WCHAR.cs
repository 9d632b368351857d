/*
 * Singleton type service for the OLE DB WChar type, mapped to System.String. It matches the
 * VarWChar service except for the OleDbType it passes, so it measures values as Unicode text
 * through the value service found for WChar. Null and DBNull values size as zero, and negative
 * lengths are clamped to zero. Precision and scale are 0 for values, 255 when binding and null in
 * parameter info. Parameter-info and column-info sizes come from the base class helpers.
 */
namespace fendevio.data.oledb.core.type_services
{
    using System;
    using System.Diagnostics;
    using fendevio.data.oledb.core.value_services;
    using fendevio.data.oledb.structure;
    using fendevio.lib.oledb;
    using fendevio.lib.structure;

    internal sealed class Core_DataTypeExService__WCHAR : Core_DataTypeExService
    {
        /// <summary>
        /// Shared single instance; the private constructor stops others from being created, and the
        /// class keeps no state between calls.
        /// </summary>
        public static readonly Core_DataTypeExService__WCHAR Instance = new Core_DataTypeExService__WCHAR();

        private Core_DataTypeExService__WCHAR()
        {
        }

        #region Common methods

        override public Type ProviderType__GetDataType()
        {
            return Structure_TypeCache.TypeOf__System_String; // DataType for WChar Is [System.String].
        }

        override public long ProviderType__GetColumnSize(string TypeName, UIntPtr originalValue)
        {
            // The base helper decides the column size from OleDbType.WChar, the provider type name
            // and the raw size the provider gave.
            return Helper__ProviderType__GetColumnSize(OleDbType.WChar, TypeName, originalValue);
        }

        #endregion

        #region Методы определения параметров значения

        override public int Value_GetParamSize(object value)                                //  Of ValueType.
        {
            if (DataType_ValueHelper.IsNullOrDbNull(value))
            {
                return 0;
            }

            // The value service is chosen for this value as WChar, and its Unicode text length is
            // the parameter size.
            int len = DataType_ValueHelper
                .GetValueService(value, OleDbType.WChar)
                .GetUnicodeTextPresentationLength(value);

            // Guards against a negative length from the service: -1 yields 0.
            if (len < 0) { return 0; }
            return len;
        }

        override public byte Value_GetParamPrecision(object value)                          //  Of ValueType.
        {
            return 0;
        }

        override public byte Value_GetParamScale(object value)                              //  Of ValueType.
        {
            return 0;
        }

        #endregion

         #region Методы определения параметров привязанного параметра (Bound Parameter)

        override public UIntPtr ParamBindInfo__GetSize(object value)                        //  Of ValueType.        
        {
            // Null and DBNull bind with UIntPtr.Zero. For any other value the service's bind
            // length passes through without the clamp applied above.
            if (DataType_ValueHelper.IsNullOrDbNull(value)) { return UIntPtr.Zero; }

            return DataType_ValueHelper.GetValueService(value, OleDbType.WChar).ParamBindInfo__GetUnicodeTextPresentationLength(value);
        }

        override public byte ParamBindInfo__GetPrecision(object value)                      //  Of ValueType.
        {
            // Bind precision and scale are 255 while the value methods above return 0, so the two
            // levels differ for the same value.
            return 255; // OleDbType.WChar: bPrecision не установлено.
        }

        override public byte ParamBindInfo__GetScale(object value)                          //  Of ValueType.
        {
            return 255; // OleDbType.WChar: bScale не установлено.
        }

        #endregion

         #region Методы определения параметров информационного объекта (TDBParamInfo) привязанного параметра

        override public int? ParamInfo_GetSize(TDBParamInfo ParamInfo)                      //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);
            // Size comes from the base helper and is wrapped so it always has a value, while
            // precision and scale below are null.
            return new int?(Helper__GetParamSize(ParamInfo));
        }

        override public byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)               //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);
            return null;
        }

        override public byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)                   //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);
            return null;
        }
        #endregion

        #region Методы определения параметров информационного объекта (TDBColumnInfo)

        override public Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo)                 //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // The column field type is kept equal to ProviderType__GetDataType, System.String.
            return ProviderType__GetDataType();
        }

        override public int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo)                       //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // Column-info size is taken from the base helper, not from a fixed value.
            return Helper__GetColumnSize(ColumnInfo);
        }
        #endregion

        #region -- Debug only utils ---------------------------

        /// <summary>
        /// Both checks are empty, and ConditionalAttribute strips their calls when DEBUG is not
        /// defined.
        /// </summary>
        [Conditional("DEBUG")]
        static private void Debug__CheckParamInfo(TDBParamInfo ParamInfo)
        {
        }

        [Conditional("DEBUG")]
        static private void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo)
        {
        }
        #endregion

    }//                                     class__Core_DataTypeExService__WCHAR ---
}//                                       namespace_fendevio.data.oledb.core.type_services
