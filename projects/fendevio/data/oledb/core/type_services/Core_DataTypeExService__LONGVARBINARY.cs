/*
 * Maps the OLE DB long variable-length binary type to a byte array and treats its length as
 * unbounded instead of fixed. Column and value sizes report Int32.MaxValue, and the bind size
 * reports UIntPtrUtils.MaxValue as a native-width unsigned integer. Parameter-info size returns
 * null instead of going through the base helper. Precision and scale are 0 on the Value_ path,
 * Byte.MaxValue on the bind path, and null on the parameter-info path.
 */
using System;
using fendevio.data.oledb.core.value_services;

using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
  // LongVarBinary
  internal sealed class Core_DataTypeExService__LONGVARBINARY: Core_DataTypeExService
  {
    /// <summary>
    /// The class is stateless, so one shared instance serves every caller.
    /// </summary>
    public static readonly Core_DataTypeExService__LONGVARBINARY Instance = new Core_DataTypeExService__LONGVARBINARY();

    private Core_DataTypeExService__LONGVARBINARY() {}
    
    public override Type ProviderType__GetDataType() { return Structure_TypeCache.TypeOf__System_Array_Byte; }
    
    /// <summary>
    /// The size ignores the type name and original value and always reports the largest Int32.
    /// </summary>
    public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) { return Int32.MaxValue; }
    
    public override int Value_GetParamSize(Object value) { return Int32.MaxValue; }
    
    public override Byte Value_GetParamPrecision(Object value) { return 0; }
    
    public override Byte Value_GetParamScale(Object value) { return 0; }
    
    /// <summary>
    /// The bind size uses the native unsigned maximum rather than Int32.MaxValue, so it is wider
    /// than the other size getters report.
    /// </summary>
    public override nuint ParamBindInfo__GetSize(Object value) { return new UIntPtr(UIntPtrUtils.MaxValue); }

    public override Byte ParamBindInfo__GetPrecision(Object value) { return Byte.MaxValue; }
    
    public override Byte ParamBindInfo__GetScale(Object value) { return Byte.MaxValue; }
    
    /// <summary>
    /// Unlike the fixed-size services, this does not call Helper__GetParamSize and reports no size.
    /// </summary>
    public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) { return null; }

    public override Byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) { return null; }
    
    public override Byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) { return null; }
    
    public override Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo) { return ProviderType__GetDataType(); }
    
    /// <summary>
    /// The column description is not consulted; the size is always Int32.MaxValue.
    /// </summary>
    public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) { return Int32.MaxValue; }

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
