/*
 * Reads a DBDATE output parameter from the native parameter buffer and stores it as a DateTime, or
 * as DBNull when the driver reports a null. CreateBinding on the shared instance requests value,
 * length and status parts sized to one DBDATE, and SetData later reads them at the binding's
 * offsets. SetData keeps the status, accepts S_OK only with a length equal to that size, and sends
 * every other status or length to the base class error routines.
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
  #region BindService_ParamOut__DBDATE

  internal sealed class BindService_ParamOut__DBDATE : BindService_ParamOut, BindCreator_ParamOut
    {
    #region pc

    const DBTypeCode c_BindTypeID_DBDATE
        = DBTypeCode.DBDATE;

    /// <summary>
    /// This is the only length a valid result may report, and it also caps how many bytes the
    /// driver may write into the value slot.
    /// </summary>
    static readonly nuint c_SizeOf_DBDATE = UIntPtrUtils.ToUIntPtr ((int) DBStructProps.DBDATE.SizeOf);

    #endregion
    #region pv

    static public readonly BindService_ParamOut__DBDATE Instance = new BindService_ParamOut__DBDATE ();

    #endregion
    #region ctor

    private BindService_ParamOut__DBDATE ()
      {
      }

    #endregion
    #region BindCreator_ParamOut

    public Core_Binding CreateBinding (Core_ParameterData ParameterData)
      {
      return new Core_Binding (this) {
        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
        ParamIO = DBPARAMIO.OUTPUT,
        cbMaxLen = c_SizeOf_DBDATE,
        Type = BindService_ParamOut__DBDATE.c_BindTypeID_DBDATE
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
      ParameterData.m_OutputDataStatus = pData.Read__DBSTATUS (Binding.obStatus);

      // A null result sets DBNull and returns without reading the length or value parts.
      if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
        ParameterData.m_Value = DBNull.Value;
        return;
        }

      if (ParameterData.m_OutputDataStatus == (uint) DBSTATUS.S_OK)
        {
        nuint DataLength = pData.Read__DBLENGTH (Binding.obLength);

        if (DataLength != BindService_ParamOut__DBDATE.c_SizeOf_DBDATE)
          {
          ProcessWrongParamOutputSize (ref Errors, ParameterData, Binding, DataLength);
          return;
          }

        // The read goes through an aligned copy because obValue may not be aligned for the DBDATE
        // structure.
        tagDBDATE value = DBMarshal.AlignMemory__ReadDBDate (pData, Binding.obValue);
        // Conversion to DateTime is reached only on the S_OK path after the length has matched the
        // DBDATE size.
        ParameterData.m_Value = value.ToDateTime ();
        }
      else
        {
        ProcessParamOutputDataError (ref Errors, ParameterData, Binding);
        }
      }

    /// <summary>
    /// DBDATE is stored inline, so there is nothing to free.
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
