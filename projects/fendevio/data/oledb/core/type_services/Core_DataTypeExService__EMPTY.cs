/*
 * Maps the OLE DB empty type to System.Object and reports a fixed size for it, with no precision
 * or scale. The three getter families each give their own "none" answer. The Value_ getters return
 * 0, the bind-info getters return Byte.MaxValue, and the parameter-info getters return null. A
 * caller must check for the form that its own path uses.
 */
using System;
using fendevio.data.oledb.core.value_services;

using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
  // Empty
  internal sealed class Core_DataTypeExService__EMPTY: Core_DataTypeExService
  {
    /// <summary>
    /// The class holds no fields, so a single shared instance is enough, and the private
    /// constructor prevents any other.
    /// </summary>
    public static readonly Core_DataTypeExService__EMPTY Instance = new Core_DataTypeExService__EMPTY();

    private Core_DataTypeExService__EMPTY() {}
    
    public override Type ProviderType__GetDataType() { return Structure_TypeCache.TypeOf__System_Object; }
    
    /// <summary>
    /// TypeName and originalValue are ignored; the size is always SizeOf__EMPTY.
    /// </summary>
    public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) { return DBStructProps.SizeOf__EMPTY; }
    
    public override int Value_GetParamSize(Object value) { return DBStructProps.SizeOf__EMPTY; }
    
    public override Byte Value_GetParamPrecision(Object value) { return 0; }
    
    public override Byte Value_GetParamScale(Object value) { return 0; }
    
    public override nuint ParamBindInfo__GetSize(Object value) { return DBStructProps.SizeOf__EMPTY; }

    /// <summary>
    /// This returns 255 here, not the 0 that Value_GetParamPrecision gives for the same value.
    /// </summary>
    public override Byte ParamBindInfo__GetPrecision(Object value) { return Byte.MaxValue; }
    
    public override Byte ParamBindInfo__GetScale(Object value) { return Byte.MaxValue; }
    
    public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) { return Helper__GetParamSize(ParamInfo); }

    /// <summary>
    /// This returns null instead of the provider's bPrecision, unlike the numeric services such as
    /// decimal.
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
