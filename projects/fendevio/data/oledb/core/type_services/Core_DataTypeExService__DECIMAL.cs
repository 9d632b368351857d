/*
 * Maps the OLE DB decimal type to System.Decimal and answers the size, precision and scale
 * questions that the base service asks about columns and parameters. Every size getter returns the
 * fixed decimal struct size, whatever type name or value is passed in. Precision and scale for a
 * parameter value are read from the value itself through its value service. The bind-info getters
 * call the Value_ getters, so both paths report the same numbers for the same value.
 */
using System;
using fendevio.data.oledb.core.value_services;

using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services
{
  // Decimal
  internal sealed class Core_DataTypeExService__DECIMAL: Core_DataTypeExService
  {
    /// <summary>
    /// The class keeps no per-call state, so one shared instance serves every lookup, and the
    /// private constructor keeps it the only one.
    /// </summary>
    public static readonly Core_DataTypeExService__DECIMAL Instance = new Core_DataTypeExService__DECIMAL();

    private Core_DataTypeExService__DECIMAL() {}
    
    public override Type ProviderType__GetDataType() { return Structure_TypeCache.TypeOf__System_Decimal; }
    
    /// <summary>
    /// TypeName and originalValue are ignored: a decimal column always reports the struct size.
    /// </summary>
    public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) { return DBStructProps.DECIMAL.SizeOf; }
    
    public override int Value_GetParamSize(Object value) { return DBStructProps.DECIMAL.SizeOf; }
    
    public override Byte Value_GetParamPrecision(Object value)
    {
      // Null and DBNull carry no digits, so the result is 0 before any value service is looked up.
      if(DataType_ValueHelper.IsNullOrDbNull(value)) return 0;
      ValueService valService = DataType_ValueHelper.GetValueService(value, OleDbType.Decimal);
      // Digits are asked for only when the native type's descriptor has IsDigit set; any other
      // native type gives 0.
      return valService.GetOleDbTypeDescr().NativeDescr.IsDigit ? valService.GetParamValuePrecision(value) : (Byte)0;
    }
    
    public override Byte Value_GetParamScale(Object value)
    {
      if(DataType_ValueHelper.IsNullOrDbNull(value)) return 0;
      ValueService valService = DataType_ValueHelper.GetValueService(value, OleDbType.Decimal);
      // This follows the same null and IsDigit rules as the precision getter, so a value that
      // reports no precision also reports no scale.
      return valService.GetOleDbTypeDescr().NativeDescr.IsDigit ? valService.GetParamValueScale(value) : (Byte)0;
    }
    
    public override nuint ParamBindInfo__GetSize(Object value) { return DBStructProps.DECIMAL.SizeOf; }

    /// <summary>
    /// Binding asks the value, not a fixed number, so a decimal parameter is bound with the digits
    /// its value service reports.
    /// </summary>
    public override Byte ParamBindInfo__GetPrecision(Object value) { return Value_GetParamPrecision(value); }
    
    public override Byte ParamBindInfo__GetScale(Object value) { return Value_GetParamScale(value); }
    
    public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) { return Helper__GetParamSize(ParamInfo); }

    /// <summary>
    /// Unlike the fixed-type services that return null here, this passes through the provider's
    /// bPrecision and bScale unchanged.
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
