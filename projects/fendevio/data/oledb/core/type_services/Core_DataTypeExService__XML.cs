/*
 * Singleton type service for the OLE DB XML type, mapped to System.String. Sizes are fixed upper
 * bounds that ignore the value: 0x7fffffff (2147483647, int.MaxValue) for the provider column, the
 * value parameter and column info, and UIntPtrUtils.MaxValue for binding. Bind precision and scale
 * are 255 and value precision and scale are 0. All three parameter-info answers are null, and no
 * size here goes through a base helper.
 */
namespace fendevio.data.oledb.core.type_services
{
    using System;
    using System.Diagnostics;
    using fendevio.data.oledb.structure;
    using fendevio.lib.oledb;
    using fendevio.lib.structure;

    internal sealed class Core_DataTypeExService__XML : Core_DataTypeExService
    {
        /// <summary>
        /// Single shared instance; the private constructor stops other instances, and the service
        /// holds no state.
        /// </summary>
        public static readonly Core_DataTypeExService__XML Instance = new Core_DataTypeExService__XML();

        private Core_DataTypeExService__XML()
        {
        }

        #region Common methods

        override public Type ProviderType__GetDataType()
        {
            return Structure_TypeCache.TypeOf__System_String;         //  Managed type for BSTR is [System.String].
        }

        override public long ProviderType__GetColumnSize(string TypeName, UIntPtr originalValue)                   //  2147483647L
        {
            // Same bound as Value_GetParamSize and ColumnInfo_GetSize. Changing one of them
            // without the others makes column and parameter sizes disagree.
            return 0x7fffffff;
        }

        #endregion

         #region   Методы определения параметров значения

        override public int Value_GetParamSize(object value)                                                        //  Of ValueType.
        {
            // Returned for every value, null and DBNull included, without consulting any value
            // service.
            return 0x7fffffff;
        }

        override public byte Value_GetParamPrecision(object value)                                                  //  Of ValueType.
        {
            return 0;
        }

        override public byte Value_GetParamScale(object value)                                                      //  Of ValueType.
        {
            return 0;
        }

        #endregion

         #region  Методы определения параметров привязанного параметра (Bound Parameter)

        override public UIntPtr ParamBindInfo__GetSize(object value)                                                //  Of ValueType.
        {
            // Largest size UIntPtrUtils provides, whatever the value.
            return new UIntPtr(UIntPtrUtils.MaxValue); // OleDbType.XML: cbMaxLen не установлено, это от провайдера из зависит. 
        }

        override public byte ParamBindInfo__GetPrecision(object value)                                              //  Of ValueType.
        {

            return 255; // OleDbType.XML: bPrecision не установлено, поэтому = 255.
        }

        override public byte ParamBindInfo__GetScale(object value)                                                  //  Of ValueType.
        {
            return 255; // OleDbType.XML: bScale не установлено., поэтому = 255.
        }

        #endregion

         #region  Методы определения параметров информационного объекта (TDBParamInfo) привязанного параметра

        override public int? ParamInfo_GetSize(TDBParamInfo ParamInfo)                                              //  Of ValueType & ColumnFieldType.
        {
            // The size is null as well, so parameter info never reports a size for XML, while the
            // other services return the base helper's value.
            return null;
        }

        override public byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)                                       //  Of ValueType & ColumnFieldType.
        {
            return null;
        }

        override public byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)                                          //  Of ValueType & ColumnFieldType.
        {
            return null;
        }
        #endregion

        #region Методы определения параметров информационного объекта (TDBColumnInfo)

        override public Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo)                                    //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // Column fields surface as System.String, the same type as the provider type.
            return ProviderType__GetDataType();
        }

        override public int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo)                                          //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // A fixed bound rather than Helper__GetColumnSize, matching
            // ProviderType__GetColumnSize.
            return 0x7fffffff;
        }
        #endregion

        #region -- Debug only utils ---------------------------

        /// <summary>
        /// Empty and compiled out when DEBUG is not defined; unlike the column check, ParamInfo
        /// methods here make no call to it.
        /// </summary>
        [Conditional("DEBUG")]
        static private void Debug__CheckParamInfo(TDBParamInfo ParamInfo)
        {
        }

        [Conditional("DEBUG")]
        static private void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo)
        {
        }
        #endregion

    }//                                     class__Core_DataTypeExService__XML ---
}//                                       namespace_fendevio.data.oledb.core.type_services
