/*
 * Describes the provider NULL type: values surface as Object, and every fixed size comes from
 * DBStructProps.SizeOf__NULL. Unlike the long text types, sizes for described parameters and
 * columns go through the base helpers, so they follow what the provider reported. Precision and
 * scale are 0 on the value path, Byte.MaxValue when binding and null from parameter info.
 */
using System;

using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
    internal sealed class Core_DataTypeExService__NULL : Core_DataTypeExService
    {
        /// <summary>
        /// Stateless singleton; the private constructor blocks other instances.
        /// </summary>
        public static readonly Core_DataTypeExService__NULL Instance = new Core_DataTypeExService__NULL();

        private Core_DataTypeExService__NULL() { }


        public override Type ProviderType__GetDataType()
        { return Structure_TypeCache.TypeOf__System_Object; }


        /// <summary>
        /// TypeName and originalValue are not consulted. The result is the same constant used by
        /// Value_GetParamSize and, after a cast, by ParamBindInfo__GetSize.
        /// </summary>
        public override Int64 ProviderType__GetColumnSize(String TypeName, UIntPtr originalValue)
        { return DBStructProps.SizeOf__NULL; }
        public override Int32 Value_GetParamSize(Object value)
        { return DBStructProps.SizeOf__NULL; }
        public override Byte Value_GetParamPrecision(Object value)
        { return 0; }
        public override Byte Value_GetParamScale(Object value)
        { return 0; }


        public override UIntPtr ParamBindInfo__GetSize(Object value)
        { return (UIntPtr)DBStructProps.SizeOf__NULL; }
        public override Byte ParamBindInfo__GetPrecision(Object value)
        { return Byte.MaxValue; }
        public override Byte ParamBindInfo__GetScale(Object value)
        { return Byte.MaxValue; }


        /// <summary>
        /// The size comes from the shared base helper reading ParamInfo, while precision and scale
        /// stay null.
        /// </summary>
        public override Int32? ParamInfo_GetSize(TDBParamInfo ParamInfo)
        { return Core_DataTypeExService.Helper__GetParamSize(ParamInfo); }
        public override Byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)
        { return null; }
        public override Byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)
        { return null; }


        /// <summary>
        /// Reuses ProviderType__GetDataType, so columns of this type also read as Object.
        /// </summary>
        public override Type ColumnInfo_GetFieldType(TDBColumnInfo
                                                     ColumnInfo)
        { return ProviderType__GetDataType(); }
        /// <summary>
        /// The column size is left to the base helper rather than the SizeOf__NULL constant.
        /// </summary>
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
