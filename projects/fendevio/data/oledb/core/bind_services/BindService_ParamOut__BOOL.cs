/*
 * Reads a BOOL output parameter from the native parameter buffer after an OLE DB command runs, and
 * stores it on the parameter as a managed bool or as DBNull. CreateBinding describes the slot the
 * driver fills: value, length and status parts, with an exact maximum length. SetData later reads
 * those parts back at the binding's offsets, keeps the result only for a valid status and size,
 * and passes other cases to the base class error routines. ReleaseData has nothing to free.
 */
using System;

#region Using Directives

using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;

#endregion

namespace fendevio.data.oledb.core.bind_services
  {
  #region BindService_ParamOut__BOOL

  internal sealed class BindService_ParamOut__BOOL : BindService_ParamOut, BindCreator_ParamOut
    {
    #region pc

    const DBTypeCode c_BindTypeID_BOOL
        = DBTypeCode.BOOL;

    /// <summary>
    /// BOOL here is a 16-bit VARIANT_BOOL, so the length the driver returns must equal this size.
    /// </summary>
    static readonly nuint c_SizeOf_BOOL = UIntPtrUtils.ToUIntPtr ((int) DBStructProps.SizeOf__BOOL);

    #endregion
    #region pv

    /// <summary>
    /// The class holds no state, so this single instance serves every BOOL output binding; the
    /// private constructor means no other instance can be made.
    /// </summary>
    static public readonly BindService_ParamOut__BOOL Instance = new BindService_ParamOut__BOOL ();

    #endregion
    #region ctor

    private BindService_ParamOut__BOOL ()
      {
      }

    #endregion
    #region BindCreator_ParamOut

    public Core_Binding CreateBinding (Core_ParameterData ParameterData)
      {
      return new Core_Binding (this) {
        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
        ParamIO = DBPARAMIO.OUTPUT,
        cbMaxLen = c_SizeOf_BOOL,
        Type = BindService_ParamOut__BOOL.c_BindTypeID_BOOL
        };
      }

    #endregion
    #region BindService_ParamOut

    public override void SetData (
        ref BindService_ParamOut.tagSetDataCtx Ctx,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        nint pData,
        ref OleDbException Errors
        )
      {
      // The status is kept on the parameter before any branch, so it stays recorded when the value
      // is null or an error is reported.
      ParameterData.m_OutputDataStatus = pData.Read__DBSTATUS (Binding.obStatus);

      if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
        ParameterData.m_Value = DBNull.Value;
        return;
        }

      if (ParameterData.m_OutputDataStatus == (uint) DBSTATUS.S_OK)
        {
        nuint DataLength = pData.Read__DBLENGTH (Binding.obLength);

        // Any other length, such as four bytes, means the driver did not write a 16-bit value, so
        // the value slot is not read.
        if (DataLength != BindService_ParamOut__BOOL.c_SizeOf_BOOL)
          {
          ProcessWrongParamOutputSize (ref Errors, ParameterData, Binding, DataLength);
          return;
          }

        short value = pData.ReadInt16 (Binding.obValue);

        // Any nonzero value counts as true, not only the VARIANT_BOOL -1.
        ParameterData.m_Value = (value != 0);
        }
      else
        {
        ProcessParamOutputDataError (ref Errors, ParameterData, Binding);
        }
      }

    /// <summary>
    /// The value is stored inline in the buffer, so there is no native memory to free.
    /// </summary>
    public override void ReleaseData (
        BindService.tagReleaseDataCtx Ctx,
        Core_Binding Binding,
        nint pData
        )
      {
      }

    #endregion
    }

  #endregion
  }
