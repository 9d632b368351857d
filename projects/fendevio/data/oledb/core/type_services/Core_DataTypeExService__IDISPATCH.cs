/*
 * Maps the OLE DB IDispatch type to System.Object and sizes it as a pointer, using SizeOf__Ptr on
 * every size path. An interface pointer has no digits. The Value_ getters report 0 precision and
 * scale, the bind-info getters report Byte.MaxValue, and the parameter-info getters report null.
 * The column field type reuses ProviderType__GetDataType.
 */
using System;
using fendevio.data.oledb.core.value_services;

using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
  // IDispatch
  internal sealed class Core_DataTypeExService__IDISPATCH: Core_DataTypeExService
  {
    /// <summary>
    /// The class is stateless, so one shared instance is used everywhere.
    /// </summary>
    public static readonly Core_DataTypeExService__IDISPATCH Instance = new Core_DataTypeExService__IDISPATCH();

    private Core_DataTypeExService__IDISPATCH() {}
    
    public override Type ProviderType__GetDataType() { return Structure_TypeCache.TypeOf__System_Object; }
    
    /// <summary>
    /// The pointer size is returned whatever the type name or original value.
    /// </summary>
    public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) { return DBStructProps.SizeOf__Ptr; }
    
    public override int Value_GetParamSize(Object value) { return DBStructProps.SizeOf__Ptr; }
    
    public override Byte Value_GetParamPrecision(Object value) { return 0; }
    
    public override Byte Value_GetParamScale(Object value) { return 0; }
    
    public override nuint ParamBindInfo__GetSize(Object value) { return DBStructProps.SizeOf__Ptr; }

    /// <summary>
    /// This returns 255 here, while Value_GetParamPrecision returns 0.
    /// </summary>
    public override Byte ParamBindInfo__GetPrecision(Object value) { return Byte.MaxValue; }
    
    public override Byte ParamBindInfo__GetScale(Object value) { return Byte.MaxValue; }
    
    public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) { return Helper__GetParamSize(ParamInfo); }

    /// <summary>
    /// This returns null and does not read the provider's bPrecision or bScale.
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
