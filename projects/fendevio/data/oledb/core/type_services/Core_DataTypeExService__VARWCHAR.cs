/*
 * Singleton type service for the OLE DB VarWChar type, mapped to System.String. Value and bind
 * sizes come from the value's own service, looked up as VarWChar, as the length of its Unicode
 * text form. Null and DBNull count as zero, and negative value lengths are clamped to 0. Precision
 * and scale are 0 for values, 255 for bind info and null for parameter info. Parameter-info and
 * column sizes go through the base class helpers.
 */
namespace fendevio.data.oledb.core.type_services
{
    using System;
    using System.Diagnostics;
    using fendevio.data.oledb.core.value_services;
    using fendevio.data.oledb.structure;
    using fendevio.lib.oledb;
    using fendevio.lib.structure;

    internal sealed class Core_DataTypeExService__VARWCHAR : Core_DataTypeExService
    {
        /// <summary>
        /// The only instance, because the constructor is private. The class has no fields, so one
        /// shared object answers every caller.
        /// </summary>
        public static readonly Core_DataTypeExService__VARWCHAR Instance = new Core_DataTypeExService__VARWCHAR();

        private Core_DataTypeExService__VARWCHAR()
        {
        }

        #region Common methods

        override public Type ProviderType__GetDataType()
        {
            return Structure_TypeCache.TypeOf__System_String; // DataType for VarWChar Is [System.String].
        }

        override public long ProviderType__GetColumnSize(string TypeName, UIntPtr originalValue)
        {
            // Delegates to the base helper with OleDbType.VarWChar and the provider's type name
            // and raw size. Only that type argument differs from the VarChar and WChar services.
            return Helper__ProviderType__GetColumnSize(OleDbType.VarWChar, TypeName, originalValue);
        }

        #endregion

        #region Методы определения параметров значения

        override public int Value_GetParamSize(object value)                                //  Of ValueType.
        {
            if (DataType_ValueHelper.IsNullOrDbNull(value))
            {
                return 0;
            }

            // Measures the Unicode text form of the value, not its ANSI form as the VarChar
            // service does.
            int len = DataType_ValueHelper
                .GetValueService(value, OleDbType.VarWChar)
                .GetUnicodeTextPresentationLength(value);

            // A negative service result such as -1 becomes 0, so a parameter size is never
            // negative.
            if (len < 0) { return 0; }
            return len;
        }

        override public byte Value_GetParamPrecision(object value)
        {
            return 0;
        }

        override public byte Value_GetParamScale(object value)
        {
            return 0;
        }

        #endregion

         #region Методы определения параметров привязанного параметра (Bound Parameter)

        override public UIntPtr ParamBindInfo__GetSize(object value)
        {
            // Null and DBNull bind with zero size. Other values return the service's bind length
            // without clamping.
            if (DataType_ValueHelper.IsNullOrDbNull(value)) { return UIntPtr.Zero; }

            return DataType_ValueHelper.GetValueService(value, OleDbType.VarWChar).ParamBindInfo__GetUnicodeTextPresentationLength(value);
        }

        override public byte ParamBindInfo__GetPrecision(object value)
        {
            return 255; // OleDbType.VarWChar: bPrecision не установлено.
        }

        override public byte ParamBindInfo__GetScale(object value)
        {
            return 255; // OleDbType.VarWChar: bScale не установлено.
        }

        #endregion

         #region Методы определения параметров информационного объекта (TDBParamInfo) привязанного параметра

        override public int? ParamInfo_GetSize(TDBParamInfo ParamInfo)                      //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);
            // The base helper's size is always wrapped in a nullable, so parameter info reports a
            // size but no precision or scale.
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

        override public Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo)             //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // Column fields use the same System.String type as the provider type.
            return ProviderType__GetDataType();
        }

        override public int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo)                   //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // Column-info size goes through the base helper, which is shared with the other
            // services.
            return Helper__GetColumnSize(ColumnInfo);
        }
        #endregion

        #region -- Debug only utils ---------------------------

        /// <summary>
        /// Empty checks marked Conditional("DEBUG"); compilers omit every call to them when DEBUG
        /// is not defined.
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

    }//                                     class__Core_DataTypeExService__VARWCHAR ---
}//                                       namespace_fendevio.data.oledb.core.type_services
