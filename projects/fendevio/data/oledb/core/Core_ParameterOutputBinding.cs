/*
 * Presents the output-binding settings of one Core_ParameterData as an OleDbValueBinding. The
 * getters read the four fields straight from the data object. Each Set validates its arguments and
 * then writes all four fields at once through SetOutputBindingObjectData. The OleDbType must have
 * a known type descriptor. Flags are rejected when no object interface is given. An object Type is
 * turned into an interface IID, and only System.IO.Stream and System.IO.TextReader are accepted.
 * Each error is raised as an invalid-argument error naming the parameter.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core
{
internal sealed class Core_ParameterOutputBinding : OleDbValueBinding
{
    /// <summary>
    /// This is a shared reference, so changes made here are seen by everything that holds the same
    /// Core_ParameterData, including its clones' sources but not the clones themselves.
    /// </summary>
    readonly Core_ParameterData m_Data;

    //------------------------------------
    internal Core_ParameterOutputBinding(Core_ParameterData Data)
    { m_Data = Data; }
    //------------------------------------
    public override OleDbType OleDbType
    { get { return Implementation__get_OleDbType(); } }
    //------------------------------------
    public override Guid Object_IID
    { get { return Implementation__get_Object_IID(); } }
    //------------------------------------
    public override uint Object_Flags
    { get { return Implementation__get_Object_Flags(); } }
        //------------------------------------
    public override Type Object_Type
    { get { return Implementation__get_Object_Type(); } }

    //------------------------------------
    public override void Set(OleDbType OleDbType, Guid objectIID, uint objectFlags)
    { Implementation__Set(OleDbType, objectIID, objectFlags); }
        //------------------------------------
    public override void Set(OleDbType OleDbType, Type objectType, uint objectFlags)
    { Implementation__Set(OleDbType, objectType, objectFlags); }
    //------------------------------------

    OleDbType Implementation__get_OleDbType()
    { return m_Data.m_OutputBinding__OleDbType; }
    //------------------------------------
    Guid Implementation__get_Object_IID()
    { return m_Data.m_OutputBinding__Object_IID; }
    //------------------------------------
    uint Implementation__get_Object_Flags()
    { return m_Data.m_OutputBinding__Object_Flags; }
    //------------------------------------
    Type Implementation__get_Object_Type()
    { return m_Data.m_OutputBinding__Object_Type; }

    //------------------------------------
    void Implementation__Set(OleDbType OleDbType, Guid objectIID, uint objectFlags)
    {
        Helper__Check__NewOleDbType(OleDbType, "OleDbType");

        // Flags need an interface to apply to. For example, Guid.Empty with flags 1 is rejected,
        // while Guid.Empty with 0 is accepted and clears the object binding.
        if (objectIID == Guid.Empty && objectFlags != 0)
            Helper__ThrowError__WrongObjectFlags(objectFlags);

        // Passing null as the Type clears any Type stored by the other Set overload.
        m_Data.SetOutputBindingObjectData(OleDbType, objectIID, objectFlags, null);
    }

    //------------------------------------
    void Implementation__Set(OleDbType OleDbType, Type objectType, uint objectFlags)
    {
        Helper__Check__NewOleDbType(OleDbType, "OleDbType");

        // A null Type with zero flags leaves the IID empty, which means no object binding.
        Guid objectIID = Guid.Empty;
        if (objectType != null)                                    
            objectIID = Helper__MapTypeToIID(objectType);
        else if (objectFlags != 0)
            Helper__ThrowError__WrongObjectFlags(objectFlags);

        m_Data.SetOutputBindingObjectData(OleDbType, objectIID, objectFlags, objectType);
    }

    //------------------------------------
    Guid Helper__MapTypeToIID(Type objectType)
    {
        // The Type must match exactly, so a derived type such as MemoryStream is not accepted.
        // Stream maps to ISequentialStream, and TextReader maps to its wide-character variant.
        if (objectType.Equals(Structure_TypeCache.TypeOf__SystemIO_Stream))
            return StdOleDbIID.IID_ISequentialStream;

        if (objectType.Equals(Structure_TypeCache.TypeOf__SystemIO_TextReader))
            return StdOleDbIID.IID_IBP_ISequentialStream_WideChar;

        Core_ExceptionRecord er = new Core_ExceptionRecord(HResultCode.E_INVALIDARG,
            ErrSourceID.OleDbParameter__OutputBinding,
            ErrMessageID.param_out_bind_err__set_unk_object_type_2);

        er.push(m_Data.ParameterName).push(objectType.FullName);

        ThrowSysError.invalid_arg(er, "objectType");
        return Guid.Empty; /* Never here */
    }
    //------------------------------------
    void Helper__Check__NewOleDbType(OleDbType NewOleDbType, string arg_name)
    {
        // The check is whether the OleDbType has a registered descriptor. An OleDbType value
        // outside those known types fails here.
        if (DataType_OleDbTypeHelper.GetTypeDescr(NewOleDbType) == null)            /*Несуществующий тип OleDbType*/
            Helper__ThrowError__SetWrongDataType(NewOleDbType, arg_name);
    }

    void Helper__ThrowError__SetWrongDataType(OleDbType NewOleDbType, string arg_name)
    {
        Core_ExceptionRecord er = new Core_ExceptionRecord(HResultCode.E_INVALIDARG,
            ErrSourceID.OleDbParameter__OutputBinding, ErrMessageID.param_out_bind_err__set_wrong_datatype_id_3);

        // Pushes the parameter name, the rejected value, and the full name of the enum type.
        er.push(m_Data.ParameterName).push(NewOleDbType).push(
            NewOleDbType.GetType().FullName);

        ThrowSysError.invalid_arg(er, arg_name);
    }

    void Helper__ThrowError__WrongObjectFlags(uint objectFlags)
    {
        Core_ExceptionRecord er = new Core_ExceptionRecord(HResultCode.E_INVALIDARG,
            ErrSourceID.OleDbParameter__OutputBinding, ErrMessageID.param_out_bind_err__set_wrong_object_flags_2);
        // The rejected flags are reported together with the parameter name.
        er.push(m_Data.ParameterName).push(objectFlags);
        ThrowSysError.invalid_arg(er, "objectFlags");
    }
    //------------------------------------
}//class Core_ParameterOutputBinding

}
