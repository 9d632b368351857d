namespace fendevio.data.oledb.core.bind_services
{
  using fendevio.lib.com;
  using fendevio.lib.structure;
  using fendevio.lib.interop;
  using fendevio.lib.oledb;
  using fendevio.data.oledb.core.dbvalues;
  using System;
  using System.Diagnostics;


  //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__DBTIME }
  // T: DBTIME
  // BIND: DBTYPE_DBTIME
  //
  internal sealed class BindService_ColumnGet__DBTIME : BindService_ColumnGet
  {
    // DBTIME type information
    //
    private const DBTypeCode c_BindTypeID_DBTIME = DBTypeCode.DBTIME;
    private readonly static UIntPtr c_SizeOf_DBTIME = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBTIME.SizeOf);

    /// <summary>
    /// The only instance is the static Instance. No per-call state is kept, so bindings share it.
    /// </summary>
    private BindService_ColumnGet__DBTIME()
    {
    }//BindService_ColumnGet__DBTIME

    //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__DBTIME }//DBTIME::Binding
    //
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
      //{ gen: BEGIN }
      Core_Binding __Binding = new Core_Binding(this)
        {
          Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS
          , cbMaxLen = c_SizeOf_DBTIME

          , Type = c_BindTypeID_DBTIME

        };
      //{ gen: END }

      return __Binding;
    }//CreateBinding

    // DBValue
    //
    public override Core_DBValue CreateDBValue()
    {
      // ReadFromBuffer casts to this holder type. A holder made elsewhere makes the cast throw.
      return new Core_DBValue__DBTIME();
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
      // The cast throws unless the holder came from this service's CreateDBValue.
      Core_DBValue__DBTIME __DBValue = (Core_DBValue__DBTIME)DBValue;

      // Reset first, so each early return leaves an empty holder rather than the previous row's
      // time.
      __DBValue.Reset();
      // ------------------------------------------------
      outErrors = null;
      // ------------------------------------------------
      outStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
      // A null column leaves the holder reset with no error.
      if (outStatus == DBSTATUS.DBSTATUS_S_ISNULL)
      {
        return;
      }
      if (outStatus == 0)
      {
        UIntPtr tmpLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

        // Only a length equal to the DBTIME struct size is read. Any other length is reported and
        // the holder stays empty.
        if (tmpLength != c_SizeOf_DBTIME)
        {
          BindService_ColumnGet.Helper__ProcessWrongColumnBindingLength(
              ref outErrors, ColumnInfo, Binding, tmpLength);
          return;
        }
        //{{ gen

        tagDBTIME tmpValue = DBMarshal.AlignMemory__ReadDBTime(pData, Binding.obValue);
        // The holder is set only after the struct was read in full.
        __DBValue.SetDBTime(tmpValue);

        //}}
      }
      else
      {
        // Every status other than success or null, including truncation, becomes an error.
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

    //{ Binding.cbMaxLen == c_SizeOf_DBTIME }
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


    public static readonly BindService_ColumnGet__DBTIME Instance = new BindService_ColumnGet__DBTIME(); //{ gen: USE_INSTANCE }
  }//end of class BindService_ColumnGet__DBTIME
}//end of namespace fendevio.data.oledb.core.bind_services
