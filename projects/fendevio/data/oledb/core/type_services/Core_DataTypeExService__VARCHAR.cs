/*
 * Singleton type service for the OLE DB VarChar type. It answers size, precision and scale
 * questions for the provider type, a runtime value, a bound parameter, parameter info and column
 * info. Value and bind sizes come from the value's own value service as an ANSI text length, with
 * null and DBNull mapped to zero. Precision and scale are 0 for values, 255 for bind info and null
 * for parameter info. Parameter-info and column sizes defer to the base class helpers, and the
 * column field type is the provider data type, System.String.
 */
namespace fendevio.data.oledb.core.type_services
{
    using System;
    using System.Diagnostics;
    using fendevio.data.oledb.core.value_services;
    using fendevio.data.oledb.structure;
    using fendevio.lib.oledb;
    using fendevio.lib.structure;

    internal sealed class Core_DataTypeExService__VARCHAR : Core_DataTypeExService
    {
        /// <summary>
        /// The only instance, because the constructor is private. The class holds no state, so this
        /// one object serves every caller.
        /// </summary>
        public static readonly Core_DataTypeExService__VARCHAR Instance = new Core_DataTypeExService__VARCHAR();

        private Core_DataTypeExService__VARCHAR()
        {
        }

         #region Common methods

        override public Type ProviderType__GetDataType()
        {
            return Structure_TypeCache.TypeOf__System_String;         //  Object DataType for VarChar Is [System.String].
        }

        override public long ProviderType__GetColumnSize(string TypeName, UIntPtr originalValue)
        {
            // Delegates to the base helper with OleDbType.VarChar, passing the provider's type
            // name and the raw size the provider reported.
            return Helper__ProviderType__GetColumnSize(OleDbType.VarChar, TypeName, originalValue);
        }

        #endregion

         #region Методы определения параметров значения

        override public int Value_GetParamSize(object value)                                //  Of ValueType.
        {
            if (DataType_ValueHelper.IsNullOrDbNull(value))
            {
                return 0;
            }

            // The value service is looked up for this value as VarChar, so the result is the
            // length of the value's ANSI text form, not a property of the CLR object.
            int len = DataType_ValueHelper
              .GetValueService(value, OleDbType.VarChar)
              .GetAnsiTextPresentationLength(value);

            // A negative length from the service is clamped, e.g. -1 becomes 0, so the parameter
            // size is never negative.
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
            // Null and DBNull bind with size zero. Otherwise the service's bind length is returned
            // as is, without the clamp used in Value_GetParamSize.
            if (DataType_ValueHelper.IsNullOrDbNull(value)) { return UIntPtr.Zero; }

            return DataType_ValueHelper.GetValueService(value, OleDbType.VarChar).ParamBindInfo__GetAnsiTextPresentationLength(value);
        }

        override public byte ParamBindInfo__GetPrecision(object value)                      //  Of ValueType.
        {
            return 255; // OleDbType.VarChar: bPrecision не установлено.
        }

        override public byte ParamBindInfo__GetScale(object value)                          //  Of ValueType.
        {
            return 255; // OleDbType.VarChar: bScale не установлено.
        }

        #endregion

         #region Методы определения параметров информационного объекта (TDBParamInfo) привязанного параметра

        override public int? ParamInfo_GetSize(TDBParamInfo ParamInfo)                      //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);

            // Wraps the base helper's size, so this result always has a value, unlike the null
            // precision and scale below.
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
        override public Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo)                     //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // Reuses the provider data type, so column fields surface as System.String.
            return ProviderType__GetDataType();
        }

        override public int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo)                           //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            return Helper__GetColumnSize(ColumnInfo);
        }
        #endregion

        #region -- Debug only utils ---------------------------

        /// <summary>
        /// ConditionalAttribute drops every call to these empty checks from builds where DEBUG is
        /// not defined, so they cost nothing there.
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
    }//                                     class__Core_DataTypeExService__VARCHAR---

}//                                       namespace_fendevio.data.oledb.core.type_services
