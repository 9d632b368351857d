namespace fendevio.data.oledb.core.bind_services
{
  using fendevio.lib.com;
  using fendevio.lib.structure;
  using fendevio.lib.interop;
  using fendevio.lib.oledb;
  using fendevio.data.oledb.core.dbvalues;
  using System;
  using System.Diagnostics;


  //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__BOOL }
  // T: BOOL
  // BIND: DBTYPE_BOOL
  //
  internal sealed class BindService_ColumnGet__BOOL : BindService_ColumnGet
  {
    // BOOL type information
    //
    private const DBTypeCode c_BindTypeID_BOOL = DBTypeCode.BOOL;
    private readonly static UIntPtr c_SizeOf_BOOL = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__BOOL);

    /// <summary>
    /// The only instance is the static Instance. No per-call state is kept, so it is shared by all
    /// bindings.
    /// </summary>
    private BindService_ColumnGet__BOOL()
    {
    }//BindService_ColumnGet__BOOL

    //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__BOOL }//BOOL::Binding
    //
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
      //{ gen: BEGIN }
      Core_Binding __Binding = new Core_Binding(this)
        {
          Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS
          , cbMaxLen = c_SizeOf_BOOL

          , Type = c_BindTypeID_BOOL

        };
      //{ gen: END }

      return __Binding;
    }//CreateBinding

    // DBValue
    //
    public override Core_DBValue CreateDBValue()
    {
      // ReadFromBuffer casts to this holder type, so holders for this service must come from here.
      return new Core_DBValue__Boolean();
    }//CreateDBValue

    // DBValue set to null if read from null
    // DBValue set to error if data has wrong status
    // DBValue set to error if data has wrong length
    //
    //{ gen: USE_INSTANCE }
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
      // The cast throws if the holder was made by another service.
      Core_DBValue__Boolean __DBValue = (Core_DBValue__Boolean)DBValue;

      // Reset comes first, so each early return leaves the holder empty instead of keeping the
      // previous row's value.
      __DBValue.Reset();
      // ------------------------------------------------
      outErrors = null;
      // ------------------------------------------------
      outStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
      // A null column leaves the holder reset and reports no error.
      if (outStatus == DBSTATUS.DBSTATUS_S_ISNULL)
      {
        return;
      }
      if (outStatus == 0)
      {
        UIntPtr tmpLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

        // Only an exact size match is read. Any other length is reported and the holder stays
        // empty.
        if (tmpLength != c_SizeOf_BOOL)
        {
          BindService_ColumnGet.Helper__ProcessWrongColumnBindingLength(
              ref outErrors, ColumnInfo, Binding, tmpLength);
          return;
        }
        //{{ gen

        short tmpValue = MarshalHelper.ReadInt16(pData, Binding.obValue);
        // Any nonzero 16-bit value counts as true, so both -1 and 1 give true. Only 0 gives false.
        __DBValue.SetBoolean(tmpValue != 0);

        //}}
      }
      else
      {
        // Any status other than success or null is reported, including truncation.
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

    //{ Binding.cbMaxLen == c_SizeOf_BOOL }
    [Conditional("DEBUG")]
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


    public static readonly BindService_ColumnGet__BOOL Instance = new BindService_ColumnGet__BOOL(); //{ gen: USE_INSTANCE }
  }//end of class BindService_ColumnGet__BOOL
}//end of namespace fendevio.data.oledb.core.bind_services
