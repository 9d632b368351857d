/*
 * Describes the provider numeric type, exposed as Decimal with a fixed DBNUMERIC-sized buffer.
 * Precision and scale, unlike the size, come from the value itself: the Value_ methods look up a
 * value service for the value as OleDbType.Numeric and ask it. The ParamBindInfo methods call the
 * Value_ methods, so both paths agree. Described parameters report precision and scale straight
 * from ParamInfo, and column sizes go through the base helper.
 */
using System;

using fendevio.lib.oledb;
using fendevio.data.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
    internal sealed class Core_DataTypeExService__NUMERIC : Core_DataTypeExService
    {
        public static readonly Core_DataTypeExService__NUMERIC Instance = new Core_DataTypeExService__NUMERIC();

        private Core_DataTypeExService__NUMERIC() { }


        public override Type ProviderType__GetDataType()
        { return Structure_TypeCache.TypeOf__System_Decimal; }


        /// <summary>
        /// The column size is the DBNUMERIC struct size whatever the provider reports in TypeName
        /// or originalValue.
        /// </summary>
        public override Int64 ProviderType__GetColumnSize(String TypeName, UIntPtr originalValue)
        { return DBStructProps.DBNUMERIC.SizeOf; }
        public override Int32 Value_GetParamSize(Object value)
        { return DBStructProps.DBNUMERIC.SizeOf; }
        /// <summary>
        /// Returns 0 in two cases before the value is measured: the value is null or DBNull, or the
        /// value service's native descriptor has IsDigit false. Only a value that passes both
        /// checks reaches GetParamValuePrecision.
        /// </summary>
        public override Byte Value_GetParamPrecision(Object value)
        {
            // Checked first so that no value service is looked up for a missing value.
            if (DataType_ValueHelper.IsNullOrDbNull(value)) { return 0; }
            value_services.ValueService valueService = DataType_ValueHelper.GetValueService(
                                                value, OleDbType.Numeric);
            // A value that is not digit-typed falls back to 0 instead of asking the service for a
            // precision.
            if (!valueService.GetOleDbTypeDescr().NativeDescr.IsDigit) { return 0; }
            return valueService.GetParamValuePrecision(value);
        }
        /// <summary>
        /// Uses the same three steps as Value_GetParamPrecision (null check, IsDigit check, then
        /// ask the service), ending in GetParamValueScale.
        /// </summary>
        public override Byte Value_GetParamScale(Object value)
        {
            if (DataType_ValueHelper.IsNullOrDbNull(value)) { return 0; }
            value_services.ValueService valueService = DataType_ValueHelper.GetValueService(
                                                value, OleDbType.Numeric);
            if (!valueService.GetOleDbTypeDescr().NativeDescr.IsDigit) { return 0; }
            return valueService.GetParamValueScale(value);
        }


        public override UIntPtr ParamBindInfo__GetSize(Object value)
        { return (UIntPtr)DBStructProps.DBNUMERIC.SizeOf; }
        /// <summary>
        /// Delegating keeps bind precision and scale identical to the value path, including the 0
        /// for null and non-digit values.
        /// </summary>
        public override Byte ParamBindInfo__GetPrecision(Object value)
        { return Value_GetParamPrecision(value); }
        public override Byte ParamBindInfo__GetScale(Object value)
        { return Value_GetParamScale(value); }


        public override Int32? ParamInfo_GetSize(TDBParamInfo ParamInfo)
        { return Core_DataTypeExService.Helper__GetParamSize(ParamInfo); }
        /// <summary>
        /// Precision and scale pass through unchanged from the described parameter's bPrecision and
        /// bScale.
        /// </summary>
        public override Byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)
        { return ParamInfo.bPrecision; }
        public override Byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)
        { return ParamInfo.bScale; }


        public override Type ColumnInfo_GetFieldType(TDBColumnInfo
                                                     ColumnInfo)
        { return ProviderType__GetDataType(); }
        public override Int32 ColumnInfo_GetSize(TDBColumnInfo ColumnInfo)
        { return Core_DataTypeExService.Helper__GetColumnSize(ColumnInfo); }


        #region Debug
        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckParamInfo(TDBParamInfo ParamInfo)
        { }
        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo)
        { }
        #endregion
    }
}
