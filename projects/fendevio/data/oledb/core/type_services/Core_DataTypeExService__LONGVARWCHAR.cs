/*
 * Supplies the Core_DataTypeExService answers for this long wide-text provider type: values
 * surface as String and precision and scale carry no digits. The sizes ignore their inputs and
 * return fixed ceilings: Int32.MaxValue on the provider, value and column paths, and
 * UIntPtrUtils.MaxValue when binding. Nothing is stored, so the one Instance can serve every
 * caller.
 */
using System;

using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
    internal sealed class Core_DataTypeExService__LONGVARWCHAR : Core_DataTypeExService
    {
        /// <summary>
        /// Stateless singleton; the private constructor prevents further instances.
        /// </summary>
        public static readonly Core_DataTypeExService__LONGVARWCHAR Instance = new Core_DataTypeExService__LONGVARWCHAR();

        private Core_DataTypeExService__LONGVARWCHAR() { }


        public override Type ProviderType__GetDataType()
        { return Structure_TypeCache.TypeOf__System_String; }


        /// <summary>
        /// TypeName and originalValue are not consulted, so every column of this type reports
        /// Int32.MaxValue.
        /// </summary>
        public override Int64 ProviderType__GetColumnSize(String TypeName, UIntPtr originalValue)
        { return Int32.MaxValue; }
        public override Int32 Value_GetParamSize(Object value)
        { return Int32.MaxValue; }
        public override Byte Value_GetParamPrecision(Object value)
        { return 0; }
        public override Byte Value_GetParamScale(Object value)
        { return 0; }


        /// <summary>
        /// The bind size is UIntPtrUtils.MaxValue cast to UIntPtr, not the Int32 ceiling used on
        /// the other paths.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetSize(Object value)
        { return (UIntPtr)UIntPtrUtils.MaxValue; }
        /// <summary>
        /// Bind precision and scale are Byte.MaxValue, unlike the 0 returned by
        /// Value_GetParamPrecision and Value_GetParamScale.
        /// </summary>
        public override Byte ParamBindInfo__GetPrecision(Object value)
        { return Byte.MaxValue; }
        public override Byte ParamBindInfo__GetScale(Object value)
        { return Byte.MaxValue; }


        /// <summary>
        /// Null for size, precision and scale, whatever the described parameter holds.
        /// </summary>
        public override Int32? ParamInfo_GetSize(TDBParamInfo ParamInfo)
        { return null; }
        public override Byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)
        { return null; }
        public override Byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)
        { return null; }


        /// <summary>
        /// Reuses ProviderType__GetDataType so both report String.
        /// </summary>
        public override Type ColumnInfo_GetFieldType(TDBColumnInfo
                                                     ColumnInfo)
        { return ProviderType__GetDataType(); }
        public override Int32 ColumnInfo_GetSize(TDBColumnInfo ColumnInfo)
        { return Int32.MaxValue; }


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
