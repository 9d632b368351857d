/*
 * Copies a DBTYPE_ARRAY|DBTYPE_BOOL column value into a managed Boolean array held by a
 * Core_DBValue__Array_Boolean. The provider hands the value over as a SAFEARRAY pointer.
 * CreateBinding describes the accessor slot and CreateDBValue supplies the matching value object.
 * ReadFromBuffer_Value receives the safe array pointer, checks its element type and size, locks
 * its data block, copies every element and unlocks it again. The class declares no instance state
 * and exposes one shared Instance behind a private constructor. When a check fails, the DBValue is
 * left untouched and the error comes back through outErrors.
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
  using global::fendevio.lib.interop;
  using global::fendevio.data.oledb.structure;
  using global::fendevio.data.oledb.core.dbvalues;

  /// <summary>
  /// Represents a service for binding column accessors (DBBINDING).
  /// Implements get-access to DBTYPE_ARRAY|DBTYPE_BOOL columns.
  /// </summary>
  internal sealed class
    BindService_ColumnGet__ARRAY_BOOL :
      BindService_ColumnGet__ForSafeArray
  {
    #region data

    /// <summary>
    /// c_BindTypeID_ARRAY_BOOL
    /// </summary>
    private const DBTypeCode c_BindTypeID_ARRAY_BOOL =
      DBTypeCode.ARRAY | DBTypeCode.BOOL;

    /// <summary>
    /// c_ElementVarTypeID_BOOL
    /// </summary>
    private const VarTypeCode c_ElementVarTypeID_BOOL =
      VarTypeCode.BOOL;

    /// <summary>
    /// c_SizeOf_SafeArrayPtr
    /// </summary>
    private static readonly nuint c_SizeOf_SafeArrayPtr =
      UIntPtrUtils.ToUIntPtr(
        ((int)(DBStructProps.SizeOf__Ptr)));

    /// <summary>
    /// c_ElementSizeOf_BOOL = fendevio.lib.oledb.DBStructProps.SizeOf__BOOL
    /// </summary>
    private static readonly uint c_ElementSizeOf_BOOL =
      fendevio.lib.oledb.DBStructProps.SizeOf__BOOL;

    /// <summary>
    /// (T) = typeof(Boolean);
    /// </summary>
    private static readonly Type
      sm_ResultElementType_Boolean = Structure_TypeCache.TypeOf__System_Boolean;

    #endregion

    #region ctor

    /// <summary>
    /// Constructor
    /// </summary>
    private
    BindService_ColumnGet__ARRAY_BOOL(
    )
    {
    }

    #endregion

    #region Instance

    /// <summary>
    /// An instance of the bind access provider.
    /// </summary>
    public static readonly BindService_ColumnGet__ARRAY_BOOL
      Instance = new BindService_ColumnGet__ARRAY_BOOL();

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
      // Binds value, length and status. For a DBTYPE_ARRAY binding, OLE DB places a pointer to the
      // SAFEARRAY in the value slot, so cbMaxLen is the size of one pointer rather than the size
      // of the array data.
      Core_Binding chNewBinding =
        new Core_Binding(this)
        {
          Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
          cbMaxLen = BindService_ColumnGet__ARRAY_BOOL
            .c_SizeOf_SafeArrayPtr,
          Type = BindService_ColumnGet__ARRAY_BOOL.c_BindTypeID_ARRAY_BOOL,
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
      // ReadFromBuffer_Value casts its DBValue argument to Core_DBValue__Array_Boolean, so a value
      // object of any other type throws InvalidCastException at that cast.
      Core_DBValue chNewDBValue =
          new Core_DBValue__Array_Boolean();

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
      // Cleared first, so a successful read returns null; each error helper below fills it through
      // ref before its early return.
      outErrors = null;

      {
        VarTypeCode nActualVarType;

        // The query does not throw. If it fails, hr is not ok, the element type goes unchecked and
        // reading continues to the size check.
        HResultCode hr =
          SafeArrayUtils.GetElementType__NoThrow(
            Ctx.ComApiProvider,
            pSafeArray,
            out nActualVarType);

        if (
             hr.ok()
          && (nActualVarType != c_ElementVarTypeID_BOOL)
        )
        { // error! element type expected and allowed.
          // The element type was read but is not BOOL: the error is recorded and DBValue keeps its
          // previous content.
          BindService_ColumnGet__ARRAY_BOOL
            .Helper__ProcessError__UnexpectedSafeArrayElementVarType(
              ref outErrors,
              ColumnInfo,
              Binding,
              nActualVarType,
              c_ElementVarTypeID_BOOL);

          return;
        }
      }

      UInt32 u4ElementSize = SafeArrayUtils.GetElementSize(pSafeArray);
      // The copy loop reads each element as a 16-bit value and steps by Int16, so the element size
      // reported by the safe array must match c_ElementSizeOf_BOOL before any data is touched.
      if (u4ElementSize != c_ElementSizeOf_BOOL)
      {
        BindService_ColumnGet__ARRAY_BOOL
          .Helper__ProcessError__WrongSafeArrayElementSize(
            ref outErrors,
            ColumnInfo,
            Binding,
            u4ElementSize,
            c_ElementSizeOf_BOOL);

        return;
      }

      // A null result means the helper has already put the error into outErrors.
      Array resultArray =
        BindService_ColumnGet__ARRAY_BOOL.Helper__CreateArray(
          ColumnInfo,
          Binding,
          pSafeArray,
          BindService_ColumnGet__ARRAY_BOOL.sm_ResultElementType_Boolean,
          ref outErrors);

      if (resultArray == null)
      {
        return; // error! outErrors
      }

      // If the iterator is not Ok, the copy is skipped, and the new array is still stored below
      // with every element at its default of false.
      var iterator = new DimensionIterator(resultArray);
      if (iterator.Ok)
      {
        // AccessData sets this only once the data block is locked, so the finally block unlocks
        // exactly when a lock was taken, even if AccessData or the copy throws.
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

          // The index array is fetched once and passed to every SetValue, so the loop relies on
          // Next() advancing this same array in place. The pointer moves one element per step, so
          // the iterator's visiting order must match the element order in the data block.
          int[] _r4_Iterator_Point = iterator.Point;
          unsafe
          {
            void* pElementStart = pSafeArray_Data.ToPointer();
            {
              Int16* pElementAddress = (Int16*)pElementStart;
              Boolean _r1_Value = true;
              // The do-while copies the first element before Next() is called, so an Ok iterator
              // must already stand on a valid first position.
              do
              {
                // Any nonzero 16-bit value becomes true. For example, 0xFFFF and 1 both give true,
                // and only 0 gives false.
                _r1_Value = *pElementAddress != 0;
                resultArray.SetValue(
                  _r1_Value,
                  _r4_Iterator_Point);

                pElementAddress += 1;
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
      Core_DBValue__Array_Boolean dbvalue__boolean =
        (Core_DBValue__Array_Boolean)(DBValue);

      // Reached both after a full copy and on the not-Ok iterator path. The Boolean array is a
      // managed copy that does not refer to the safe array.
      dbvalue__boolean.SetArray(resultArray); // warning: pSafeArray unchanged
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
