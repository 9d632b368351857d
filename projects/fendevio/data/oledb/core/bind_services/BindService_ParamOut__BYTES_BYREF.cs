/*
 * Handles output parameters bound as a by-reference byte array. The provider writes a pointer to
 * its own buffer plus a byte length; SetData copies those bytes into a managed array, and
 * ReleaseData frees the provider's buffer with CoTaskMemFree. One shared instance serves as both
 * the binding creator and the bind service for such parameters.
 */
using System;
using System.Linq;

#region Using Directives

using System.Runtime.CompilerServices;

using fendevio.lib.com;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;

#endregion

namespace fendevio.data.oledb.core.bind_services
  {
  #region BindService_ParamOut__BYTES_BYREF

  internal sealed class BindService_ParamOut__BYTES_BYREF : BindService_ParamOut, BindCreator_ParamOut
    {
    #region pc

    const DBTypeCode c_BindTypeID_BYREF_BYTES
        = DBTypeCode.BYTES | DBTypeCode.BYREF;

    /// <summary>
    /// The buffer slot holds only a pointer, so the binding's maximum length is pointer size, while
    /// the length part reports the byte count.
    /// </summary>
    static readonly nuint c_SizeOf_Ptr = UIntPtrUtils.ToUIntPtr ((int) DBStructProps.SizeOf__Ptr);

    #endregion
    #region pv

    static public readonly BindService_ParamOut__BYTES_BYREF Instance = new BindService_ParamOut__BYTES_BYREF ();

    /// <summary>
    /// Every zero-length result receives this same array instance.
    /// </summary>
    static private readonly byte[] sm_EmptyBytes = new byte[0];

    #endregion
    #region ctor

    private BindService_ParamOut__BYTES_BYREF ()
      {
      }

    #endregion
    #region BindCreator_ParamOut

    public Core_Binding CreateBinding (Core_ParameterData ParameterData)
      {
      // With CLIENTOWNED, the consumer owns the memory the provider allocates for the bytes, which
      // is why ReleaseData frees it.
      return new Core_Binding (this) {
        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
        ParamIO = DBPARAMIO.OUTPUT,
        cbMaxLen = c_SizeOf_Ptr,
        MemOwner = DBMEMOWNER.CLIENTOWNED,
        Type = BindService_ParamOut__BYTES_BYREF.c_BindTypeID_BYREF_BYTES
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

      if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
        ParameterData.m_Value = DBNull.Value;
        return;
        }

      if (ParameterData.m_OutputDataStatus == (uint) DBSTATUS.S_OK)
        {
        UIntPtr DataLength = pData.Read__DBLENGTH (Binding.obLength);

        // A zero length yields the empty array without reading the value pointer.
        if (DataLength == UIntPtr.Zero)
          {
          ParameterData.m_Value = BindService_ParamOut__BYTES_BYREF.sm_EmptyBytes;
          return;
          }

        ulong _DataLength = DataLength.ToNumeric ();

        nint pBytes = pData.MakePtr (Binding.obValue).DirectReadIntPtr ();

        // A null pointer paired with a non-zero length cannot be copied, so it is reported as an
        // error.
        if (pBytes == IntPtr.Zero)
          {
          ParameterData.m_Value = null;

          var e = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                      ErrMessageID.param_err__got_null_ptr_to_not_empty_ref_out_data_2);
          e.push (Binding.iOrdinal).push (ParameterData.ParameterName);

          OleDbException.Append (ref Errors, e);
          return;
          }

        // Managed arrays are indexed by int, so a length above Int32.MaxValue is rejected. A
        // length of 5 gives a 5-byte array filled from pBytes.
        if (_DataLength > Int32.MaxValue)
          {
          ParameterData.m_Value = null;

          var e = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                      ErrMessageID.param_err__result_bytes_is_too_long_3);
          e.push (Binding.iOrdinal).push (ParameterData.ParameterName).push (_DataLength);

          OleDbException.Append (ref Errors, e);
          return;
          }

        var Value = new byte[(int) _DataLength];

        DBMarshal.AlignMemory__DirectReadMemory (Value, pBytes, DataLength);

        ParameterData.m_Value = Value;
        }
      else
        {
        ProcessParamOutputDataError (ref Errors, ParameterData, Binding);
        }
      }

    public override void ReleaseData (
        BindService.tagReleaseDataCtx Ctx,
        Core_Binding Binding,
        nint pData
      )
      {
      // Only entries with S_OK status carry a provider buffer that needs freeing.
      if (pData.Read__DBSTATUS (Binding.obStatus) != (uint) DBSTATUS.S_OK)
        return;

      nint pResPtr = pData.MakePtr (Binding.obValue);
      nint pRes = pResPtr.DirectReadIntPtr ();

      if (pRes != IntPtr.Zero)
        {
        RuntimeHelpers.PrepareConstrainedRegions ();

        try { }
        finally
          {
          // The slot is zeroed before the buffer is freed, both inside a finally block, so a
          // repeated release finds a zero pointer and does not free the same buffer twice.
          pResPtr.DirectWriteIntPtr (IntPtr.Zero);
          Ctx.ComApiProvider.CoTaskMemFree (pRes);
          }
        }
      }

    #endregion
    }

  #endregion
  }
