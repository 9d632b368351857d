/*
 * Describes the provider variable-length binary type, surfaced as Byte[]. Unlike the fixed-size
 * types, its sizes depend on input: the column size goes through the base helper with
 * OleDbType.VarBinary, and parameter sizes ask the value service for the value's binary
 * presentation length. A null or DBNull value gives a size of zero on both parameter paths.
 * Precision and scale are 0 on the value path, Byte.MaxValue when binding and null from parameter
 * info.
 */
using System;

using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
    internal sealed class Core_DataTypeExService__VARBINARY : Core_DataTypeExService
    {
        /// <summary>
        /// Stateless singleton; the private constructor keeps it unique.
        /// </summary>
        public static readonly Core_DataTypeExService__VARBINARY Instance = new Core_DataTypeExService__VARBINARY();

        private Core_DataTypeExService__VARBINARY() { }


        public override Type ProviderType__GetDataType()
        { return Structure_TypeCache.TypeOf__System_Array_Byte; }


        /// <summary>
        /// Passes VarBinary together with the provider's TypeName and originalValue, so the base
        /// helper decides the column size.
        /// </summary>
        public override Int64 ProviderType__GetColumnSize(String TypeName, UIntPtr originalValue)
        { return Core_DataTypeExService
                        .Helper__ProviderType__GetColumnSize(OleDbType
                                                             .VarBinary,
                                                             TypeName,
                                                             originalValue); }
        /// <summary>
        /// The size is the value's binary presentation length. For example, null returns 0 without
        /// a service lookup, and a service that reports -1 also yields 0.
        /// </summary>
        public override Int32 Value_GetParamSize(Object value)
        {
            if (DataType_ValueHelper.IsNullOrDbNull(value)) { return 0; }
            Int32 lResult = DataType_ValueHelper.GetValueService(value, OleDbType.VarBinary)
                                 .GetBinaryPresentationLength(value);
            // Clamps a negative length to 0 so callers never receive a negative parameter size.
            if (lResult < 0) { return 0; }
            return lResult;
        }
        public override Byte Value_GetParamPrecision(Object value)
        { return 0; }
        public override Byte Value_GetParamScale(Object value)
        { return 0; }


        /// <summary>
        /// Follows the same null rule as Value_GetParamSize, but the length comes from
        /// ParamBindInfo__GetBinaryPresentationLength as an unsigned UIntPtr, so no clamp is
        /// applied.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetSize(Object value)
        {
            if (DataType_ValueHelper.IsNullOrDbNull(value))
            { return UIntPtr.Zero; }
            return DataType_ValueHelper.GetValueService(value, OleDbType.VarBinary)
                        .ParamBindInfo__GetBinaryPresentationLength(value);
        }
        public override Byte ParamBindInfo__GetPrecision(Object value)
        { return Byte.MaxValue; }
        public override Byte ParamBindInfo__GetScale(Object value)
        { return Byte.MaxValue; }


        /// <summary>
        /// Sizes for described parameters and columns come from the base helpers, not from any
        /// value.
        /// </summary>
        public override Int32? ParamInfo_GetSize(TDBParamInfo ParamInfo)
        { return Core_DataTypeExService.Helper__GetParamSize(ParamInfo); }
        public override Byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)
        { return null; }
        public override Byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)
        { return null; }


        /// <summary>
        /// Reuses ProviderType__GetDataType, so columns of this type also read as Byte[].
        /// </summary>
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
