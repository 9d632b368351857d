namespace fendevio.data.oledb.core.bind_services
{
  using fendevio.lib.com;
  using fendevio.lib.structure;
  using fendevio.lib.interop;
  using fendevio.lib.oledb;
  using fendevio.data.oledb.core.dbvalues;
  using System;
  using System.Diagnostics;


  //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__DBTIME2 }
  // T: DBTIME2
  // BIND: DBTYPE_DBTIME2
  //
  internal sealed class BindService_ColumnGet__DBTIME2 : BindService_ColumnGet
  {
    // DBTIME2 type information
    //
    private const DBTypeCode c_BindTypeID_DBTIME2 = DBTypeCode.DBTIME2;
    private readonly static UIntPtr c_SizeOf_DBTIME2 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBTIME2.SizeOf);

    /// <summary>
    /// The only instance is the static Instance. It keeps no state, so one object serves every
    /// binding.
    /// </summary>
    private BindService_ColumnGet__DBTIME2()
    {
    }//BindService_ColumnGet__DBTIME2

    //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__DBTIME2 }//DBTIME2::Binding
    //
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
      //{ gen: BEGIN }
      Core_Binding __Binding = new Core_Binding(this)
        {
          Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS
          , cbMaxLen = c_SizeOf_DBTIME2

          , Type = c_BindTypeID_DBTIME2

        };
      //{ gen: END }

      return __Binding;
    }//CreateBinding

    // DBValue
    //
    public override Core_DBValue CreateDBValue()
    {
      // ReadFromBuffer casts to this holder type, so holders for this service must be made here.
      return new Core_DBValue__DBTIME2();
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
      // The cast throws if the holder belongs to another service.
      Core_DBValue__DBTIME2 __DBValue = (Core_DBValue__DBTIME2)DBValue;

      // Reset first, so a null or refused read never leaves the previous row's time in the holder.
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

        // The length must match the DBTIME2 struct size exactly. A different size is reported, and
        // no time is read.
        if (tmpLength != c_SizeOf_DBTIME2)
        {
          BindService_ColumnGet.Helper__ProcessWrongColumnBindingLength(
              ref outErrors, ColumnInfo, Binding, tmpLength);
          return;
        }
        //{{ gen

        tagDBTIME2 tmpValue = DBMarshal.AlignMemory__ReadDBTime2(pData, Binding.obValue);
        // The holder is set only once the full struct has been read.
        __DBValue.SetDBTime2(tmpValue);

        //}}
      }
      else
      {
        // Statuses other than success or null are reported, and the holder stays empty.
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

    //{ Binding.cbMaxLen == c_SizeOf_DBTIME2 }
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


    public static readonly BindService_ColumnGet__DBTIME2 Instance = new BindService_ColumnGet__DBTIME2(); //{ gen: USE_INSTANCE }
  }//end of class BindService_ColumnGet__DBTIME2
}//end of namespace fendevio.data.oledb.core.bind_services
