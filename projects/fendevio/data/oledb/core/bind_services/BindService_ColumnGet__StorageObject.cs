/*
 * Binds a column as a COM interface pointer instead of as data, deriving from BindService with its
 * own non-override CreateBinding and ReadFromBuffer and private error helpers. CreateBinding asks
 * for a pointer-sized, client-owned IUNKNOWN value and attaches a TDBBindingObject only when flags
 * or an interface ID are given. ReadFromBuffer checks status, then requires the length to equal
 * the pointer size, then wraps the pointer in a t_com_ptr without calling AddRef. ReleaseData
 * repeats those status and length checks, then calls Marshal.Release on the pointer still in the
 * row buffer and clears the slot.
 */
namespace fendevio.data.oledb.core.bind_services
{
  using fendevio.lib.com;
  using fendevio.lib.structure;
  using fendevio.lib.interop;
  using fendevio.lib.oledb;
  using fendevio.data.oledb.core.dbvalues;
  using System;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;


  //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__StorageObject }
  // T: IUNKNOWN
  // BIND: DBMEMOWNER_CLIENTOWNED, DBTYPE_IUNKNOWN
  //
  internal sealed class BindService_ColumnGet__StorageObject : BindService
  {
    // IUNKNOWN type information
    //
    private const DBTypeCode c_BindTypeID_IUNKNOWN = DBTypeCode.IUNKNOWN;

    // -Alignment: sizeof(IUnknown*) = 4 or 8.
    //
    //{ c_SizeOf_IUNKNOWN == sizeof(IUnknown*) }
    private readonly static UIntPtr c_SizeOf_IUNKNOWN = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

    /// <summary>
    /// Private, so the only object is the shared Instance at the end of the class.
    /// </summary>
    private BindService_ColumnGet__StorageObject()
    {
    }//BindService_ColumnGet__StorageObject

    //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__StorageObject }//StorageObject::Binding
    //
    public Core_Binding CreateBinding(UInt32 flags, Guid iid)
    {
      Core_Binding binding = new Core_Binding(this);

      binding.Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS;
      // The value area holds one pointer, 4 or 8 bytes, the same as the exact length
      // ReadFromBuffer and ReleaseData require.
      binding.cbMaxLen = c_SizeOf_IUNKNOWN;
      binding.MemOwner = DBMEMOWNER.DBMEMOWNER_CLIENTOWNED;
      binding.Type = c_BindTypeID_IUNKNOWN;

      // Example: CreateBinding(0, IID_NULL) leaves BindObject as Core_Binding sets it, while a
      // nonzero flag or any other iid attaches a binding object.
      if (iid != StdComIID.IID_NULL || flags != 0)
        binding.BindObject = new TDBBindingObject(flags, iid);

      return binding;
    }//CreateBinding

    // DBValue
    //
    public void ReadFromBuffer(
        Core_ColumnInfo ColumnInfo
      , Core_Binding Binding
      , nint pData
      , out t_com_ptr outStorageObject
      , out DBSTATUS outStatus
      , out OleDbException outErrors
      )
    {
      // Both outputs are set first, so every early return, null included, yields a null object and
      // no error.
      outStorageObject = null;
      outErrors = null;
      // ------------------------------------------------
      outStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
      if (outStatus == DBSTATUS.DBSTATUS_S_ISNULL)
      {
        return;
      }
      if (outStatus == 0)
      {
        UIntPtr tmpLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

        // The length must equal the pointer size exactly; anything else is an error and no pointer
        // is read.
        if (tmpLength != c_SizeOf_IUNKNOWN)
        {
          Helper__ProcessWrongColumnBindingLength(ref outErrors, ColumnInfo, Binding, tmpLength);

          return;
        }

        nint pTmp = MarshalHelper.ReadIntPtr(pData, Binding.obValue);
        //AddRef -- no!
        if (pTmp != IntPtr.Zero)
        {
          // Only a non-null pointer is wrapped; a null pointer with status zero gives a null
          // object and no error.
          outStorageObject = new t_com_ptr((IntPtr)pTmp);
        }
      }
      else
      {
        // The helper appends an error describing this status; outStatus still carries the status
        // itself.
        Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);
      }
    }//ReadFromBuffer

    /// <summary>
    /// Repeats the status and length checks, so only a pointer that ReadFromBuffer would accept is
    /// released.
    /// </summary>
    public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, nint pData)
    {
      if (0 != DBMarshal.Read__DBSTATUS(pData, Binding.obStatus))
      {
        return;
      }

      UIntPtr tmpLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

      // A buffer with the wrong length is left untouched rather than read as a pointer.
      if (tmpLength != c_SizeOf_IUNKNOWN)
      {
        return;
      }

      nint pValue = MarshalHelper.MakePtr(pData, Binding.obValue);

      nint pTmp = MarshalHelper.DirectReadIntPtr(pValue);

      if (pTmp != IntPtr.Zero)
      {
        // The finally block keeps clearing the slot and releasing together under asynchronous
        // exceptions; clearing first makes a second call read null and release nothing.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        { }
        finally
        {
          MarshalHelper.DirectWriteIntPtr(pValue, IntPtr.Zero);

          Marshal.Release(pTmp);
        }
      }
    }//ReleaseData

    //{ gen: BEGIN }
    private static void Helper__ProcessWrongColumnBindingLength(
        ref OleDbException Errors
      , Core_ColumnInfo ColumnInfo
      , Core_Binding Binding
      , UIntPtr DataLength
      )
    {
      // Pushes the binding ordinal, column name, bound type, reported length and bound size, in
      // that order.
      OleDbException err = new OleDbException(
          fendevio.lib.com.HResultCode.E_FAIL
        , ErrSourceID.OleDbDataReader
        , ErrMessageID.column_vread_err__got_wrong_len_of_data_5
        );

      err.push(Binding.iOrdinal); //BindID
      err.push(ColumnInfo.m_Name);
      err.push(Binding.Type);
      err.push(DataLength);
      err.push(Binding.cbMaxLen);

      OleDbException.Append(ref Errors, err);
    }//Helper__ProcessWrongColumnBindingLength

    private static void Helper__ProcessColumnBindingError(
        ref OleDbException Errors
      , Core_ColumnInfo ColumnInfo
      , Core_Binding Binding
      , DBSTATUS DataStatus
      )
    {
      // Same layout as the length error, except that the bound size comes before the status in the
      // last two arguments.
      OleDbException err = new OleDbException(
          fendevio.lib.com.HResultCode.E_FAIL
        , ErrSourceID.OleDbDataReader
        , ErrMessageID.column_vread_err__got_wrong_status_of_data_5
        );

      err.push(Binding.iOrdinal); //BindID
      err.push(ColumnInfo.m_Name);
      err.push(Binding.Type);
      err.push(Binding.cbMaxLen);
      err.push(DataStatus);

      OleDbException.Append(ref Errors, err);
    }//Helper__ProcessColumnBindingError
    //{ gen: END }

    //{ gen: BEGIN }
    //{ Binding.cbMaxLen == c_SizeOf_IUNKNOWN }
    [Conditional("Debug")]
    private void Debug__CheckBinding(Core_Binding Binding)
    {
    }
    //{ gen: END }


    public static readonly BindService_ColumnGet__StorageObject Instance = new BindService_ColumnGet__StorageObject(); //{ gen: USE_INSTANCE }
  }//end of class BindService_ColumnGet__StorageObject
}//end of namespace fendevio.data.oledb.core.bind_services
