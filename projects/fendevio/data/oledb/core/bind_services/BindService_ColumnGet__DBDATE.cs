namespace fendevio.data.oledb.core.bind_services
{
  using fendevio.lib.com;
  using fendevio.lib.structure;
  using fendevio.lib.interop;
  using fendevio.lib.oledb;
  using fendevio.data.oledb.core.dbvalues;
  using System;
  using System.Diagnostics;


  //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__DBDATE }
  // T: DBDATE
  // BIND: DBTYPE_DBDATE
  //
  internal sealed class BindService_ColumnGet__DBDATE : BindService_ColumnGet
  {
    // DBDATE type information
    //
    private const DBTypeCode c_BindTypeID_DBDATE = DBTypeCode.DBDATE;
    private readonly static UIntPtr c_SizeOf_DBDATE = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBDATE.SizeOf);

    /// <summary>
    /// The only instance is the static Instance. It keeps no per-call state, so all bindings share
    /// it.
    /// </summary>
    private BindService_ColumnGet__DBDATE()
    {
    }//BindService_ColumnGet__DBDATE

    //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__DBDATE }//DBDATE::Binding
    //
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
      //{ gen: BEGIN }
      Core_Binding __Binding = new Core_Binding(this)
        {
          Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS
          , cbMaxLen = c_SizeOf_DBDATE

          , Type = c_BindTypeID_DBDATE

        };
      //{ gen: END }

      return __Binding;
    }//CreateBinding

    // DBValue
    //
    public override Core_DBValue CreateDBValue()
    {
      // ReadFromBuffer casts to this holder type, so holders for this service must come from here.
      return new Core_DBValue__DBDATE();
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
      // The cast throws if the holder came from another service.
      Core_DBValue__DBDATE __DBValue = (Core_DBValue__DBDATE)DBValue;

      // Reset first, so a null or refused read leaves the holder empty instead of holding the
      // previous row's date.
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

        // The length must equal the DBDATE struct size exactly. A shorter or longer value is
        // reported, and no date is read.
        if (tmpLength != c_SizeOf_DBDATE)
        {
          BindService_ColumnGet.Helper__ProcessWrongColumnBindingLength(
              ref outErrors, ColumnInfo, Binding, tmpLength);
          return;
        }
        //{{ gen

        tagDBDATE tmpValue = DBMarshal.AlignMemory__ReadDBDate(pData, Binding.obValue);
        // The holder is set only after the whole struct has been read.
        __DBValue.SetDBDate(tmpValue);

        //}}
      }
      else
      {
        // Every status other than success or null is reported, and the holder stays empty.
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

    //{ Binding.cbMaxLen == c_SizeOf_DBDATE }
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


    public static readonly BindService_ColumnGet__DBDATE Instance = new BindService_ColumnGet__DBDATE(); //{ gen: USE_INSTANCE }
  }//end of class BindService_ColumnGet__DBDATE
}//end of namespace fendevio.data.oledb.core.bind_services
