/*
 * Reads a DBTIME output parameter from the native parameter buffer and stores it as a TimeSpan, or
 * as DBNull for a null result. CreateBinding on the single shared instance builds a binding with
 * value, length and status parts and a maximum length of one DBTIME. SetData reads the status
 * first; for S_OK it checks the reported length against that size before reading the value, and it
 * hands any other status or length to the base class error routines.
 */
using System;

#region Using Directives

using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;
using fendevio.lib.ole_auto;

#endregion

namespace fendevio.data.oledb.core.bind_services
  {
  #region BindService_ParamOut__DBTIME

  internal sealed class BindService_ParamOut__DBTIME : BindService_ParamOut, BindCreator_ParamOut
    {
    #region pc

    const DBTypeCode c_BindTypeID_DBTIME
        = DBTypeCode.DBTIME;

    static readonly nuint c_SizeOf_DBTIME = UIntPtrUtils.ToUIntPtr ((int) DBStructProps.DBTIME.SizeOf);

    #endregion
    #region pv

    static public readonly BindService_ParamOut__DBTIME Instance = new BindService_ParamOut__DBTIME ();

    #endregion
    #region ctor

    private BindService_ParamOut__DBTIME ()
      {
      }

    #endregion
    #region BindService_ParamOut

    public Core_Binding CreateBinding (Core_ParameterData ParameterData)
      {
      return new Core_Binding (this) {
        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
        ParamIO = DBPARAMIO.OUTPUT,
        cbMaxLen = BindService_ParamOut__DBTIME.c_SizeOf_DBTIME,
        Type = BindService_ParamOut__DBTIME.c_BindTypeID_DBTIME
        };
      }

    public override void SetData (
        ref BindService_ParamOut.tagSetDataCtx Ctx,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        nint pData,
        ref OleDbException Errors
        )
      {
      // The status is saved before branching, so the parameter records it on the null, success and
      // error paths alike.
      ParameterData.m_OutputDataStatus = pData.Read__DBSTATUS (Binding.obStatus);

      if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
        ParameterData.m_Value = DBNull.Value;
        return;
        }

      if (ParameterData.m_OutputDataStatus == (uint) DBSTATUS.S_OK)
        {
        nuint DataLength = pData.Read__DBLENGTH (Binding.obLength);

        // A length that differs from the DBTIME size is reported as a wrong output size, and the
        // value slot is left unread.
        if (DataLength != BindService_ParamOut__DBTIME.c_SizeOf_DBTIME)
          {
          ProcessWrongParamOutputSize (ref Errors, ParameterData, Binding, DataLength);
          return;
          }
 
        // DBTIME is read through an aligned copy and returned as a TimeSpan, not as a DateTime.
        tagDBTIME value = DBMarshal.AlignMemory__ReadDBTime (pData, Binding.obValue);
        ParameterData.m_Value = value.ToTimeSpan ();
        }
      else
        {
        ProcessParamOutputDataError (ref Errors, ParameterData, Binding);
        }
      }

    /// <summary>
    /// DBTIME is stored inline, so there is nothing to free.
    /// </summary>
    public override void ReleaseData (
        BindService.tagReleaseDataCtx Ctx,
        Core_Binding Binding,
        nint pData
        )
      {
      // No Actions
      }

    #endregion
    }

  #endregion
  }
