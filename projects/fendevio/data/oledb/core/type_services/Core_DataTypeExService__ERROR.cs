/*
 * Maps the OLE DB error type to System.Int32 and reports a fixed SizeOf__ERROR size on every path.
 * Precision and scale never come from the value. The Value_ getters return 0, the bind-info
 * getters return Byte.MaxValue, and the parameter-info getters return null. Column field type and
 * parameter type agree because ColumnInfo_GetFieldType reuses ProviderType__GetDataType.
 */
using System;
using fendevio.data.oledb.core.value_services;

using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
  // Error
  internal sealed class Core_DataTypeExService__ERROR: Core_DataTypeExService
  {
    /// <summary>
    /// One stateless shared instance serves all callers, and the private constructor prevents more.
    /// </summary>
    public static readonly Core_DataTypeExService__ERROR Instance = new Core_DataTypeExService__ERROR();

    private Core_DataTypeExService__ERROR() {}
    
    public override Type ProviderType__GetDataType() { return Structure_TypeCache.TypeOf__System_Int32; }
    
    /// <summary>
    /// The size depends on neither TypeName nor originalValue.
    /// </summary>
    public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) { return DBStructProps.SizeOf__ERROR; }
    
    public override int Value_GetParamSize(Object value) { return DBStructProps.SizeOf__ERROR; }
    
    public override Byte Value_GetParamPrecision(Object value) { return 0; }
    
    public override Byte Value_GetParamScale(Object value) { return 0; }
    
    public override nuint ParamBindInfo__GetSize(Object value) { return DBStructProps.SizeOf__ERROR; }

    /// <summary>
    /// Byte.MaxValue (255) is returned here, while the matching Value_ getter returns 0.
    /// </summary>
    public override Byte ParamBindInfo__GetPrecision(Object value) { return Byte.MaxValue; }
    
    public override Byte ParamBindInfo__GetScale(Object value) { return Byte.MaxValue; }
    
    public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) { return Helper__GetParamSize(ParamInfo); }

    /// <summary>
    /// The provider's bPrecision and bScale are not consulted; this returns null.
    /// </summary>
    public override Byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) { return null; }
    
    public override Byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) { return null; }
    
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
