/*
 * Describes the provider unsigned 16-bit integer type, surfaced as UInt16. Each fixed size is
 * DBStructProps.SizeOf__UI2, and precision and scale are the constants 5 and 0 on the value path
 * and the bind path. Described parameters keep their own bPrecision and bScale, and sizes for
 * described parameters and columns come from the base helpers.
 */
using System;

using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
    internal sealed class Core_DataTypeExService__UI2 : Core_DataTypeExService
    {
        /// <summary>
        /// Stateless singleton; the private constructor prevents other instances.
        /// </summary>
        public static readonly Core_DataTypeExService__UI2 Instance = new Core_DataTypeExService__UI2();

        private Core_DataTypeExService__UI2() { }


        public override Type ProviderType__GetDataType()
        { return Structure_TypeCache.TypeOf__System_UInt16; }


        public override Int64 ProviderType__GetColumnSize(String TypeName, UIntPtr originalValue)
        { return DBStructProps.SizeOf__UI2; }
        public override Int32 Value_GetParamSize(Object value)
        { return DBStructProps.SizeOf__UI2; }
        /// <summary>
        /// 5 is the digit count of UInt16.MaxValue: 65535 has five digits. The scale is 0 because
        /// the values are whole numbers.
        /// </summary>
        public override Byte Value_GetParamPrecision(Object value)
        { return 5; }
        public override Byte Value_GetParamScale(Object value)
        { return 0; }


        public override UIntPtr ParamBindInfo__GetSize(Object value)
        { return (UIntPtr)DBStructProps.SizeOf__UI2; }
        /// <summary>
        /// Mirrors the value path's 5 and 0, so the two paths stay identical.
        /// </summary>
        public override Byte ParamBindInfo__GetPrecision(Object value)
        { return 5; }
        public override Byte ParamBindInfo__GetScale(Object value)
        { return 0; }


        public override Int32? ParamInfo_GetSize(TDBParamInfo ParamInfo)
        { return Core_DataTypeExService.Helper__GetParamSize(ParamInfo); }
        /// <summary>
        /// The provider's described precision and scale are passed through rather than the fixed 5
        /// and 0.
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
