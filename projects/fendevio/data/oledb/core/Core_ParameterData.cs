/*
 * Holds the full state of one command parameter: name, direction, type descriptor, optional size,
 * precision and scale, value, output-binding settings, and the bind and data status codes, mostly
 * as public fields used directly by other code. An instance is made either empty or from the
 * provider's TDBParamInfo. The second way derives the direction from the flags, looks up the type
 * descriptor, asks that descriptor's data-type service for size, precision and scale, and marks
 * the state as generated. Clone copies every field except the generated mark.
 * Core_ParameterOutputBinding reads the output-binding fields and writes them through
 * SetOutputBindingObjectData.
 */
using System;
using System.Data;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core.type_services;

namespace fendevio.data.oledb.core
{
sealed class Core_ParameterData
{
    //------------------------------------
    string m_ParameterName;

    /// <summary>
    /// For these three, null means no value has been set.
    /// </summary>
    public Nullable<int> m_SizeEx;
    public Nullable<byte> m_bScaleEx;
    public Nullable<byte> m_bPrecisionEx;
    public ParameterDirection m_Direction;
    public bool m_IsNullable;
    public DataType_OleDbTypeDescr m_TypeDescr;
    public object m_Value;

    /// <summary>
    /// These four describe how an output value is bound. The type stays OleDbType.Empty until it is
    /// set.
    /// </summary>
    public OleDbType m_OutputBinding__OleDbType;
    public Guid m_OutputBinding__Object_IID; 
    public uint m_OutputBinding__Object_Flags;
    public Type m_OutputBinding__Object_Type;

    public DBBINDSTATUS m_InputBindStatus;
    public DBBINDSTATUS m_OutputBindStatus;
    public DBSTATUS m_InputDataStatus;
    public DBSTATUS m_OutputDataStatus;

    /// <summary>
    /// This is an int rather than a bool so that ResetStateWasGenerated can clear it with
    /// Interlocked.Exchange. Any nonzero value means the state came from provider information.
    /// </summary>
    int m_StateWasGenerated;
    //------------------------------------
    public Core_ParameterData()
    {
        m_ParameterName = String.Empty;
        m_SizeEx = null;
        m_bScaleEx = null;
        m_bPrecisionEx = null;
        m_OutputBinding__OleDbType = OleDbType.Empty;
    }

    /// <summary>
    /// Builds the state from the provider's parameter description. Any failure in direction or type
    /// lookup raises an OleDbException that carries the ordinal, name and flags.
    /// </summary>
    public Core_ParameterData(TDBParamInfo NativeInfo)
    {
        m_StateWasGenerated = 1;

        // Only the input and output bits are tested, and other flags are ignored. For example,
        // Input|IsNullable gives Input, while neither bit set is reported as an unknown direction.
        switch (NativeInfo.Flags & (DBPARAMFLAGS.InputParameter | DBPARAMFLAGS.OutputParameter))
        {
            case DBPARAMFLAGS.InputParameter:
                m_Direction = ParameterDirection.Input;
                break;
            case DBPARAMFLAGS.OutputParameter:
                m_Direction = ParameterDirection.Output;
                break;
            case DBPARAMFLAGS.InputParameter | DBPARAMFLAGS.OutputParameter:
                m_Direction = ParameterDirection.InputOutput;
                break;
            default:
                Helper__ThrowError__UnkDirection(NativeInfo);
                break;
        }
        // The descriptor is looked up from both the provider type ID and the flags. A null result
        // raises before the descriptor's service is used.
        m_TypeDescr = DataType_OleDbTypeHelper.GetTypeDescr(NativeInfo.DataTypeID, NativeInfo.Flags);
        if (m_TypeDescr == null)
            Helper__ThrowError__UnkDataTypeID(NativeInfo);
        // Size, precision and scale come from the type's own service, so each data type decides
        // which of them apply and what value they take.
        Core_DataTypeExService dataTypeExService = m_TypeDescr.CoreDataTypeExService;
        m_SizeEx = dataTypeExService.ParamInfo_GetSize(NativeInfo);
        m_bPrecisionEx = dataTypeExService.ParamInfo_GetPrecision(NativeInfo);
        m_bScaleEx = dataTypeExService.ParamInfo_GetScale(NativeInfo);
        m_IsNullable = (NativeInfo.Flags & DBPARAMFLAGS.IsNullable) != 0;

        // The name goes through ValueOrEmpty here, just as it does in the ParameterName setter.
        m_ParameterName = NativeInfo.Name.ValueOrEmpty();
        m_OutputBinding__OleDbType = OleDbType.Empty;
    }
    //------------------------------------
    Core_ParameterData(Core_ParameterData x) //Конструктор копирования
    {
        m_ParameterName = x.m_ParameterName;
        m_SizeEx = x.m_SizeEx;
        m_bScaleEx = x.m_bScaleEx;
        m_bPrecisionEx = x.m_bPrecisionEx;
        m_Direction = x.m_Direction;
        m_IsNullable = x.m_IsNullable;
        m_TypeDescr = x.m_TypeDescr;
        
        // A value that implements ICloneable is cloned. Any other value is shared by reference
        // with the source. m_StateWasGenerated is not copied, so a clone always reports false from
        // StateWasGenerated.
        ICloneable m_ValueClone = x.m_Value as ICloneable;
        if(m_ValueClone == null)
            m_Value = x.m_Value;
        else
            m_Value = m_ValueClone.Clone();
        
        m_OutputBinding__OleDbType = x.m_OutputBinding__OleDbType;
        m_OutputBinding__Object_IID = x.m_OutputBinding__Object_IID; 
        m_OutputBinding__Object_Flags = x.m_OutputBinding__Object_Flags;
        m_OutputBinding__Object_Type = x.m_OutputBinding__Object_Type;

        m_InputBindStatus = x.m_InputBindStatus;
        m_OutputBindStatus = x.m_OutputBindStatus;
        m_InputDataStatus = x.m_InputDataStatus;
        m_OutputDataStatus = x.m_OutputDataStatus;
    }
    //------------------------------------
    public Core_ParameterData Clone()
    { return new Core_ParameterData(this); }
    //------------------------------------
    public string ParameterName
    {
        get { return m_ParameterName; }
        set { m_ParameterName = value.ValueOrEmpty(); }
    }
    //------------------------------------
    public bool StateWasGenerated()
    { return m_StateWasGenerated != 0; }

    /// <summary>
    /// True for Input and InputOutput.
    /// </summary>
    public bool IsInput
    {
        get {
            switch (m_Direction)
            {
                case ParameterDirection.Input:
                case ParameterDirection.InputOutput:
                    return true;
                
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// ReturnValue also counts as output, and InputOutput is true for both IsInput and IsOutput.
    /// </summary>
    public bool IsOutput
    {
        get
        {
            switch (m_Direction)
            {
                case ParameterDirection.InputOutput:
                case ParameterDirection.Output:
                case ParameterDirection.ReturnValue:

                    return true;

                default:
                    return false;
            }
        }
    }

    public void ResetStateWasGenerated()
    {
        System.Threading.Interlocked.Exchange(ref m_StateWasGenerated, 0);
    }

    public void SetOutputBindingObjectData(OleDbType OleDbType, Guid objectIID, uint objectFlags, Type objectType)
    {
        // The empty try with the assignments in finally is the constrained-region pattern. A
        // thread abort cannot interrupt a finally block, so all four binding fields are written
        // together or none are.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try { }
        finally
        {
            m_OutputBinding__OleDbType = OleDbType;
            m_OutputBinding__Object_IID = objectIID;
            m_OutputBinding__Object_Flags = objectFlags;
            m_OutputBinding__Object_Type = objectType;
        }
    }
    //------------------------------------
    static void Helper__ThrowError__UnkDirection(TDBParamInfo NativeInfo) 
    {
        // Three arguments are pushed, matching the _3 message: ordinal, name and flags.
        OleDbException ex = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
            ErrMessageID.param_err__native_info__unk_direction_3);
        ex.push(NativeInfo.iOrdinal).push(NativeInfo.Name).push(NativeInfo.Flags);
        ex.raise();
    }

    static void Helper__ThrowError__UnkDataTypeID(TDBParamInfo NativeInfo) 
    {
        // Four arguments are pushed for the _4 message. Besides the ordinal, name and flags, it
        // adds the provider's data type ID.
        OleDbException ex = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
            ErrMessageID.param_err__native_info__unk_data_type_id_4);
        ex.push(NativeInfo.iOrdinal).push(NativeInfo.Name).push(NativeInfo.DataTypeID).push(NativeInfo.Flags);
        ex.raise();
    }
}//End of class Core_ParameterData

}
