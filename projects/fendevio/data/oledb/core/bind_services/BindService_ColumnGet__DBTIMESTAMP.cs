namespace fendevio.data.oledb.core.bind_services
{
  using fendevio.lib.com;
  using fendevio.lib.structure;
  using fendevio.lib.interop;
  using fendevio.lib.oledb;
  using fendevio.data.oledb.core.dbvalues;
  using System;
  using System.Diagnostics;


  //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__DBTIMESTAMP }
  // T: DBTIMESTAMP
  // BIND: DBTYPE_DBTIMESTAMP
  //
  internal sealed class BindService_ColumnGet__DBTIMESTAMP : BindService_ColumnGet
  {
    // DBTIMESTAMP type information
    //
    private const DBTypeCode c_BindTypeID_DBTIMESTAMP = DBTypeCode.DBTIMESTAMP;
    private readonly static UIntPtr c_SizeOf_DBTIMESTAMP = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBTIMESTAMP.SizeOf);

    /// <summary>
    /// The only instance is the static Instance. It keeps no per-call state, so all bindings share
    /// it.
    /// </summary>
    private BindService_ColumnGet__DBTIMESTAMP()
    {
    }//BindService_ColumnGet__DBTIMESTAMP

    //{ fendevio.data.oledb.core.bind_services.BindService_ColumnGet__DBTIMESTAMP }//DBTIMESTAMP::Binding
    //
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
      //{ gen: BEGIN }
      Core_Binding __Binding = new Core_Binding(this)
        {
          Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS
          , cbMaxLen = c_SizeOf_DBTIMESTAMP

          , Type = c_BindTypeID_DBTIMESTAMP

        };
      //{ gen: END }

      return __Binding;
    }//CreateBinding

    // DBValue
    //
    public override Core_DBValue CreateDBValue()
    {
      // ReadFromBuffer casts to this holder type. A holder from another service makes the cast
      // throw.
      return new Core_DBValue__DBTIMESTAMP();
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
      // The cast throws unless the holder was created by this service.
      Core_DBValue__DBTIMESTAMP __DBValue = (Core_DBValue__DBTIMESTAMP)DBValue;

      // Reset first, so each early return leaves the holder empty instead of keeping the previous
      // row's timestamp.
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

        // Only a length equal to the DBTIMESTAMP struct size is read. Any other value is reported
        // and the holder stays empty.
        if (tmpLength != c_SizeOf_DBTIMESTAMP)
        {
          BindService_ColumnGet.Helper__ProcessWrongColumnBindingLength(
              ref outErrors, ColumnInfo, Binding, tmpLength);
          return;
        }
        //{{ gen

        tagDBTIMESTAMP tmpValue = DBMarshal.AlignMemory__ReadDBTimeStamp(pData, Binding.obValue);
        // The holder is set only after the whole struct has been read.
        __DBValue.SetDBTimeStamp(tmpValue);

        //}}
      }
      else
      {
        // Every status other than success or null is reported, including truncation, and no value
        // is read.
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

    //{ Binding.cbMaxLen == c_SizeOf_DBTIMESTAMP }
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


    public static readonly BindService_ColumnGet__DBTIMESTAMP Instance = new BindService_ColumnGet__DBTIMESTAMP(); //{ gen: USE_INSTANCE }
  }//end of class BindService_ColumnGet__DBTIMESTAMP
}//end of namespace fendevio.data.oledb.core.bind_services
