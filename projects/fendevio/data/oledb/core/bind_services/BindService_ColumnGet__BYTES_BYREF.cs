/*
 * Reads a binary column returned by reference: the row buffer holds only a pointer to a separate
 * block, and the binding marks that block as client-owned. CreateBinding sizes the value part to
 * one pointer; ReadFromBuffer reads status, then length, then the pointer, and copies the
 * pointed-to bytes into a new managed array. ReadFromBuffer frees nothing; ReleaseData, called on
 * the same buffer, frees the block with CoTaskMemFree through the context's COM API provider and
 * clears the pointer slot. Without that call the block stays allocated. Error handling and the
 * null case follow the same status-then-length order as the other column readers.
 */
namespace fendevio.data.oledb.core.bind_services
{
  using fendevio.lib.com;
  using fendevio.lib.structure;
  using fendevio.lib.interop;
  using fendevio.lib.oledb;
  using fendevio.data.oledb.core.dbvalues;
  using System;
  using System.Runtime.CompilerServices;
  using System.Diagnostics;


  //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__BYTES_BYREF }
  // T: {BYTES}
  // BIND: DBMEMOWNER_CLIENTOWNED, DBTYPE_BYTES | DBTYPE_BYREF
  //
  internal sealed class BindService_ColumnGet__BYTES_BYREF : BindService_ColumnGet
  {
    // BYTES type information
    //
    private const DBTypeCode c_BindTypeID_BYREF_BYTES = DBTypeCode.BYREF | DBTypeCode.BYTES;

    // -Alignment: sizeof(ptr) = 4 or 8
    //
    //{ c_SizeOf_Ptr == sizeof(ptr) }
    private readonly static UIntPtr c_SizeOf_Ptr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

    // sm_EmptyBytes
    //{ sm_EmptyBytes.Length == 0 }
    private static readonly byte[] sm_EmptyBytes = (new byte[0]);

    /// <summary>
    /// Private, so the only object is the shared Instance at the end of the class.
    /// </summary>
    private BindService_ColumnGet__BYTES_BYREF()
    {
    }//BindService_ColumnGet__BYTES_BYREF

    //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__BYTES_BYREF }//BYTES_BYREF::Binding
    //
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
      //{ gen: BEGIN }
      Core_Binding __Binding = new Core_Binding(this)
        {
          Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS
          , cbMaxLen = c_SizeOf_Ptr
          , MemOwner = DBMEMOWNER.DBMEMOWNER_CLIENTOWNED

          , Type = c_BindTypeID_BYREF_BYTES

        };
      //{ gen: END }

      return __Binding;
    }//CreateBinding

    public override Core_DBValue CreateDBValue()
    {
      return new Core_DBValue__Bytes();
    }//CreateDBValue

    // DBValue set to null if read data is NULL
    // DBValue set to error if data has wrong length
    public override void ReadFromBuffer(
        tagReadFromBufferCtx Ctx
      , Core_ColumnInfo ColumnInfo
      , Core_Binding Binding
      , nint pData
      , Core_DBValue DBValue
      , out DBSTATUS outStatus
      , out OleDbException outErrors
      )
    {
      // Throws InvalidCastException if the value was not made by CreateDBValue.
      Core_DBValue__Bytes __DBValue = (Core_DBValue__Bytes)DBValue;

      // Reset comes first, so every early return leaves the value reset instead of holding an
      // earlier read.
      __DBValue.Reset();
      // ------------------------------------------------
      outErrors = null;
      // ------------------------------------------------
      outStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
      // Null is not an error: outErrors stays null and the value stays reset.
      if (outStatus == DBSTATUS.DBSTATUS_S_ISNULL)
      {
        return;
      }
      if (outStatus == 0)
      {
        UIntPtr tmpLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

        // A zero length returns before the pointer is read, so a null pointer for empty data is
        // accepted. Every empty value shares sm_EmptyBytes, so nothing may write into the array it
        // gets.
        if (tmpLength == UIntPtr.Zero)
        {
          __DBValue.SetBytes(sm_EmptyBytes);

          return;
        }

        ulong cTmpLength = UIntPtrUtils.ToNumeric(tmpLength);

        // Builds the address of the value slot, then reads the pointer stored there; the bytes
        // themselves live at that pointer, not in the row buffer.
        nint pTmp = MarshalHelper.DirectReadIntPtr(MarshalHelper.MakePtr(pData, Binding.obValue));

        // A null pointer with a nonzero length is reported instead of being dereferenced.
        if (pTmp == IntPtr.Zero)
        {
          OleDbException err = new OleDbException(
              HResultCode.E_FAIL
            , ErrSourceID.OleDbDataReader
            , ErrMessageID.column_vread_err__got_null_ptr_to_not_empty_ref_data_2);

          // The binding's ordinal is pushed here, not ColumnInfo.m_iOrdinal.
          err.push(Binding.iOrdinal); //BindID
          err.push(ColumnInfo.m_Name);

          OleDbException.Append(ref outErrors, err);

          return;
        }//pTmp == NULL

        // cbMaxLen covers only the pointer, so it gives no bound on the data; int.MaxValue is the
        // only size limit before allocating. Example: a length of 3,000,000,000 fails here.
        if (cTmpLength > int.MaxValue)
        {
          OleDbException err = new OleDbException(
              HResultCode.E_FAIL
            , ErrSourceID.OleDbDataReader
            , ErrMessageID.column_vread_err__result_bytes_is_too_large_3);

          err.push(Binding.iOrdinal); //BindID
          err.push(ColumnInfo.m_Name);
          err.push(cTmpLength);

          OleDbException.Append(ref outErrors, err);

          return;
        }//cTmpLength > int.MaxValue

        //{{ gen

        byte[] tmpArray = new byte[(int)cTmpLength];

        // Copies tmpLength bytes out of the provider's block, which stays allocated until
        // ReleaseData.
        DBMarshal.AlignMemory__DirectReadMemory(tmpArray, pTmp, tmpLength);

        __DBValue.SetBytes(tmpArray);

        //}}
      }
      else
      {
        // The helper appends an error describing this status; outStatus still carries the status
        // itself.
        BindService_ColumnGet.Helper__ProcessColumnBindingError(
            ref outErrors, ColumnInfo, Binding, outStatus);
      }
    }//ReadFromBuffer

    //{ gen: USE_INSTANCE }
    public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, nint pData)
    {
      // ------------------------------------------------
      // CHECK: STATUS
      // ------------------------------------------------
      //
      if (0 != DBMarshal.Read__DBSTATUS(pData, Binding.obStatus))
      {
        // Only a status-zero buffer is freed; with null or any error status the pointer slot is
        // left untouched.
        return;
      }

      //
      // CHECK: MemOwner
      // ------------------------------------------------
      //{ Binding.MemOwner == DBMEMOWNER.DBMEMOWNER_CLIENTOWNED }
      // ------------------------------------------------

      nint pValue = MarshalHelper.MakePtr(pData, Binding.obValue);

      //------
      // Get pointer to memory block with bytes

      nint pTmp = MarshalHelper.DirectReadIntPtr(pValue);

      // A null pointer, for example from an empty value, leaves nothing to free.
      if (pTmp != IntPtr.Zero)
      {
        // Running the work in the finally block after PrepareConstrainedRegions keeps the clear
        // and the free together under asynchronous exceptions such as thread abort.
        RuntimeHelpers.PrepareConstrainedRegions();
        // The slot is cleared before the free, so a second ReleaseData on the same buffer reads
        // null and does not free the block again.
        try
        { }
        finally
        {
          //------
          // Set ptr to empty

          MarshalHelper.DirectWriteIntPtr(pValue, IntPtr.Zero);

          //------
          // Release bytes

          Ctx.ComApiProvider.CoTaskMemFree(pTmp);
        }
      }
    }//ReleaseData

    //{ gen: BEGIN }

    [Conditional("DEBUG")]
    private static void Debug__CheckColumnInfo(Core_ColumnInfo ColumnInfo)
    {
    }//Debug__CheckColumnInfo

    //{ Binding.MemOwner == DBMEMOWNER.DBMEMOWNER_CLIENTOWNED }
    [Conditional("Debug")]
    private void Debug__CheckBinding(Core_Binding Binding)
    {
    }//Debug__CheckBinding

    // asserts: DBValue is NULL == false
    [Conditional("DEBUG")]
    private static void Debug__CheckDBValue(Core_DBValue DBValue)
    {
      Debug.Assert(DBValue != null);
    }//Debug__CheckDBValue

    //{ gen: END }


    public static readonly BindService_ColumnGet__BYTES_BYREF Instance = new BindService_ColumnGet__BYTES_BYREF(); //{ gen: USE_INSTANCE }
  }//end of class BindService_ColumnGet__BYTES_BYREF
}//end of namespace fendevio.data.oledb.core.bind_services
