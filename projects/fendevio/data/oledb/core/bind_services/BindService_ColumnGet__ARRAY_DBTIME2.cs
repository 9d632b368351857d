/*
 * Copies a DBTYPE_ARRAY|DBTYPE_DBTIME2 column value into a managed array of tagDBTIME2 held by a
 * Core_DBValue__Array_DBTIME2. The provider delivers the value as a SAFEARRAY pointer.
 * CreateBinding sizes the accessor slot for that pointer, and CreateDBValue creates the value
 * object that ReadFromBuffer_Value fills later. Reading queries the element VARTYPE and proceeds
 * only when that query fails. It then checks the element size, creates the result array, and
 * copies every element from the locked data block. Each failure records an error in outErrors and
 * returns with the DBValue unchanged.
 */
namespace fendevio.data.oledb.core.bind_services
{
  using global::System;
  using global::System.Collections.Generic;
  using global::System.Runtime;
  using global::System.Runtime.CompilerServices;
  using global::fendevio.lib.structure;
  using global::fendevio.lib.com;
  using global::fendevio.lib.com.HResultCode_Extensions;
  using global::fendevio.lib.ole_auto;
  using global::fendevio.lib.oledb;
  using global::fendevio.data.oledb.structure;
  using global::fendevio.data.oledb.core.dbvalues;


  /// <summary>
  /// Represents a service for binding column accessors (DBBINDING).
  /// Implements get-access to DBTYPE_ARRAY|DBTYPE_DBTIME2 columns.
  /// </summary>
  internal sealed class
    BindService_ColumnGet__ARRAY_DBTIME2 :
      BindService_ColumnGet__ForSafeArray
  {
    #region data

    /// <summary>
    /// c_BindTypeID_ARRAY_DBTIME2
    /// </summary>
    private const DBTypeCode c_BindTypeID_ARRAY_DBTIME2 =
      DBTypeCode.ARRAY | DBTypeCode.DBTIME2;

    /// <summary>
    /// c_SizeOf_SafeArrayPtr
    /// </summary>
    private static readonly nuint c_SizeOf_SafeArrayPtr =
      UIntPtrUtils.ToUIntPtr(
        ((int)(DBStructProps.SizeOf__Ptr)));

    /// <summary>
    /// c_ElementSizeOf_DBTIME2
    /// </summary>
    private static readonly uint c_ElementSizeOf_DBTIME2 =
      fendevio.lib.oledb.DBStructProps.DBTIME2.SizeOf;

    /// <summary>
    /// (T) = fendevio.lib.oledb.tagDBTIME2;
    /// </summary>
    private static readonly Type
      sm_ResultElementType_DBTIME2 = Structure_TypeCache.TypeOf__OleDbLib_tagDBTIME2;

    #endregion

    #region ctor

    /// <summary>
    /// Constructor
    /// </summary>
    private
    BindService_ColumnGet__ARRAY_DBTIME2(
    )
    {
    }

    #endregion

    #region Instance

    /// <summary>
    /// An instance of the bind access provider.
    /// </summary>
    public static readonly BindService_ColumnGet__ARRAY_DBTIME2
      Instance = new BindService_ColumnGet__ARRAY_DBTIME2();

    #endregion

    #region CreateBinding

    /// <summary>
    /// Returns information on how to set up an accessor.
    /// </summary>
    public override Core_Binding
    CreateBinding(
      Core_ColumnInfo ColumnInfo
    )
    {
      // Binds value, length and status. The value slot receives only the SAFEARRAY pointer OLE DB
      // uses for DBTYPE_ARRAY, hence a pointer-sized cbMaxLen.
      Core_Binding chNewBinding =
        new Core_Binding(this)
        {
          Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
          cbMaxLen = BindService_ColumnGet__ARRAY_DBTIME2
            .c_SizeOf_SafeArrayPtr,
          Type = BindService_ColumnGet__ARRAY_DBTIME2.c_BindTypeID_ARRAY_DBTIME2,
        };

      return chNewBinding;
    }

    #endregion

    #region CreateDBValue

    /// <summary>
    /// Create correct value for this access.
    /// </summary>
    public override Core_DBValue
      CreateDBValue(
      )
    {
      // ReadFromBuffer_Value casts its DBValue to Core_DBValue__Array_DBTIME2, so a value object
      // of any other type throws at that cast.
      Core_DBValue chNewDBValue =
          new Core_DBValue__Array_DBTIME2();

      return chNewDBValue;
    }

    #endregion

    #region → ReadFromBuffer_Value()

    /// <summary>
    /// Reads the safe array from buffer into DBValue.
    /// </summary>
    [CLSCompliant(false)]
    protected override unsafe void
      ReadFromBuffer_Value(
        BindService_ColumnGet.tagReadFromBufferCtx Ctx,
        Core_ColumnInfo ColumnInfo,
        Core_Binding Binding,
        System.IntPtr pSafeArray,
        Core_DBValue DBValue,
        out OleDbException outErrors
      )
    {
      // Null on success; every error branch below fills it through ref before returning.
      outErrors = null;

      {
        VarTypeCode nActualVarType;

        HResultCode hr =
          SafeArrayUtils.GetElementType__NoThrow(
            Ctx.ComApiProvider,
            pSafeArray,
            out nActualVarType);

        // Whenever the element type can be read, whatever it is, the read is reported through
        // Helper__ProcessError__GetTypedSafeArray and ends here. Only a failed query lets reading
        // continue.
        if (hr.ok())
        { // error! element type not expected.
          BindService_ColumnGet__ARRAY_DBTIME2
            .Helper__ProcessError__GetTypedSafeArray(
              ref outErrors,
              ColumnInfo,
              Binding,
              nActualVarType);

          return;
        }
      }

      UInt32 u4ElementSize = SafeArrayUtils.GetElementSize(pSafeArray);
      // The pointer advances c_ElementSizeOf_DBTIME2 bytes per element, so the safe array's
      // element size must be the same or every later read would start at the wrong byte.
      if (u4ElementSize != c_ElementSizeOf_DBTIME2)
      {
        BindService_ColumnGet__ARRAY_DBTIME2
          .Helper__ProcessError__WrongSafeArrayElementSize(
            ref outErrors,
            ColumnInfo,
            Binding,
            u4ElementSize,
            c_ElementSizeOf_DBTIME2);

        return;
      }

      // A null result means the helper has already written the error to outErrors.
      Array resultArray =
        BindService_ColumnGet__ARRAY_DBTIME2.Helper__CreateArray(
          ColumnInfo,
          Binding,
          pSafeArray,
          BindService_ColumnGet__ARRAY_DBTIME2.sm_ResultElementType_DBTIME2,
          ref outErrors);

      if (resultArray == null)
      {
        return; // error! outErrors
      }

      var iterator = new DimensionIterator(resultArray);
      // If the iterator is not Ok, the copy is skipped and the array is stored below with default
      // tagDBTIME2 values.
      if (iterator.Ok)
      {
        // AccessData sets this once the lock is held, so the finally block releases only a lock
        // actually taken, even when an exception escapes.
        Boolean b_AccessLocked = false;
        try
        {
          IntPtr pSafeArray_Data = IntPtr.Zero;
          Core_SafeArrayUtils.AccessData(
            Ctx.ComApiProvider, // IApiProvider
            pSafeArray,
            true,
            out pSafeArray_Data,
            ref b_AccessLocked
          );

          // All SetValue calls share this index array, so Next() must advance it in place, in the
          // same order as the elements in memory.
          int[] _r4_Iterator_Point = iterator.Point;
          unsafe
          {
            void* pElementStart = pSafeArray_Data.ToPointer();
            {
              byte* pElementAddress = (byte*)pElementStart;
              fendevio.lib.oledb.tagDBTIME2 _r1_Value = default(fendevio.lib.oledb.tagDBTIME2);
              do
              {
                // Reads one tagDBTIME2 beginning at the current byte address; SetValue then boxes
                // it into the slot named by the index array.
                _r1_Value = DBMarshal.AlignMemory__DirectReadDBTime2(
                  pElementAddress);

                resultArray.SetValue(
                  _r1_Value,
                  _r4_Iterator_Point);

                // The stride equals the verified element size. For example, with 10-byte elements
                // the second element starts at offset 10 and the fifth at offset 40.
                pElementAddress += c_ElementSizeOf_DBTIME2;
              }
              while (iterator.Next());
            }
          } // unsafe
        }
        finally
        {
          if (b_AccessLocked == true)
            Core_SafeArrayUtils.UnaccessData__Silent(
              Ctx.ComApiProvider, // IApiProvider
              pSafeArray
            );
        }
      }
      // set array value to dbvalue
      Core_DBValue__Array_DBTIME2 dbvalue =
        (Core_DBValue__Array_DBTIME2)(DBValue);

      // Runs after a full copy and on the not-Ok iterator path alike.
      dbvalue.SetArray(resultArray); // warning: pSafeArray unchanged
    }
    #endregion

    #region → Debug__CheckBinding()
    /// <summary>
    /// Checks the binding.
    /// </summary>
    protected override void
      Debug__CheckBinding(
        Core_Binding Binding
      )
    {
    }

    /// <summary>
    /// Checks the DBValue.
    /// </summary>
    protected override void
      Debug__CheckDBValue(
        Core_DBValue DBValue
      )
    {

    }

    #endregion
  }
}
