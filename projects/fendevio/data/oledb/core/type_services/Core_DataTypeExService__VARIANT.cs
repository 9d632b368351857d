/*
 * Singleton type service for the OLE DB VARIANT type, mapped to System.Object. Unlike the text
 * services it never inspects the value. The provider column size, the value parameter size and the
 * bind size all equal the VARIANT structure size from DBStructProps, even for null. Bind precision
 * and scale are 255, value precision and scale are 0, and parameter-info precision and scale are
 * null. Parameter-info and column-info sizes come from the base class helpers instead of the fixed
 * size.
 */
namespace fendevio.data.oledb.core.type_services
{
    using System;
    using System.Diagnostics;
    using fendevio.data.oledb.structure;
    using fendevio.lib.oledb;
    using fendevio.lib.structure;

    internal sealed class Core_DataTypeExService__VARIANT : Core_DataTypeExService
    {
        public static readonly Core_DataTypeExService__VARIANT Instance = new Core_DataTypeExService__VARIANT();

        private Core_DataTypeExService__VARIANT()
        {
        }

        #region Common methods

        override public Type ProviderType__GetDataType()
        {
            return Structure_TypeCache.TypeOf__System_Object; // DataType for Variant Is [System.Object].
        }

        override public long ProviderType__GetColumnSize(string TypeName, UIntPtr originalValue)
        {
            // Fixed VARIANT structure size. Neither TypeName nor originalValue is consulted.
            return DBStructProps.VARIANT.SizeOf;
        }

        #endregion

        #region  Методы определения параметров значения

        override public int Value_GetParamSize(object value)                                                    //  Of ValueType.
        {
            // Returns the same fixed size for every value, with null and DBNull included; no value
            // service is consulted.
            return DBStructProps.VARIANT.SizeOf;
        }

        override public byte Value_GetParamPrecision(object value)                                              //  Of ValueType.
        {
            return 0;
        }

        override public byte Value_GetParamScale(object value)                                                  //  Of ValueType.
        {
            return 0;
        }

        #endregion

         #region Методы определения параметров привязанного параметра (Bound Parameter)

        override public UIntPtr ParamBindInfo__GetSize(object value)                                            //  Of ValueType.
        {
            // The int size is cast to uint before UIntPtr because UIntPtr has explicit conversions
            // from uint and ulong, not from int.
            return (UIntPtr)(uint)DBStructProps.VARIANT.SizeOf;
        }

        override public byte ParamBindInfo__GetPrecision(object value)                                          //  Of ValueType.
        {
            // 255 here, while Value_GetParamPrecision returns 0 for the same value.
            return 255;
        }

        override public byte ParamBindInfo__GetScale(object value)                                              //  Of ValueType.
        {
            return 255;
        }

        #endregion

         #region GetParameterInfo
        override public int? ParamInfo_GetSize(TDBParamInfo ParamInfo)                                          //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);

            // Parameter-info size comes from the base helper, not from the fixed VARIANT size used
            // above.
            return new int?(Helper__GetParamSize(ParamInfo));
        }

        override public byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo)                                   //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);
            // Parameter info never yields a precision or scale for VARIANT.
            return null; // Checked. 18.06.2009.
        }

        override public byte? ParamInfo_GetScale(TDBParamInfo ParamInfo)                                       //  Of ValueType & ColumnFieldType.
        {
            Debug__CheckParamInfo(ParamInfo);
            return null; // Checked. 18.06.2009.
        }
        #endregion

        #region Methods of ColumnInfo
        override public Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo)                                 //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // The field type follows ProviderType__GetDataType, so column values surface as
            // System.Object.
            return this.ProviderType__GetDataType();
        }

        override public int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo)                                       //  Of ColumnFieldType.
        {
            Debug__CheckColumnInfo(ColumnInfo);
            // Column-info size also comes from the base helper rather than from
            // DBStructProps.VARIANT.SizeOf.
            return Helper__GetColumnSize(ColumnInfo);
        }
        #endregion

        #region -- Debug only utils ---------------------------

        [Conditional("DEBUG")]
        static private void Debug__CheckParamInfo(TDBParamInfo ParamInfo)
        {
        }

        [Conditional("DEBUG")]
        static private void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo)
        {
        }
        #endregion

    }//                                     class__Core_DataTypeExService__VARIANT---

}//                                       namespace_fendevio.data.oledb.core.type_services ---
