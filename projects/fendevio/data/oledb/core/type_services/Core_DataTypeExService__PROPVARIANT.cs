/*
 * Describes a variant-holding provider type: values surface as Object, and each fixed size is
 * DBStructProps.PROPVARIANT.SizeOf whatever the value. Sizes for described parameters and columns
 * go through the base helpers instead. Precision and scale are 0 on the value path, Byte.MaxValue
 * when binding and null from parameter info.
 */
using System;

using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
    internal sealed class Core_DataTypeExService__PROPVARIANT : Core_DataTypeExService
    {
        /// <summary>
        /// Stateless singleton; the private constructor keeps this the only instance.
        /// </summary>
        public static readonly Core_DataTypeExService__PROPVARIANT Instance = new Core_DataTypeExService__PROPVARIANT();

        private Core_DataTypeExService__PROPVARIANT() { }


        public override Type ProviderType__GetDataType()
        { return Structure_TypeCache.TypeOf__System_Object; }


        /// <summary>
        /// TypeName and originalValue are ignored, so every column of this type gets the struct
        /// size.
        /// </summary>
        public override Int64 ProviderType__GetColumnSize(String TypeName, UIntPtr originalValue)
        { return DBStructProps.PROPVARIANT.SizeOf; }
        public override Int32 Value_GetParamSize(Object value)
        { return DBStructProps.PROPVARIANT.SizeOf; }
        public override Byte Value_GetParamPrecision(Object value)
        { return 0; }
        public override Byte Value_GetParamScale(Object value)
        { return 0; }


        /// <summary>
        /// Binding uses the same struct size cast to UIntPtr, so the value size and the bind size
        /// agree.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetSize(Object value)
        { return (UIntPtr)DBStructProps.PROPVARIANT.SizeOf; }
        public override Byte ParamBindInfo__GetPrecision(Object value)
        { return Byte.MaxValue; }
        public override Byte ParamBindInfo__GetScale(Object value)
        { return Byte.MaxValue; }


        /// <summary>
        /// Unlike the value path, the size here is read from the described parameter through the
        /// base helper.
        /// </summary>
        public override Int32? ParamInfo_GetSize(TDBParamInfo ParamInfo)
        { return Core_DataTypeExService.Helper__GetParamSize(ParamInfo); }
        public override Byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)
        { return null; }
        public override Byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)
        { return null; }


        /// <summary>
        /// Reuses ProviderType__GetDataType, so columns of this type also surface as Object.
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
