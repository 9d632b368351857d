/*
 * Maps the OLE DB eight-byte signed integer type to System.Int64, with sizes fixed at SizeOf__I8.
 * Precision is 19 because Int64.MaxValue, 9223372036854775807, has nineteen digits, and scale is 0
 * for whole numbers. The Value_ and bind-info getters report these constants. The parameter-info
 * getters pass the provider's bPrecision and bScale through unchanged.
 */
using System;
using fendevio.data.oledb.core.value_services;

using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
  // I8
  internal sealed class Core_DataTypeExService__I8: Core_DataTypeExService
  {
    /// <summary>
    /// The class has no state, so one shared instance serves all lookups, and the private
    /// constructor prevents more.
    /// </summary>
    public static readonly Core_DataTypeExService__I8 Instance = new Core_DataTypeExService__I8();

    private Core_DataTypeExService__I8() {}
    
    public override Type ProviderType__GetDataType() { return Structure_TypeCache.TypeOf__System_Int64; }
    
    public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) { return DBStructProps.SizeOf__I8; }
    
    public override int Value_GetParamSize(Object value) { return DBStructProps.SizeOf__I8; }
    
    /// <summary>
    /// This is fixed for any value: both Int64 limits have nineteen digits.
    /// </summary>
    public override Byte Value_GetParamPrecision(Object value) { return 19; }
    
    public override Byte Value_GetParamScale(Object value) { return 0; }
    
    public override nuint ParamBindInfo__GetSize(Object value) { return DBStructProps.SizeOf__I8; }

    public override Byte ParamBindInfo__GetPrecision(Object value) { return 19; }
    
    public override Byte ParamBindInfo__GetScale(Object value) { return 0; }
    
    public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) { return Helper__GetParamSize(ParamInfo); }

    /// <summary>
    /// This comes from the provider's description rather than the constant 19, so it may differ
    /// from the bind path.
    /// </summary>
    public override Byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) { return ParamInfo.bPrecision; }
    
    public override Byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) { return ParamInfo.bScale; }
    
    public override Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo) { return ProviderType__GetDataType(); }
    
    public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) { return Helper__GetColumnSize(ColumnInfo); }

    [System.Diagnostics.ConditionalAttribute("DEBUG")]
    static void Debug__CheckParamInfo(TDBParamInfo ParamInfo)
    {
    }
    
    [System.Diagnostics.ConditionalAttribute("DEBUG")]
    static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo)
    {
    }
  }
}
