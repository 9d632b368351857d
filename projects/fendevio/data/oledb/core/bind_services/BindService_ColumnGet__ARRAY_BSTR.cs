/*
 * Copies a DBTYPE_ARRAY|DBTYPE_BSTR column value into a managed String array held by a
 * Core_DBValue__Array_String. The provider hands the value over as a SAFEARRAY pointer.
 * CreateBinding sizes the accessor slot for that pointer, and CreateDBValue creates the value
 * object that ReadFromBuffer_Value later fills. Reading validates the element type, then the
 * element size, builds the result array, and copies each BSTR while the safe array data is locked.
 * Any failed step records an error in outErrors and returns without touching the DBValue. One
 * shared Instance is exposed behind a private constructor.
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
  using global::fendevio.lib.interop;
  using global::fendevio.lib.oledb;
  using global::fendevio.data.oledb.structure;
  using global::fendevio.data.oledb.core.dbvalues;

  /// <summary>
  /// Represents a service for binding column accessors (DBBINDING).
  /// Implements get-access to DBTYPE_ARRAY|DBTYPE_BSTR columns.
  /// </summary>
  internal sealed class
    BindService_ColumnGet__ARRAY_BSTR :
      BindService_ColumnGet__ForSafeArray
  {
    #region data

    /// <summary>
    /// c_BindTypeID_ARRAY_BSTR
    /// </summary>
    private const DBTypeCode c_BindTypeID_ARRAY_BSTR =
      DBTypeCode.ARRAY | DBTypeCode.BSTR;

    /// <summary>
    /// c_ElementVarTypeID_BSTR
    /// </summary>
    private const VarTypeCode c_ElementVarTypeID_BSTR =
      VarTypeCode.BSTR;

    /// <summary>
    /// c_SizeOf_SafeArrayPtr
    /// </summary>
    private static readonly nuint c_SizeOf_SafeArrayPtr =
      UIntPtrUtils.ToUIntPtr(
        ((int)(DBStructProps.SizeOf__Ptr)));

    /// <summary>
    /// c_ElementSizeOf_BSTR = fendevio.lib.oledb.DBStructProps.SizeOf__BSTR
    /// </summary>
    private static readonly uint c_ElementSizeOf_BSTR =
      fendevio.lib.oledb.DBStructProps.SizeOf__BSTR;

    /// <summary>
    /// (T) = typeof(String);
    /// </summary>
    private static readonly Type
      sm_ResultElementType_String = Structure_TypeCache.TypeOf__System_String;

    #endregion

    #region ctor
    /// <summary>
    /// Constructor
    /// </summary>
    private
    BindService_ColumnGet__ARRAY_BSTR(
    )
    {
    }
    #endregion

    #region Instance

    /// <summary>
    /// An instance of the bind access provider.
    /// </summary>
    public static readonly BindService_ColumnGet__ARRAY_BSTR
      Instance = new BindService_ColumnGet__ARRAY_BSTR();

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
      // Binds value, length and status. The value slot holds only the SAFEARRAY pointer that OLE
      // DB places there for DBTYPE_ARRAY, so cbMaxLen is one pointer's size.
      Core_Binding chNewBinding =
        new Core_Binding(this)
        {
          Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
          cbMaxLen = BindService_ColumnGet__ARRAY_BSTR
            .c_SizeOf_SafeArrayPtr,
          Type = BindService_ColumnGet__ARRAY_BSTR.c_BindTypeID_ARRAY_BSTR,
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
      // ReadFromBuffer_Value casts its DBValue to Core_DBValue__Array_String, so the value object
      // must be the one created here or that cast throws.
      Core_DBValue chNewDBValue =
          new Core_DBValue__Array_String();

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
      // Stays null on success; the error helpers fill it through ref before each early return.
      outErrors = null;

      VarTypeCode nActualVarType;

      {
        HResultCode hr =
          SafeArrayUtils.GetElementType__NoThrow(
            Ctx.ComApiProvider,
            pSafeArray,
            out nActualVarType);

        // A failed element type query is reported as an error. Reading stops unless the type is
        // known to be BSTR.
        if (hr.failed())
        {
          BindService_ColumnGet__ARRAY_BSTR
            .Helper__ProcessError__CantGetSafeArrayElementVarType(
              ref outErrors,
              ColumnInfo,
              Binding,
              hr);

          return;
        }

        if (nActualVarType != c_ElementVarTypeID_BSTR)
        { // error! element type expected and allowed.
          // The type was read but differs from BSTR: the error names both types and the DBValue is
          // left unchanged.
          BindService_ColumnGet__ARRAY_BSTR
            .Helper__ProcessError__UnexpectedSafeArrayElementVarType(
              ref outErrors,
              ColumnInfo,
              Binding,
              nActualVarType,
              c_ElementVarTypeID_BSTR);

          return;
        }
      }

      UInt32 u4ElementSize = SafeArrayUtils.GetElementSize(pSafeArray);
      // The loop steps through the data one IntPtr at a time, so the reported element size must
      // match c_ElementSizeOf_BSTR before any element is read.
      if (u4ElementSize != c_ElementSizeOf_BSTR)
      {
        BindService_ColumnGet__ARRAY_BSTR
          .Helper__ProcessError__WrongSafeArrayElementSize(
            ref outErrors,
            ColumnInfo,
            Binding,
            u4ElementSize,
            c_ElementSizeOf_BSTR);

        return;
      }

      // A null result means the helper has already recorded the error in outErrors.
      Array resultArray =
        BindService_ColumnGet__ARRAY_BSTR.Helper__CreateArray(
          ColumnInfo,
          Binding,
          pSafeArray,
          BindService_ColumnGet__ARRAY_BSTR.sm_ResultElementType_String,
          ref outErrors);

      if (resultArray == null)
      {
        return; // error! outErrors
      }

      var iterator = new DimensionIterator(resultArray);
      // If the iterator is not Ok, the copy is skipped and the array is still stored below with
      // all elements null.
      if (iterator.Ok)
      {
        // AccessData sets this once the lock is held, and the finally block unlocks only then,
        // including when the copy throws.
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

          // The same index array is passed to every SetValue, so Next() must advance it in place.
          // Its visiting order must also match the element order the pointer walks in the data
          // block.
          int[] _r4_Iterator_Point = iterator.Point;
          unsafe
          {
            void* pElementStart = pSafeArray_Data.ToPointer();
            {
              // Each element is a BSTR pointer. The value is read through it rather than from the
              // element slot itself.
              IntPtr* pElementAddress = (IntPtr*)pElementStart;
              String _r1_Value = null;
              do
              {
                // Produces a managed String, so nothing in resultArray refers to safe array memory
                // once the data is unlocked.
                _r1_Value =
                  MarshalHelper.DirectReadBStr(
                    (void*)(*pElementAddress));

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
      Core_DBValue__Array_String dbvalue =
        (Core_DBValue__Array_String)(DBValue);

      // Runs after a full copy and also when the iterator was not Ok.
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
