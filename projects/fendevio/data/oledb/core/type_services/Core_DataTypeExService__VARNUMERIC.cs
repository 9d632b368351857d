/*
 * Singleton type service for the OLE DB VarNumeric type, mapped to System.Decimal. Sizes are zero
 * at every level except parameter info and column info, which come from the base class helpers.
 * Precision and scale are read from the value instead. The value's service, looked up as
 * VarNumeric, supplies them only when its native type descriptor reports IsDigit. Bind precision
 * and scale reuse those value results, so null, DBNull or a non-digit value binds with 0 rather
 * than the 255 that the text services return.
 */
namespace fendevio.data.oledb.core.type_services
{
    using System;
    using System.Diagnostics;
    using fendevio.data.oledb.core.value_services;
    using fendevio.data.oledb.structure;
    using fendevio.lib.oledb;
    using fendevio.lib.structure;

    internal sealed class Core_DataTypeExService__VARNUMERIC : Core_DataTypeExService
    {
        public static readonly Core_DataTypeExService__VARNUMERIC Instance = new Core_DataTypeExService__VARNUMERIC();

        private Core_DataTypeExService__VARNUMERIC()
        {
        }

        #region Common methods

        override public Type ProviderType__GetDataType()
        {
            return Structure_TypeCache.TypeOf__System_Decimal; // DataType for VarNumeric Is [System.Decimal].
        }

        override public long ProviderType__GetColumnSize(string TypeName, UIntPtr originalValue)    //  Size for 'VarNumeric' Is '0'. 
        {
            // Zero whatever type name or raw size the provider reports.
            return 0;
        }

        #endregion

        #region Methods of ValueType

        override public int Value_GetParamSize(object value)                                //  Of ValueType.
        {
            // Zero for every value, because VarNumeric size is carried by precision and scale
            // here.
            return 0;
        }

        override public byte Value_GetParamPrecision(object value)                          //  Of ValueType.
        {
            // Null and DBNull carry no digits, so the precision is 0.
            if (DataType_ValueHelper.IsNullOrDbNull(value)) { return 0; }

            fendevio.data.oledb.core.value_services.ValueService VS = DataType_ValueHelper.GetValueService(value, OleDbType.VarNumeric);
            // A value whose service's native descriptor does not report IsDigit gets 0 without the
            // service being asked for a precision.
            if (!VS.GetOleDbTypeDescr().NativeDescr.IsDigit) { return 0; }
            return VS.GetParamValuePrecision(value);
        }

        override public byte Value_GetParamScale(object value)                              //  Of ValueType.
        {
            // Same guard sequence as for precision: null or DBNull gives 0, and so does a service
            // whose descriptor is not IsDigit.
            if (DataType_ValueHelper.IsNullOrDbNull(value)) { return 0; }

            fendevio.data.oledb.core.value_services.ValueService VS = DataType_ValueHelper.GetValueService(value, OleDbType.VarNumeric);
            if (!VS.GetOleDbTypeDescr().NativeDescr.IsDigit) { return 0; }
            return VS.GetParamValueScale(value);
        }

        #endregion

         #region Методы определения параметров привязанного параметра (Bound Parameter)

        /// <summary>
        /// Bind size is zero for every value, and the call is the same whatever the value.
        /// </summary>
        override public UIntPtr ParamBindInfo__GetSize(object value)                        //  Of ValueType.
        {
            // None Supported.

            return UIntPtr.Zero;
        }

        override public byte ParamBindInfo__GetPrecision(object value)                      //  Of ValueType.
        {
            // Reuses the value precision, so null and DBNull bind with 0, not 255.
            return Value_GetParamPrecision(value);
        }

        override public byte ParamBindInfo__GetScale(object value)                          //  Of ValueType.
        {
            return Value_GetParamScale(value);
        }

        #endregion

         #region Методы определения параметров информационного объекта (TDBParamInfo) привязанного параметра

        override public int? ParamInfo_GetSize(TDBParamInfo ParamInfo)                      //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);
            // Parameter-info size comes from the base helper, unlike the zero sizes elsewhere in
            // this service.
            return new int?(Helper__GetParamSize(ParamInfo));
        }

        override public byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)                //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);

            // Passes through the precision recorded in the parameter info, where the text services
            // return null.
            return ParamInfo.bPrecision;
        }

        override public byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)                    //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);

            // Passes through bScale from the parameter info in the same way.
            return ParamInfo.bScale;
        }
        #endregion

        #region Методы определения параметров информационного объекта (TDBColumnInfo)


        override public Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo)                 //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // Column fields surface as System.Decimal, the provider data type.
            return ProviderType__GetDataType();
        }

        override public int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo)                       //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // Column-info size comes from the base helper rather than the constant 0 used for the
            // provider type.
            return Helper__GetColumnSize(ColumnInfo);
        }
        #endregion

        #region -- Debug only utils ---------------------------

        [Conditional("DEBUG")]
        static private void Debug__CheckParamInfo(TDBParamInfo ParamInfo)
        {
        }

        [Conditional("DEBUG")]
        static private void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo)
        {
        }
        #endregion
    }//                                     class__Core_DataTypeExService__VARNUMERIC---
}//                                       namespace_fendevio.data.oledb.core.type_services
