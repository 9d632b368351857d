using System;
using System.Diagnostics;
using System.Data.OleDb;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.type_services
{
    sealed class Core_DataTypeExService__ARRAY_CHAR : Core_DataTypeExService
    {
        public static readonly Core_DataTypeExService__ARRAY_CHAR Instance = new Core_DataTypeExService__ARRAY_CHAR();

        private Core_DataTypeExService__ARRAY_CHAR()
        {
        }

        // ProviderType
        ////
        public override Type ProviderType__GetDataType()
        {
            return structure.Structure_TypeCache.TypeOf__System_Array;
        }
        public override Int64 ProviderType__GetColumnSize(String TypeName, UIntPtr originalValue)
        {
            return Helper__ProviderType__GetColumnSize(OleDbType.Array_Char, TypeName, originalValue);
        }

        // ParamValue
        ////
        public override Int32       Value_GetParamSize(object value)    // ParamSize: OleDbParameter.Size
        {
            if(value.IsNullOrDbNull())             { return 0; }

            Int32 RetSize = value.GetValueService(OleDbType.Array_Char).GetAnsiTextPresentationLength(value);
            return ( (RetSize < 0) ? 0 : RetSize);
        }
        public override Byte        Value_GetParamPrecision(object value)   // ParamSize: OleDbParameter.Precision
        {
            return 0;
        }
        public override Byte        Value_GetParamScale(Object value)       // ParamSize: OleDbParameter.Scale
        {
            return 0;
        }

        // ParamBindInfo
        ////
        public override UIntPtr     ParamBindInfo__GetSize(Object value)    // ParamBindInfo.cbMaxLen
        {
            if(value.IsNullOrDbNull())             { return UIntPtr.Zero; }

            return value.GetValueService(OleDbType.Array_Char).ParamBindInfo__GetAnsiTextPresentationLength(value);
        }
        public override Byte        ParamBindInfo__GetPrecision(Object value)   // ParamBindInfo.bPrecision
        {
            return Byte.MaxValue;
        }
        public override Byte        ParamBindInfo__GetScale(Object value)   // ParamBindInfo.bScale
        {
            return Byte.MaxValue;
        }

        // ParamInfo
        ////
        public override Int32?      ParamInfo_GetSize(TDBParamInfo ParamInfo)       // OleDbParameter.Size
        {
            #if DEBUG
            Debug__CheckParamInfo(ParamInfo);
            #endif // DEBUG

            return Helper__GetParamSize(ParamInfo);
        }
        public override Byte?       ParamInfo_GetPrecision(TDBParamInfo ParamInfo)  // OleDbParameter.Precision
        {
            #if DEBUG
            Debug__CheckParamInfo(ParamInfo);
            #endif  // DEBUG

            return null;
        }
        public override Byte?       ParamInfo_GetScale(TDBParamInfo ParamInfo)      // OleDbParameter.Scale
        {
            #if DEBUG
            Debug__CheckParamInfo(ParamInfo);
            #endif  // DEBUG

            return null;
        }

        // ColumnInfo
        ////
        public override Type        ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo)   // DataTable Column Type
        {
            #if DEBUG
            Debug__CheckColumnInfo(ColumnInfo);
            #endif  // DEBUG

            return ProviderType__GetDataType();
        }
        public override Int32       ColumnInfo_GetSize(TDBColumnInfo ColumnInfo)        // DataTable Column Size
        {
            #if DEBUG
            Debug__CheckColumnInfo(ColumnInfo);
            #endif  // DEBUG

            return Helper__GetColumnSize(ColumnInfo);
        }


        // Debug Helper
        ////
        [Conditional("DEBUG")]
        static void Debug__CheckParamInfo(TDBParamInfo ParamInfo)
        {
        }

        [Conditional("DEBUG")]
        static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo)
        {
        }
    }
}
