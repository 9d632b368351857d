using System;
using System.Diagnostics;
using System.Data.OleDb;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
    sealed class Core_DataTypeExService__ARRAY_CY : Core_DataTypeExService
    {
        public static readonly Core_DataTypeExService__ARRAY_CY Instance = new Core_DataTypeExService__ARRAY_CY();

        private Core_DataTypeExService__ARRAY_CY()
        {
        }

        // ProviderType
        ////
        public override Type ProviderType__GetDataType()
        {
            return Structure_TypeCache.TypeOf__System_Array;
        }
        public override Int64 ProviderType__GetColumnSize(String TypeName, UIntPtr originalValue)
        {
            return DBStructProps.CY.SizeOf;
        }

        // ParamValue
        ////
        public override Int32    Value_GetParamSize(object value)    // ParamSize: OleDbParameter.Size
        {
            return DBStructProps.CY.SizeOf;
        }
        public override Byte     Value_GetParamPrecision(object value)   // ParamSize: OleDbParameter.Precision
        {
            return 19;
        }
        public override Byte     Value_GetParamScale(Object value)       // ParamSize: OleDbParameter.Scale
        {
            return 0;
        }

        // ParamBindInfo
        ////
        public override UIntPtr     ParamBindInfo__GetSize(Object value)    // ParamBindInfo.cbMaxLen
        {
            return (UIntPtr)(UInt32)DBStructProps.CY.SizeOf;
        }
        public override Byte        ParamBindInfo__GetPrecision(Object value)   // ParamBindInfo.bPrecision
        {
            return 19;
        }
        public override Byte        ParamBindInfo__GetScale(Object value)   // ParamBindInfo.bScale
        {
            return 0;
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

            return ParamInfo.bPrecision;
        }
        public override Byte?       ParamInfo_GetScale(TDBParamInfo ParamInfo)      // OleDbParameter.Scale
        {
            #if DEBUG
            Debug__CheckParamInfo(ParamInfo);
            #endif  // DEBUG

            return ParamInfo.bScale;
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
