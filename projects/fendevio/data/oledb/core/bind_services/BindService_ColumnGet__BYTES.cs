/*
 * Reads a variable-length binary column that sits inline in an OLE DB row buffer into a byte-array
 * value. CreateBinding asks for the value, length and status parts, with the value area sized to
 * the column's native size. ReadFromBuffer reads the status first and, only for status zero, reads
 * the length, checks it against that value area and against the largest array length, then copies
 * that many bytes into a new array. A null status leaves the value reset; any other status or a
 * bad length leaves it reset and appends an OleDbException to outErrors. ReleaseData has nothing
 * to free, because the bytes live in the row buffer itself, and the class is shared through the
 * static Instance.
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


  //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__BYTES }
  // T: BYTES
  // BIND: DBTYPE_BYTES
  //
  internal sealed class BindService_ColumnGet__BYTES : BindService_ColumnGet
  {
    // BYTES type information
    //
    private const DBTypeCode c_BindTypeID_BYTES = DBTypeCode.BYTES;

    /// <summary>
    /// Private, so the only object is the shared Instance at the end of the class.
    /// </summary>
    private BindService_ColumnGet__BYTES()
    {
    }//BindService_ColumnGet__BYTES

    //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__BYTES }//BYTES::Binding
    //
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
      //{ gen: BEGIN }
      Core_Binding __Binding = new Core_Binding(this)
        {
          Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS
          , Type = c_BindTypeID_BYTES
          , cbMaxLen = ColumnInfo.m_NativeSize

        };
      //{ gen: END }

      return __Binding;
    }//CreateBinding

    // DBValue
    //
    public override Core_DBValue CreateDBValue()
    {
      return new Core_DBValue__Bytes();
    }//CreateDBValue

    // DBValue set to null if read data is null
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
      // Throws InvalidCastException if the value was not made by this class's CreateDBValue.
      Core_DBValue__Bytes __DBValue = (Core_DBValue__Bytes)DBValue;

      // Reset runs before any check, so every early return below leaves the value reset rather
      // than holding bytes from an earlier read.
      __DBValue.Reset();
      // ------------------------------------------------
      outErrors = null;
      // ------------------------------------------------
      outStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
      // A null column is not an error: outErrors stays null and the reset value stands for null.
      if (outStatus == DBSTATUS.DBSTATUS_S_ISNULL)
      {
        return;
      }
      // Only status zero reads data; every other status, including truncation, goes to the else
      // branch.
      if (outStatus == 0)
      {
        UIntPtr tmpLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

        // Both sizes are widened to ulong, so the comparisons below work the same with 4-byte and
        // 8-byte pointers.
        ulong cTmpLength = UIntPtrUtils.ToNumeric(tmpLength);
        ulong cMaxLength = UIntPtrUtils.ToNumeric(Binding.cbMaxLen);

        // A length above the bound size means the provider reports more bytes than fit at obValue;
        // copying them would read past the value area. Example: cbMaxLen 16 and length 20 give an
        // error carrying 20 and 16.
        if (cTmpLength > cMaxLength)
        {
          OleDbException err = new OleDbException(
              HResultCode.E_FAIL
            , ErrSourceID.OleDbDataReader
            , ErrMessageID.column_vread_err__got_bytes_len_greater_than_buf_size_4
              );

          // The arguments are pushed in this order: column ordinal, column name, reported length,
          // buffer size.
          err.push(ColumnInfo.m_iOrdinal);
          err.push(ColumnInfo.m_Name);
          err.push(cTmpLength);
          err.push(cMaxLength);

          OleDbException.Append(ref outErrors, err);

          return;
        }//cTmpLength > cMaxLength

        // Guards the int cast below: an array length must fit in int, so 3,000,000,000 bytes fails
        // here even if cbMaxLen would allow it.
        if (cTmpLength > int.MaxValue)
        {
          OleDbException err = new OleDbException(
              HResultCode.E_FAIL
            , ErrSourceID.OleDbDataReader
            , ErrMessageID.column_vread_err__result_bytes_is_too_large_3
              );

          err.push(ColumnInfo.m_iOrdinal);
          err.push(ColumnInfo.m_Name);
          err.push(cTmpLength);

          OleDbException.Append(ref outErrors, err);

          return;
        }//cTmpLength > int.MaxValue

        //{{ gen

        nint pTmp = MarshalHelper.MakePtr(pData, Binding.obValue);

        // After both checks the cast cannot overflow; a zero length gives an empty array.
        byte[] tmpArray = new byte[(int)cTmpLength];

        // Copies exactly tmpLength bytes from the value area into the new array.
        DBMarshal.AlignMemory__DirectReadMemory(tmpArray, pTmp, tmpLength);

        __DBValue.SetBytes(tmpArray);

        //}}
      }
      else
      {
        // The helper appends an error describing this status; the status itself still reaches the
        // caller through outStatus.
        BindService_ColumnGet.Helper__ProcessColumnBindingError(
            ref outErrors, ColumnInfo, Binding, outStatus);
      }
    }//ReadFromBuffer

    //{ gen: USE_INSTANCE }
    public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, nint pData)
    {
      //
      // EMPTY
      //
    }//ReleaseData

    //{ gen: BEGIN }

    // asserts: ColumnInfo is NULL == false
    [Conditional("DEBUG")]
    private static void Debug__CheckColumnInfo(Core_ColumnInfo ColumnInfo)
    {
      Debug.Assert(ColumnInfo != null);
    }//Debug__CheckColumnInfo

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


    public static readonly BindService_ColumnGet__BYTES Instance = new BindService_ColumnGet__BYTES(); //{ gen: USE_INSTANCE }
  }//end of class BindService_ColumnGet__BYTES
}//end of namespace fendevio.data.oledb.core.bind_services
