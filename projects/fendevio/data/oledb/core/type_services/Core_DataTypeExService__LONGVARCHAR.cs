/*
 * Answers, for one provider data type, the metadata questions the Core_DataTypeExService base
 * asks: the CLR type (String), column and parameter sizes, and precision and scale. No size
 * depends on the value or on the described column or parameter, so every size path returns a fixed
 * ceiling. The single shared Instance holds no state.
 */
using System;

using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
    internal sealed class Core_DataTypeExService__LONGVARCHAR : Core_DataTypeExService
    {
        /// <summary>
        /// One shared instance is enough because no member reads or writes fields, and the private
        /// constructor keeps it the only one.
        /// </summary>
        public static readonly Core_DataTypeExService__LONGVARCHAR Instance = new Core_DataTypeExService__LONGVARCHAR();

        private Core_DataTypeExService__LONGVARCHAR() { }


        public override Type ProviderType__GetDataType()
        { return Structure_TypeCache.TypeOf__System_String; }


        /// <summary>
        /// The provider's TypeName and originalValue are ignored, so the size is Int32.MaxValue
        /// here, in Value_GetParamSize and in ColumnInfo_GetSize alike.
        /// </summary>
        public override Int64 ProviderType__GetColumnSize(String TypeName, UIntPtr originalValue)
        { return Int32.MaxValue; }
        public override Int32 Value_GetParamSize(Object value)
        { return Int32.MaxValue; }
        public override Byte Value_GetParamPrecision(Object value)
        { return 0; }
        public override Byte Value_GetParamScale(Object value)
        { return 0; }


        public override UIntPtr ParamBindInfo__GetSize(Object value)
        { return (UIntPtr)UIntPtrUtils.MaxValue; }
        /// <summary>
        /// Binding reports Byte.MaxValue for precision and scale, while the Value_ methods report 0
        /// for the same type.
        /// </summary>
        public override Byte ParamBindInfo__GetPrecision(Object value)
        { return Byte.MaxValue; }
        public override Byte ParamBindInfo__GetScale(Object value)
        { return Byte.MaxValue; }


        /// <summary>
        /// All three parameter-info answers are null, so ParamInfo is never read for this type.
        /// </summary>
        public override Int32? ParamInfo_GetSize(TDBParamInfo ParamInfo)
        { return null; }
        public override Byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)
        { return null; }
        public override Byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)
        { return null; }


        /// <summary>
        /// Delegating keeps the column field type equal to the provider type (String).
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
