/*
 * Implements a command parameter for an OLE DB provider. It keeps name, value, type, size,
 * precision, scale and direction in one Core_ParameterData object and derives any of type, size,
 * precision or scale that were not set explicitly from the current value. The command side uses
 * the internal members in order: BuildParamBindInfo describes the parameter to the provider,
 * GetBindingCount says how many bindings are needed, and BuildInputBinding and BuildOutputBinding
 * create them. The status and data methods then move values and results through native buffers.
 * Setters that change the binding shape clear the generated-state flag in Core_ParameterData, and
 * ownership by a collection is tracked through an atomically swapped parent reference.
 */
using System;
using System.Data;
using System.Threading;

using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core;
using fendevio.data.oledb.core.bind_services;
using fendevio.data.oledb.core.type_services;

namespace fendevio.data.oledb
{
  public sealed class OleDbParameter : System.Data.Common.DbParameter, IDbDataParameter, ICloneable
  {
    ////////////////////////
    ///////// #consts
    ////////////////////////

    private const ErrSourceID c_src_id = ErrSourceID.OleDbParameter;

    // parameter's defaults

    private static readonly int? c_def_value__size = null;
    /// <summary>
    /// A null size, scale or precision means none was given. In that case the getters and
    /// BuildParamBindInfo derive the value from the type descriptor or from the current value.
    /// </summary>
    private static readonly byte? c_def_value__scale = null;
    private static readonly byte? c_def_value__precision = null;

    private const bool c_def_value__is_nullable = false;

    private const bool c_def_value__src_col_null_mapping = false;

    /// <summary>
    /// Input is the direction for every constructor that takes no direction argument.
    /// </summary>
    private const System.Data.ParameterDirection
      c_def_value__direction = ParameterDirection.Input;

    /// <summary>
    /// Current is the row version unless a constructor or the SourceVersion setter supplies
    /// another.
    /// </summary>
    private const DataRowVersion
      c_def_value__src_version = DataRowVersion.Current;

    // source id and method name

    private const string c_method_name__Implementation__BuildParamBindInfo =
      "Implementation__BuildParamBindInfo";

    /// <summary>
    /// Together with the BuildParamBindInfo name above, these constants name the failing method in
    /// the bug-check reports raised for an unknown direction.
    /// </summary>
    private const string c_method_name__Implementation__GetBindingCount =
      "Implementation__GetBindingCount";

    // strings for error-messages

    private const string c_arg_name__dataType = "dataType";
    /// <summary>
    /// These argument names go with invalid-argument errors raised from the constructors. Property
    /// setters pass their own names, such as newSize.
    /// </summary>
    private const string c_arg_name__size = "size";
    private const string c_arg_name__direction = "direction";
    private const string c_arg_name__srcVersion = "srcVersion";

    ////////////////////////
    ///////// #vars
    ////////////////////////

    // Это поле используется в объектах-коллекциях
    private object m_Parent;

    // Собственно, сами данные о параметре

    private readonly Core_ParameterData m_Data;
    /// <summary>
    /// The OutputBinding getter creates this lazily. The copy constructor does not copy it, so each
    /// clone builds its own.
    /// </summary>
    private Core_ParameterOutputBinding m_OutputBinding;

    // SQL-related properties

    private string m_SourceColumn;

    private DataRowVersion m_SourceVersion;

    private bool m_SourceColumnNullMapping;

    ////////////////////////
    ///////// #ctors
    ////////////////////////

    public OleDbParameter()
    : base()
    {
      // Every public constructor fills the same fields in the same order and differs only in which
      // arguments replace the defaults.
      m_Data = new Core_ParameterData();

      m_Data.m_SizeEx = c_def_value__size;
      m_Data.m_bScaleEx = c_def_value__scale;
      m_Data.m_bPrecisionEx = c_def_value__precision;

      m_Data.m_Direction = c_def_value__direction;
      m_Data.m_IsNullable = c_def_value__is_nullable;

      m_Data.m_Value = null;
      m_Data.m_TypeDescr = null;

      m_SourceColumn = string.Empty;
      m_SourceVersion = c_def_value__src_version;
      m_SourceColumnNullMapping = c_def_value__src_col_null_mapping;
    }

    public OleDbParameter(string parameterName, object parameterValue)
    : base()
    {
      m_Data = new Core_ParameterData();

      m_Data.ParameterName = parameterName;

      m_Data.m_SizeEx = c_def_value__size;
      m_Data.m_bScaleEx = c_def_value__scale;
      m_Data.m_bPrecisionEx = c_def_value__precision;

      m_Data.m_Direction = c_def_value__direction;
      m_Data.m_IsNullable = c_def_value__is_nullable;

      // The value is stored as given, and no type is set. OleDbType and DbType therefore report
      // the type inferred from this value.
      m_Data.m_Value = parameterValue;
      m_Data.m_TypeDescr = null;

      m_SourceColumn = string.Empty;
      m_SourceVersion = c_def_value__src_version;
      m_SourceColumnNullMapping = c_def_value__src_col_null_mapping;
    }

    public OleDbParameter(string parameterName, OleDbType dataType)
    : base()
    {
      m_Data = new Core_ParameterData();

      m_Data.ParameterName = parameterName;

      m_Data.m_SizeEx = c_def_value__size;
      m_Data.m_bScaleEx = c_def_value__scale;
      m_Data.m_bPrecisionEx = c_def_value__precision;

      m_Data.m_Direction = c_def_value__direction;
      m_Data.m_IsNullable = c_def_value__is_nullable;

      m_Data.m_Value = null;
      // A null descriptor from GetTypeDescr is treated as an unsupported type by the check below.
      m_Data.m_TypeDescr = DataType_OleDbTypeHelper.GetTypeDescr(dataType);

      m_SourceColumn = string.Empty;
      m_SourceVersion = c_def_value__src_version;
      m_SourceColumnNullMapping = c_def_value__src_col_null_mapping;

      // Validation runs only after every field has been assigned, so the error helpers can read
      // the stored parameter name.
      if (m_Data.m_TypeDescr == null)
      {
        Helper__ThrowError__SetWrongDataType(dataType, c_arg_name__dataType);
      }
    }

    public OleDbParameter(string parameterName, OleDbType dataType, int size)
    : base()
    {
      m_Data = new Core_ParameterData();

      m_Data.ParameterName = parameterName;

      // A size of 0 is stored as null, which keeps Size derived from the value; a size of 40 is
      // stored as 40. A negative size passes through unchanged and is caught by the check further
      // down.
      m_Data.m_SizeEx = Helper__AdjustUserSize(size);
      m_Data.m_bScaleEx = c_def_value__scale;
      m_Data.m_bPrecisionEx = c_def_value__precision;

      m_Data.m_Direction = c_def_value__direction;
      m_Data.m_IsNullable = c_def_value__is_nullable;

      m_Data.m_Value = null;
      m_Data.m_TypeDescr = DataType_OleDbTypeHelper.GetTypeDescr(dataType);

      m_SourceColumn = string.Empty;
      m_SourceVersion = c_def_value__src_version;
      m_SourceColumnNullMapping = c_def_value__src_col_null_mapping;

      if (m_Data.m_TypeDescr == null)
      {
        Helper__ThrowError__SetWrongDataType(dataType, c_arg_name__dataType);
      }

      if (size < 0)
      {
        Helper__ThrowError__SetWrongParamSize(size, c_arg_name__size);
      }
    }

    public OleDbParameter(
      string parameterName, OleDbType dataType, int size, string srcColumn)
    : base()
    {
      m_Data = new Core_ParameterData();

      m_Data.ParameterName = parameterName;

      m_Data.m_SizeEx = Helper__AdjustUserSize(size);
      m_Data.m_bScaleEx = c_def_value__scale;
      m_Data.m_bPrecisionEx = c_def_value__precision;

      m_Data.m_Direction = c_def_value__direction;
      m_Data.m_IsNullable = c_def_value__is_nullable;

      m_Data.m_Value = null;
      m_Data.m_TypeDescr = DataType_OleDbTypeHelper.GetTypeDescr(dataType);

      // The source column goes through StringUtils.ValueOrEmpty, while constructors without this
      // argument store an empty string.
      m_SourceColumn = StringUtils.ValueOrEmpty(srcColumn);
      m_SourceVersion = c_def_value__src_version;
      m_SourceColumnNullMapping = c_def_value__src_col_null_mapping;

      if (m_Data.m_TypeDescr == null)
      {
        Helper__ThrowError__SetWrongDataType(dataType, c_arg_name__dataType);
      }

      if (size < 0)
      {
        Helper__ThrowError__SetWrongParamSize(size, c_arg_name__size);
      }
    }

    public OleDbParameter(
      string parameterName, OleDbType dataType, int size,
      ParameterDirection direction)
    : base()
    {
      m_Data = new Core_ParameterData();
      m_Data.ParameterName = parameterName;

      m_Data.m_SizeEx = Helper__AdjustUserSize(size);
      m_Data.m_bScaleEx = c_def_value__scale;
      m_Data.m_bPrecisionEx = c_def_value__precision;

      m_Data.m_Direction = direction;
      m_Data.m_IsNullable = c_def_value__is_nullable;

      m_Data.m_Value = null;
      m_Data.m_TypeDescr = DataType_OleDbTypeHelper.GetTypeDescr(dataType);

      m_SourceColumn = string.Empty;
      m_SourceVersion = c_def_value__src_version;
      m_SourceColumnNullMapping = c_def_value__src_col_null_mapping;

      if (m_Data.m_TypeDescr == null)
      {
        Helper__ThrowError__SetWrongDataType(dataType, c_arg_name__dataType);
      }

      if (size < 0)
      {
        Helper__ThrowError__SetWrongParamSize(size, c_arg_name__size);
      }

      // Direction is stored before it is checked, so the validator sees the stored value. Any
      // value outside the four ParameterDirection members is rejected.
      if (!Helper__ValidParamDirection(m_Data.m_Direction))
      {
        Helper__ThrowError__SetWrongDirection(m_Data.m_Direction, c_arg_name__direction);
      }
    } 

    /// <summary>
    /// This overload takes isNullable but no source column null mapping, which keeps its default of
    /// false.
    /// </summary>
    public OleDbParameter(
      string parameterName, OleDbType dataType, int size,
      ParameterDirection direction, bool isNullable, byte precision, byte scale,
      string srcColumn, DataRowVersion srcVersion, object value)
    : base()
    {
      m_Data = new Core_ParameterData();

      m_Data.ParameterName = parameterName;

      m_Data.m_SizeEx = Helper__AdjustUserSize(size);
      // Scale and precision of 0 become null, so 0 means "derive from the value" rather than an
      // explicit zero. Scale 2 with precision 10 is stored as given.
      m_Data.m_bScaleEx = Helper__AdjustUserScale(scale);
      m_Data.m_bPrecisionEx = Helper__AdjustUserPrecision(precision);

      m_Data.m_Direction = direction;
      m_Data.m_IsNullable = isNullable;

      m_Data.m_Value = value;
      m_Data.m_TypeDescr = DataType_OleDbTypeHelper.GetTypeDescr(dataType);

      m_SourceColumn = StringUtils.ValueOrEmpty(srcColumn);
      m_SourceVersion = srcVersion;
      m_SourceColumnNullMapping = c_def_value__src_col_null_mapping;

      if (m_Data.m_TypeDescr == null)
      {
        Helper__ThrowError__SetWrongDataType(dataType, c_arg_name__dataType);
      }

      if (size < 0)
      {
        Helper__ThrowError__SetWrongParamSize(size, c_arg_name__size);
      }

      if (!Helper__ValidParamDirection(m_Data.m_Direction))
      {
        Helper__ThrowError__SetWrongDirection(m_Data.m_Direction, c_arg_name__direction);
      }

      if (!Helper__ValidSourceVersion(m_SourceVersion))
      {
        Helper__ThrowError__SetWrongSourceVersion(m_SourceVersion, c_arg_name__srcVersion);
      }
    }

    /// <summary>
    /// This overload mirrors the previous one: it takes srcColumnNullMapping but no isNullable, so
    /// IsNullable stays false.
    /// </summary>
    public OleDbParameter(
     string parameterName, OleDbType dataType, int size,
     ParameterDirection direction, byte precision, byte scale,
     string srcColumn, DataRowVersion srcVersion, bool srcColumnNullMapping,
     object value)
    : base()
    {
      m_Data = new Core_ParameterData();

      m_Data.ParameterName = parameterName;

      m_Data.m_SizeEx = Helper__AdjustUserSize(size);
      m_Data.m_bScaleEx = Helper__AdjustUserScale(scale);
      m_Data.m_bPrecisionEx = Helper__AdjustUserPrecision(precision);

      m_Data.m_Direction = direction;
      m_Data.m_IsNullable = c_def_value__is_nullable;

      m_Data.m_Value = value;
      m_Data.m_TypeDescr = DataType_OleDbTypeHelper.GetTypeDescr(dataType);

      m_SourceColumn = StringUtils.ValueOrEmpty(srcColumn);
      m_SourceVersion = srcVersion;
      m_SourceColumnNullMapping = srcColumnNullMapping;

      if (m_Data.m_TypeDescr == null)
      {
        Helper__ThrowError__SetWrongDataType(dataType, c_arg_name__dataType);
      }

      if (size < 0)
      {
        Helper__ThrowError__SetWrongParamSize(size, c_arg_name__size);
      }

      if (!Helper__ValidParamDirection(m_Data.m_Direction))
      {
        Helper__ThrowError__SetWrongDirection(m_Data.m_Direction, c_arg_name__direction);
      }

      if (!Helper__ValidSourceVersion(m_SourceVersion))
      {
        Helper__ThrowError__SetWrongSourceVersion(m_SourceVersion, c_arg_name__srcVersion);
      }
    }

    /// <summary>
    /// Builds a parameter from provider-reported parameter information. All data fields come from
    /// the Core_ParameterData constructor, only the source-mapping fields get defaults, and no
    /// argument checks run here.
    /// </summary>
    internal OleDbParameter(TDBParamInfo NativeInfo)
    : base()
    {
      m_Data = new Core_ParameterData(NativeInfo);

      m_SourceColumn = string.Empty;
      m_SourceVersion = c_def_value__src_version;
      m_SourceColumnNullMapping = c_def_value__src_col_null_mapping;
    }

    /// <summary>
    /// Copies the parameter data through Core_ParameterData.Clone, plus the three source-mapping
    /// fields. m_Parent and m_OutputBinding are not copied, so the clone starts detached from any
    /// collection and creates its own output binding on demand.
    /// </summary>
    private OleDbParameter(OleDbParameter src)
    : base()
    {
      m_Data = src.m_Data.Clone();

      m_SourceColumn = src.m_SourceColumn;
      m_SourceVersion = src.m_SourceVersion;
      m_SourceColumnNullMapping = src.m_SourceColumnNullMapping;
    }

    internal OleDbParameter Clone() { return Implementation__Clone(); }

    ////////////////////////
    ///////// #internal
    ////////////////////////

    internal bool IsGenerated { get { return m_Data.StateWasGenerated(); } }

    internal object Parent { get { return m_Parent; } }

    /// <summary>
    /// Attaches only if no parent is set yet, and returns the parent held before the call. Null
    /// means this call attached NewParent; any other object means the parameter already belongs to
    /// that owner and m_Parent is unchanged.
    /// </summary>
    internal object TryAttachToParent(object NewParent)
    {
      return Helper__CompareExchangeParent(NewParent, null);
    }

    /// <summary>
    /// Clears the generated state first. Then m_Parent is cleared only if it still refers to
    /// CurParent; a different owner is left in place.
    /// </summary>
    internal void DetachFromParent(object CurParent)
    {
      m_Data.ResetStateWasGenerated();
      Helper__CompareExchangeParent(null, CurParent);
    }

    internal bool IsInputParameter  { get { return Implementation__get_IsInputParameter(); } }
    internal bool IsOutputParameter { get { return Implementation__get_IsOutputParameter(); } }

    internal TDBParamBindInfo BuildParamBindInfo()
    {
      return Implementation__BuildParamBindInfo();
    }

    internal int GetBindingCount()
    {
      return Implementation__GetBindingCount();
    }

    internal Core_Binding BuildInputBinding()
    {
      return Implementation__BuildInputBinding();
    }

    internal Core_Binding BuildOutputBinding()
    {
      return Implementation__BuildOutputBinding();
    }

    internal void SetInputBindStatus(DBBINDSTATUS Status)
    {
      Implementation__SetInputBindStatus(Status);
    }

    internal void SetOutputBindStatus(DBBINDSTATUS Status)
    {
      Implementation__SetOutputBindStatus(Status);
    }

    /// <summary>
    /// Writes the input value into the native buffers at pData and pRefData through the binding's
    /// input bind service.
    /// </summary>
    internal void BuildInputData(         // ref
      ref BindService_ParamIn.tagGetDataCtx Ctx,
      Core_Binding Binding, IntPtr pData, IntPtr pRefData
    )
    {
      Implementation__BuildInputData(ref Ctx, Binding, pData, pRefData);
    }

    /// <summary>
    /// Reads an output value from pData back into this parameter. Errors is passed by reference
    /// down to the output bind service.
    /// </summary>
    internal void SetOutputData(     // ref
      ref BindService_ParamOut.tagSetDataCtx Ctx,
      Core_Binding Binding, IntPtr pData, ref OleDbException Errors
    )
    {
      Implementation__SetOutputData(ref Ctx, Binding, pData, ref Errors);
    }

    internal void SetInputDataStatus(DBSTATUS Status)
    {
      Implementation__SetInputDataStatus(Status);
    }

    internal void SetOutputDataStatus(DBSTATUS Status, bool ResetValue)
    {
      Implementation__SetOutputDataStatus(Status, ResetValue);
    }

    ////////////////////////
    ///////// #public
    ////////////////////////

    public OleDbType OleDbType
    {
      get { return Implementation__get_OleDbType(); }
      set { Implementation__set_OleDbType(value); }
    }

    /// <summary>
    /// Every call after the first returns the same instance.
    /// </summary>
    public OleDbValueBinding OutputBinding
    {
      get { return Implementation__get_OutputBinding(); }
    }

    /// <summary>
    /// Clears the explicit type so it is inferred from the value again, which is the same effect as
    /// ResetDbType.
    /// </summary>
    public void ResetOleDbType()
    {
      Implementation__ResetOleDbType();
    }

    /// <summary>
    /// These are plain reads of statuses stored in Core_ParameterData by the internal
    /// SetInputBindStatus, SetOutputBindStatus, SetInputDataStatus and SetOutputDataStatus.
    /// </summary>
    public DBBINDSTATUS InputBindStatus { get { return Implementation__get_InputBindStatus(); } }
    public DBBINDSTATUS OutputBindStatus { get { return Implementation__get_OutputBindStatus(); } }

    public DBSTATUS InputDataStatus { get { return Implementation__get_InputDataStatus(); } }
    public DBSTATUS OutputDataStatus { get { return Implementation__get_OutputDataStatus(); } }

    ////////////////////////
    ///////// #overrides
    ////////////////////////

    public override string ParameterName
    {
      get { return Implementation__get_ParameterName(); }
      set { Implementation__set_ParameterName(value); }
    }

    public override int Size
    {
      get { return Implementation__get_Size(); }
      set { Implementation__set_Size(value); }
    }

    public override ParameterDirection Direction
    {
      get { return Implementation__get_Direction(); }
      set { Implementation__set_Direction(value); }
    }

    public override bool IsNullable
    {
      get { return Implementation__get_IsNullable(); }
      set { Implementation__set_IsNullable(value); }
    }

    public override DbType DbType
    {
      get { return Implementation__get_DbType(); }
      set { Implementation__set_DbType(value); }
    }

    public override byte Scale
    {
      get { return Implementation__get_Scale(); }
      set { Implementation__set_Scale(value); }
    }

    public override byte Precision
    {
      get { return Implementation__get_Precision(); }
      set { Implementation__set_Precision(value); }
    }

    public override object Value
    {
      get { return Implementation__get_Value(); }
      set { Implementation__set_Value(value); }
    }

    public override string SourceColumn
    {
      get { return Implementation__get_SourceColumn(); }
      set { Implementation__set_SourceColumn(value); }
    }

    public override DataRowVersion SourceVersion
    {
      get { return Implementation__get_SourceVersion(); }
      set { Implementation__set_SourceVersion(value); }
    }

    public override bool SourceColumnNullMapping
    {
      get { return Implementation__get_SourceColumnNullMapping(); }
      set { Implementation__set_SourceColumnNullMapping(value); }
    }

    public override void ResetDbType()
    {
      Implementation__ResetDbType();
    }


    ///////// IDbDataParameter

    byte IDbDataParameter.Scale
    {
      // The explicit IDbDataParameter members route to the same implementation as the public Scale
      // and Precision overrides, so both views stay in agreement.
      get { return Implementation__get_Scale(); }
      set { Implementation__set_Scale(value); }
    }
    byte IDbDataParameter.Precision
    {
      get { return Implementation__get_Precision(); }
      set { Implementation__set_Precision(value); }
    }

    ///////// Object

    public override string ToString() { return Implementation__get_ParameterName(); }

    ///////// ICloneable

    Object ICloneable.Clone() { return Implementation__Clone(); }

    ////////////////////////
    ///////// #impl
    ////////////////////////

    bool Implementation__get_IsInputParameter()
    {
      return m_Data.IsInput;
    }

    bool Implementation__get_IsOutputParameter()
    {
      return m_Data.IsOutput;
    }

    /// <summary>
    /// Flags start at 0 and are ORed in three steps: direction flags, the nullable flag, then the
    /// type's own ParameterFlags. For example, a nullable InputOutput parameter gets ISINPUT |
    /// ISOUTPUT | ISNULLABLE plus the type flags.
    /// </summary>
    TDBParamBindInfo Implementation__BuildParamBindInfo()
    {
      var res = new TDBParamBindInfo();

      res.Name = m_Data.ParameterName;
      res.Flags = 0;

      switch (m_Data.m_Direction)
      {
        case ParameterDirection.Input:
          res.Flags |= DBPARAMFLAGS.DBPARAMFLAGS_ISINPUT;
          break;

        case ParameterDirection.Output:
        // ReturnValue is described to the provider as an output parameter.
        case ParameterDirection.ReturnValue:
          res.Flags |= DBPARAMFLAGS.DBPARAMFLAGS_ISOUTPUT;
          break;

        case ParameterDirection.InputOutput:
          res.Flags |= (
            DBPARAMFLAGS.DBPARAMFLAGS_ISINPUT |
            DBPARAMFLAGS.DBPARAMFLAGS_ISOUTPUT
          );
          break;

        default:
          // Any other direction is reported as a bug check with tag #001, naming this method and
          // the parameter.
          ThrowBugCheck.unk_param_direction(
            ErrSourceID.OleDbParameter,
            c_method_name__Implementation__BuildParamBindInfo,
            "#001", m_Data.ParameterName, m_Data.m_Direction
          );
          break;
      }

      if (m_Data.m_IsNullable)
      {
        res.Flags |= DBPARAMFLAGS.DBPARAMFLAGS_ISNULLABLE;
      }

      DataType_OleDbTypeDescr typeDescr = m_Data.m_TypeDescr;

      // Without an explicit type, the descriptor is inferred from the current value;
      // OleDbType.Empty passes no type hint.
      if (typeDescr == null)
      {
        typeDescr =
          DataType_ValueHelper.GetValueService(m_Data.m_Value, OleDbType.Empty)
          .GetOleDbTypeDescr();
      }

      TDBTypeExDescr nativeTypeDescr = typeDescr.NativeDescr;

      res.TypeName = nativeTypeDescr.Name;
      res.Flags |= nativeTypeDescr.ParameterFlags;

      Core_DataTypeExService coreService = typeDescr.CoreDataTypeExService;

      // Size, precision and scale each use the explicit value when one is set. Otherwise the
      // type's core service derives it from the value, so a parameter with only a value still gets
      // complete bind info.
      if (m_Data.m_SizeEx.HasValue)
      {
        // The size is converted to the pointer-sized unsigned form that the bind info uses.
        res.Size = UIntPtrUtils.ToUIntPtr(m_Data.m_SizeEx.Value);
      }
      else
      {
        res.Size = coreService.ParamBindInfo__GetSize(m_Data.m_Value);
      }

      if (m_Data.m_bPrecisionEx.HasValue)
      {
        res.bPrecision = m_Data.m_bPrecisionEx.Value;
      }
      else
      {
        res.bPrecision = coreService.ParamBindInfo__GetPrecision(m_Data.m_Value);
      }

      if (m_Data.m_bScaleEx.HasValue)
      {
        res.bScale = m_Data.m_bScaleEx.Value;
      }
      else
      {
        res.bScale = coreService.ParamBindInfo__GetScale(m_Data.m_Value);
      }

      return res;
    }

    /// <summary>
    /// InputOutput needs one binding per direction, so it returns 2. Input, Output and ReturnValue
    /// each need one.
    /// </summary>
    int Implementation__GetBindingCount()
    {
      switch (m_Data.m_Direction)
      {
        case ParameterDirection.Input:
        case ParameterDirection.Output:
        case ParameterDirection.ReturnValue:
          return 1;

        case ParameterDirection.InputOutput:
          return 2;

        default:
          ThrowBugCheck.unk_param_direction(
            ErrSourceID.OleDbParameter,
            c_method_name__Implementation__GetBindingCount,
            "#001", m_Data.ParameterName, m_Data.m_Direction
          );
          return 0;
      }
    }

    Core_Binding Implementation__BuildInputBinding()
    {
      BindService_ParamIn srv = null;

      // For null or DBNull, the bind service comes from a type descriptor: the explicit one, or
      // without it the one inferred from the value.
      if (DataType_ValueHelper.IsNullOrDbNull(m_Data.m_Value))
      {
        srv = Helper__GetBindTypeDescr(m_Data.m_Value).InParamValueBindService;
      }
      else
      {
        // A non-null value picks its own value service. The explicit OleDbType is passed as a hint
        // when set, otherwise OleDbType.Empty.
        var curValueService = DataType_ValueHelper.GetValueService(m_Data.m_Value,
          m_Data.m_TypeDescr?.OleDbType ?? OleDbType.Empty
        );

        srv = curValueService.GetInParamValueBindService();
      }

      return srv.CreateBinding(m_Data);
    }

    Core_Binding Implementation__BuildOutputBinding()
    {
      DataType_OleDbTypeDescr outputBindDescr = null;

      // Output type priority is the OleDbType chosen for output binding, then the parameter's
      // explicit type, then the default descriptor. For example, a parameter with an explicit type
      // but no output type binds its output with the explicit type.
      if (m_Data.m_OutputBinding__OleDbType != OleDbType.Empty)
      {
        outputBindDescr =
          DataType_OleDbTypeHelper.GetTypeDescr(m_Data.m_OutputBinding__OleDbType);
      }
      else
      {
        outputBindDescr = m_Data.m_TypeDescr;

        if (outputBindDescr == null)
        {
          outputBindDescr = DataType_OleDbTypeDescrs.GetDefault();
        }
      }

      return outputBindDescr.OutParamValueBindCreator.CreateBinding(m_Data);
    }

    void Implementation__SetInputBindStatus(DBBINDSTATUS Status)
    {
      m_Data.m_InputBindStatus = Status;
    }

    void Implementation__SetOutputBindStatus(DBBINDSTATUS Status)
    {
      m_Data.m_OutputBindStatus = Status;
    }

    // ref
    void Implementation__BuildInputData(
      ref BindService_ParamIn.tagGetDataCtx Ctx,
      Core_Binding Binding, IntPtr pData, IntPtr pRefData
    )
    {
      ((BindService_ParamIn) Binding.Core__BindService)
        .GetData(Ctx, m_Data, Binding, pData, pRefData);
    }

    // ref
    void Implementation__SetOutputData(
      ref BindService_ParamOut.tagSetDataCtx Ctx,
      Core_Binding Binding, IntPtr pData, ref OleDbException Errors
    )
    {
      ((BindService_ParamOut) Binding.Core__BindService)
        .SetData(ref Ctx, m_Data, Binding, pData, ref Errors);
    }

    void Implementation__SetInputDataStatus(DBSTATUS Status)
    {
      m_Data.m_InputDataStatus = Status;
    }

    void Implementation__SetOutputDataStatus(DBSTATUS Status, bool ResetValue)
    {
      // The value is cleared only when the parameter is an output and ResetValue is true. The &
      // evaluates both operands but gives the same result as &&, so an input-only parameter keeps
      // its value even when ResetValue is true.
      if (m_Data.IsOutput & ResetValue) m_Data.m_Value = null;
      m_Data.m_OutputDataStatus = Status;
    }

    OleDbType Implementation__get_OleDbType()
    {
      // Without an explicit type, this reports the type inferred from the current value, so it can
      // change whenever Value changes.
      return Helper__GetBindTypeDescr(m_Data.m_Value).OleDbType;
    }

    void Implementation__set_OleDbType(OleDbType NewOleDbType)
    {
      DataType_OleDbTypeDescr new_type_descr =
        DataType_OleDbTypeHelper.GetTypeDescr(NewOleDbType);

      if (new_type_descr == null)
      {
        Helper__ThrowError__SetWrongDataType(NewOleDbType, "newOleDbType");
      }

      // Setting a type also clears the generated state through Helper__SetTypeDescr.
      Helper__SetTypeDescr(new_type_descr);
    }

    OleDbValueBinding Implementation__get_OutputBinding()
    {
      if (m_OutputBinding == null)
      {
        // Concurrent first calls may each build a binding. CompareExchange keeps only the first
        // one stored, and every caller returns that stored instance.
        var newbinding = new Core_ParameterOutputBinding(m_Data);
        Interlocked.CompareExchange(ref m_OutputBinding, newbinding, null);
      }

      return m_OutputBinding;
    }

    void Implementation__ResetOleDbType()
    {
      Helper__SetTypeDescr(null);
    }

    DBBINDSTATUS Implementation__get_InputBindStatus()
    {
      return m_Data.m_InputBindStatus;
    }

    DBBINDSTATUS Implementation__get_OutputBindStatus()
    {
      return m_Data.m_OutputBindStatus;
    }

    DBSTATUS Implementation__get_InputDataStatus()
    {
      return m_Data.m_InputDataStatus;
    }

    DBSTATUS Implementation__get_OutputDataStatus()
    {
      return m_Data.m_OutputDataStatus;
    }

    string Implementation__get_ParameterName()
    {
      return m_Data.ParameterName;
    }

    void Implementation__set_ParameterName(string NewParameterName)
    {
      // Renaming clears the generated state before the new name is stored.
      Helper__BeforeParameterDataModifications();
      m_Data.ParameterName = NewParameterName;
    }

    int Implementation__get_Size()
    {
      // Size is resolved in order: the explicit size, then the explicit type's service applied to
      // the value, then the value's own service. A parameter with neither size nor type reports
      // whatever size its value service computes.
      int? size = m_Data.m_SizeEx;

      if (size.HasValue)
      {
        return size.Value;
      }

      DataType_OleDbTypeDescr typeDescr = m_Data.m_TypeDescr;

      if (typeDescr != null)
      {
        return typeDescr.CoreDataTypeExService.Value_GetParamSize(m_Data.m_Value);
      }

      return
        DataType_ValueHelper.GetValueService(m_Data.m_Value, OleDbType.Empty)
        .GetParamValueSize(m_Data.m_Value);
    }

    void Implementation__set_Size(int newSize)
    {
      // Negative sizes are rejected before any state changes. Zero is accepted and stored as null,
      // which puts Size back into derived mode.
      if (newSize < 0)
      {
        Helper__ThrowError__SetWrongParamSize(newSize, "newSize");
      }

      Helper__BeforeParameterDataModifications();
      m_Data.m_SizeEx = Helper__AdjustUserSize(newSize);
    }

    ParameterDirection Implementation__get_Direction()
    {
      return m_Data.m_Direction;
    }

    void Implementation__set_Direction(ParameterDirection NewDirection)
    {
      // Direction is checked before the generated state is cleared or the field is written.
      if (!Helper__ValidParamDirection(NewDirection))
      {
        Helper__ThrowError__SetWrongDirection(NewDirection, "newDirection");
      }

      Helper__BeforeParameterDataModifications();
      m_Data.m_Direction = NewDirection;
    }

    bool Implementation__get_IsNullable()
    {
      return m_Data.m_IsNullable;
    }

    void Implementation__set_IsNullable(bool NewIsNullable)
    {
      Helper__BeforeParameterDataModifications();
      m_Data.m_IsNullable = NewIsNullable;
    }

    DbType Implementation__get_DbType()
    {
      return Helper__GetBindTypeDescr(m_Data.m_Value).DbType;
    }

    /// <summary>
    /// Maps the DbType to an OLE DB type descriptor. A null result is reported as an unsupported
    /// type; otherwise the descriptor becomes the explicit type.
    /// </summary>
    void Implementation__set_DbType(DbType NewDbType)
    {
      DataType_OleDbTypeDescr type_descr =
        DataType_DbTypeHelper.GetTypeDescr(NewDbType);

      if (type_descr == null)
      {
        Helper__ThrowError__SetWrongDataType(NewDbType, "newDbType");
      }

      Helper__SetTypeDescr(type_descr);
    }


    byte Implementation__get_Scale()
    {
      // Scale is resolved in order: the explicit scale, then 0 when an explicit precision is set,
      // then a value derived from the type or value. For example, precision 10 with scale never
      // set, or set to 0, reports scale 0 rather than a derived one.
      byte? scale = m_Data.m_bScaleEx;

      if (scale.HasValue)
      {
        return scale.Value;
      }

      if (m_Data.m_bPrecisionEx.HasValue)
      {
        return 0;
      }

      DataType_OleDbTypeDescr typeDescr = m_Data.m_TypeDescr;

      if (typeDescr != null)
      {
        return typeDescr.CoreDataTypeExService.Value_GetParamScale(m_Data.m_Value);
      }

      return
        DataType_ValueHelper.GetValueService(m_Data.m_Value, OleDbType.Empty)
          .GetParamValueScale(m_Data.m_Value);
    }

    void Implementation__set_Scale(byte newScale)
    {
      Helper__BeforeParameterDataModifications();
      // Setting scale 0 stores null, so Scale is derived again unless a precision is set.
      m_Data.m_bScaleEx = Helper__AdjustUserScale(newScale);
    }

    byte Implementation__get_Precision()
    {
      // Precision resolves like Scale but does not depend on whether an explicit scale is set.
      byte? precision = m_Data.m_bPrecisionEx;

      if (precision.HasValue)
      {
        return precision.Value;
      }

      DataType_OleDbTypeDescr typeDescr = m_Data.m_TypeDescr;

      if (typeDescr != null)
      {
        return typeDescr.CoreDataTypeExService.Value_GetParamPrecision(m_Data.m_Value);
      }

      return
        DataType_ValueHelper.GetValueService(m_Data.m_Value, OleDbType.Empty)
        .GetParamValuePrecision(m_Data.m_Value);
    }

    void Implementation__set_Precision(byte newPrecision)
    {
      Helper__BeforeParameterDataModifications();
      m_Data.m_bPrecisionEx = Helper__AdjustUserPrecision(newPrecision);
    }

    object Implementation__get_Value()
    {
      return m_Data.m_Value;
    }

    void Implementation__set_Value(object NewValue)
    {
      // The value is replaced atomically. Unlike the other data setters, this does not clear the
      // generated state or touch the type, so an inferred type follows the new value.
      Interlocked.Exchange(ref m_Data.m_Value, NewValue);
    }


    string Implementation__get_SourceColumn()
    {
      return m_SourceColumn;
    }

    void Implementation__set_SourceColumn(string NewSourceColumn)
    {
      // Null is turned into an empty string before it is stored.
      if (NewSourceColumn == null) NewSourceColumn = string.Empty;

      Interlocked.Exchange(ref m_SourceColumn, NewSourceColumn);
    }

    DataRowVersion Implementation__get_SourceVersion()
    {
      return m_SourceVersion;
    }

    void Implementation__set_SourceVersion(DataRowVersion NewSourceVersion)
    {
      if (!Helper__ValidSourceVersion(NewSourceVersion))
      {
        Helper__ThrowError__SetWrongSourceVersion(NewSourceVersion, "newSourceVersion");
      }

      // Changing the source version does not clear the generated state, and neither does changing
      // the source column or the null mapping.
      m_SourceVersion = NewSourceVersion;
    }

    bool Implementation__get_SourceColumnNullMapping()
    {
      return m_SourceColumnNullMapping;
    }

    void Implementation__set_SourceColumnNullMapping(bool NewValue)
    {
      m_SourceColumnNullMapping = NewValue;
    }

    void Implementation__ResetDbType()
    {
      Helper__SetTypeDescr(null);
    }

    OleDbParameter Implementation__Clone()
    {
      return new OleDbParameter(this);
    }

    ////////////////////////
    ///////// #helper
    ////////////////////////

    object Helper__CompareExchangeParent(object NewParent, object CurParent)
    {
      // CompareExchange stores NewParent only when m_Parent is reference-equal to CurParent. It
      // returns the previous value either way.
      return Interlocked.CompareExchange(ref m_Parent, NewParent, CurParent);
    }

    /// <summary>
    /// Only Current, Original, Proposed and Default are accepted. An integer cast to the enum
    /// outside these, such as (DataRowVersion)0, is rejected.
    /// </summary>
    static bool Helper__ValidSourceVersion(DataRowVersion x)
    {
      switch (x)
      {
        case DataRowVersion.Current:
        case DataRowVersion.Original:
        case DataRowVersion.Proposed:
        case DataRowVersion.Default:
          return true;
      }

      return false;
    }

    /// <summary>
    /// Accepts the four ParameterDirection members; any other numeric value cast to the enum is
    /// rejected.
    /// </summary>
    static bool Helper__ValidParamDirection(ParameterDirection x)
    {
      switch (x)
      {
        case ParameterDirection.Input:
        case ParameterDirection.InputOutput:
        case ParameterDirection.Output:
        case ParameterDirection.ReturnValue:
          return true;
      }

      return false;
    }

    /// <summary>
    /// Every setter that changes name, size, direction, nullability, scale, precision or type calls
    /// this. The Value, SourceColumn, SourceVersion and SourceColumnNullMapping setters do not.
    /// </summary>
    void Helper__BeforeParameterDataModifications()
    {
      m_Data.ResetStateWasGenerated();
    }

    /// <summary>
    /// Returns the explicit type descriptor or, without one, the descriptor inferred from the given
    /// value. The OleDbType and DbType getters and null input bindings use it.
    /// </summary>
    DataType_OleDbTypeDescr Helper__GetBindTypeDescr(object value)
    {
      DataType_OleDbTypeDescr res = m_Data.m_TypeDescr;

      if (res == null)
      {
        res =
          DataType_ValueHelper.GetValueService(value, OleDbType.Empty)
          .GetOleDbTypeDescr();
      }

      return res;
    }

    /// <summary>
    /// A null descriptor clears the explicit type, after which the type is inferred from Value.
    /// </summary>
    void Helper__SetTypeDescr(DataType_OleDbTypeDescr NewTypeDescr)
    {
      Helper__BeforeParameterDataModifications();
      m_Data.m_TypeDescr = NewTypeDescr;
    }

    /// <summary>
    /// Zero means "not set", so 0 becomes null. Any other value, negatives included, is kept;
    /// callers check negative sizes separately.
    /// </summary>
    static int? Helper__AdjustUserSize(int value)
    {
      if (value == 0) return null;
      return value;
    }

    static byte? Helper__AdjustUserScale(byte value)
    {
      if (value == 0) return null;
      return value;
    }

    static byte? Helper__AdjustUserPrecision(byte value)
    {
      if (value == 0) return null;
      return value;
    }

    void Helper__ThrowError__SetWrongDirection(
      ParameterDirection NewDirection, string arg_name
    )
    {
      // Builds an E_INVALIDARG record with the parameter name and the rejected direction, then
      // passes it to ThrowSysError.invalid_arg with the argument name.
      var err = new Core_ExceptionRecord(
          HResultCode.E_INVALIDARG, ErrSourceID.OleDbParameter,
          ErrMessageID.param_err__set_wrong_direction_2
        );

      err
        .push(m_Data.ParameterName)
        .push(NewDirection)
        ;

      ThrowSysError.invalid_arg(err, arg_name);
    }

    void Helper__ThrowError__SetWrongDataType(DbType NewDbType, string arg_name)
    {
      var err = new Core_ExceptionRecord(
          HResultCode.E_INVALIDARG, ErrSourceID.OleDbParameter,
          ErrMessageID.param_err__set_wrong_datatype_id_3
        );

      // The record takes three items: the parameter name, the rejected value and the full type
      // name of its enum.
      err
        .push(m_Data.ParameterName)
        .push(NewDbType)
        .push(NewDbType.GetType().FullName)
        ;

      ThrowSysError.invalid_arg(err, arg_name);
    }

    /// <summary>
    /// This overload handles OleDbType and records the same three items as the DbType version.
    /// </summary>
    void Helper__ThrowError__SetWrongDataType(OleDbType NewOleDbType, string arg_name)
    {
      var err = new Core_ExceptionRecord(
          HResultCode.E_INVALIDARG, ErrSourceID.OleDbParameter,
          ErrMessageID.param_err__set_wrong_datatype_id_3
        );

      err
        .push(m_Data.ParameterName)
        .push(NewOleDbType)
        .push(NewOleDbType.GetType().FullName)
        ;

      ThrowSysError.invalid_arg(err, arg_name);
    }

    void Helper__ThrowError__SetWrongParamSize(int newSize, string arg_name)
    {
      var err = new Core_ExceptionRecord(
          HResultCode.E_INVALIDARG, ErrSourceID.OleDbParameter,
          ErrMessageID.param_err__set_wrong_size_2
        );

      // The size record carries the parameter name and the rejected size, for example -5.
      err
        .push(m_Data.ParameterName)
        .push(newSize)
        ;

      ThrowSysError.invalid_arg(err, arg_name);
    }

    void Helper__ThrowError__SetWrongSourceVersion(
      DataRowVersion NewSourceVersion, string arg_name
    )
    {
      var err = new Core_ExceptionRecord(
          HResultCode.E_INVALIDARG, ErrSourceID.OleDbParameter,
          ErrMessageID.param_err__set_wrong_src_version_2
        );

      // The source version record carries the parameter name and the rejected version value.
      err
        .push(m_Data.ParameterName)
        .push(NewSourceVersion)
        ;

      ThrowSysError.invalid_arg(err, arg_name);
    }
  }
} // -> namespace
