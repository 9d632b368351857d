/*
 * Provides the shared path for output parameters whose buffer slot holds a SAFEARRAY pointer.
 * SetData checks the status, checks that the length equals pointer size and that the pointer is
 * non-null, then hands the array to SetData_Value, which derived classes implement for their
 * element type. Helper__CreateArray builds a managed array with the SAFEARRAY's dimension lengths
 * and lower bounds for derived classes. ReleaseData destroys the SAFEARRAY. Every error helper
 * sets the parameter's value to null before appending its exception to Errors.
 */
using System;
using System.Linq;

#region Using Directives

using System.Runtime.CompilerServices;

using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.structure;

#endregion

namespace fendevio.data.oledb.core.bind_services
  {
  #region BindService_ParamOut__ForSafeArray

  internal abstract class BindService_ParamOut__ForSafeArray : BindService_ParamOut
    {
    #region pv

    /// <summary>
    /// A valid SAFEARRAY entry reports exactly pointer size as its length; SetData and ReleaseData
    /// both compare against this value.
    /// </summary>
    private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr ((int) DBStructProps.SizeOf__Ptr);

    #endregion
    #region ctor

    protected BindService_ParamOut__ForSafeArray ()
      {
      }

    #endregion
    #region BindService_ParamOut

    public override void SetData (
        ref BindService_ParamOut.tagSetDataCtx Ctx,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        nint pData,
        ref OleDbException Errors
      )
      {
      ParameterData.m_OutputDataStatus = pData.Read__DBSTATUS (Binding.obStatus);

      if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
        ParameterData.m_Value = DBNull.Value;
        return;
        }

      if (ParameterData.m_OutputDataStatus == (uint) DBSTATUS.S_OK)
        {
        nuint DataLength = pData.Read__DBLENGTH (Binding.obLength);

        // Any other length means the slot does not hold a single SAFEARRAY pointer, so the value
        // is not read.
        if (DataLength != c_SizeOf_SafeArrayPtr)
          {
          ProcessWrongParamOutputSize (ref Errors, ParameterData, Binding, DataLength);
          return;
          }

        nint pSafeArray = pData.ReadIntPtr (Binding.obValue);

        if (pSafeArray == IntPtr.Zero)
          {
          Helper__ProcessError__GetNullPtrToSafeArray (ref Errors, ParameterData, Binding);
          return;
          }

        // This point is reached only with S_OK status, the expected length and a non-null pointer,
        // and SetData_Value can rely on all three.
        SetData_Value (ref Ctx, ParameterData, Binding, pSafeArray, ref Errors);
        }
      else
        {
        ProcessParamOutputDataError (ref Errors, ParameterData, Binding);
        }
      }

    public override void ReleaseData (
        BindService.tagReleaseDataCtx Ctx,
        Core_Binding Binding,
        nint pData
      )
      {
      if (pData.Read__DBSTATUS (Binding.obStatus) != (uint) DBSTATUS.S_OK)
        return;

      // ReleaseData repeats the status, length and null checks from SetData, so it skips every
      // entry that SetData refuses to read.
      if (pData.Read__DBLENGTH (Binding.obLength) != c_SizeOf_SafeArrayPtr)
        return;

      nint pSafeArray = pData.MakePtr (Binding.obValue);
      nint pParam = pSafeArray.DirectReadIntPtr ();

      if (pParam == IntPtr.Zero)
        return;

      {
      RuntimeHelpers.PrepareConstrainedRegions ();
      try { }
      finally
        {
        // The pointer is cleared before the array is destroyed, both inside a finally block, so a
        // second release sees zero and returns early.
        pSafeArray.DirectWriteIntPtr (IntPtr.Zero);
        Core_SafeArrayUtils.DestroyArray__Silent (Ctx.ComApiProvider, pParam);
        }
      }
      }

    #endregion
    #region (protected) abstract virtual: SetData_Value

    /// <summary>
    /// Implementations convert the non-null SAFEARRAY at pSafeArray into ParameterData's value and
    /// report problems through Errors.
    /// </summary>
    protected abstract void SetData_Value (
        ref BindService_ParamOut.tagSetDataCtx Ctx,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        nint pSafeArray,
        ref OleDbException Errors
      );

    #endregion
    #region (protected static) Helper: etc

    /// <summary>
    /// Returns null, after appending an error, when the array has no dimensions or a dimension's
    /// size or bounds do not fit in int. Otherwise it returns a new array of elementType whose
    /// elements are not copied from the SAFEARRAY.
    /// </summary>
    protected static Array Helper__CreateArray (
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        IntPtr pSafeArray,
        Type elementType,
        ref OleDbException Errors
      )
      {
      unsafe
        {
        var pBase = (byte*) pSafeArray.ToPointer ();

        uint nDim = SafeArrayUtils.GetDim (pSafeArray);

        if (nDim < 1)
          {
          Helper__ProcessError__GetSafeArrayWithWrongDimCount (ref Errors, ParameterData, Binding, nDim);
          return null;
          }

        var aLength = new int[nDim];
        var aLowerBound = new int[nDim];

        byte* p = pBase + ComStructProps.SAFEARRAY.OffsetOf__rgsabound;

        {
        // A SAFEARRAY stores its bounds with the rightmost dimension first, so entries are written
        // from the last managed dimension backwards. For nDim = 2, the first entry read fills
        // index 1 and the second fills index 0.
        var i = nDim;

        for (uint n = 0; n < nDim; ++n)
          {
          i -= 1;

          int lBound = *(int*) (p + ComStructProps.SAFEARRAYBOUND.OffsetOf__lLbound);
          uint elements = *(uint*) (p + ComStructProps.SAFEARRAYBOUND.OffsetOf__cElements);

          // A .NET dimension length must fit in int. The error reports i, the managed dimension
          // index, not the position in the SAFEARRAY.
          if (elements > int.MaxValue)
            {
            Helper__ProcessError__SafeArrayDimSizeTooLarge (ref Errors, ParameterData, Binding, i, lBound, elements);
            return null;
            }

          // With a positive lower bound, the highest index is lBound + elements - 1, which must
          // stay within int; for lBound 10, element counts above int.MaxValue - 10 are rejected.
          // Zero or negative bounds cannot overflow this way, so they skip the check.
          if ((lBound > 0) && (elements > (uint) (int.MaxValue - lBound)))
            {
            Helper__ProcessError__SafeArrayDimSizeTooLarge (ref Errors, ParameterData, Binding, i, lBound, elements);
            return null;
            }

          aLowerBound[i] = lBound;
          aLength[i] = (int) elements;

          p += ComStructProps.SAFEARRAYBOUND.SizeOf;
          }
        }

        // Array.CreateInstance with lower bounds keeps the SAFEARRAY's own index ranges, so a
        // dimension starting at 1 still starts at 1.
        return Array.CreateInstance (elementType, aLength, aLowerBound);
        }
      }

    protected static void Helper__ProcessError__CantGetSafeArrayElementVarType (
        ref OleDbException Errors,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        HResultCode ErrCode
      )
      {
      ParameterData.m_Value = null;

      // Unlike the other helpers, this one puts the caller's HRESULT on the exception instead of
      // E_FAIL.
      var e1 = new OleDbException (ErrCode, ErrSourceID.OleDbParameter,
                                   ErrMessageID.param_err__array__cant_get_element_var_type_3);
      e1.push (Binding.iOrdinal).push (ParameterData.ParameterName).push (Binding.Type);

      OleDbException.Append (ref Errors, e1);
      }

    protected static void Helper__ProcessError__GetTypedSafeArray (
        ref OleDbException Errors,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        VarTypeCode ElementVarType
      )
      {
      ParameterData.m_Value = null;

      var e1 = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                   ErrMessageID.param_err__array__get_typed_safearray_4);
      e1.push (Binding.iOrdinal).push (ParameterData.ParameterName).push (Binding.Type).push (ElementVarType);

      OleDbException.Append (ref Errors, e1);
      }

    protected static void Helper__ProcessError__UnexpectedSafeArrayElementVarType (
        ref OleDbException Errors,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        VarTypeCode ElementVarType,
        VarTypeCode ExpectedElementVarType
      )
      {
      ParameterData.m_Value = null;

      var e1 = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                   ErrMessageID.param_err__array__unexpected_element_var_type_5);
      e1.push (Binding.iOrdinal).push (ParameterData.ParameterName).push (Binding.Type)
          .push (ElementVarType).push (ExpectedElementVarType);

      OleDbException.Append (ref Errors, e1);
      }

    protected static void Helper__ProcessError__WrongSafeArrayElementSize (
        ref OleDbException Errors,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        uint ElementSize,
        uint ExpectedElementSize
      )
      {
      ParameterData.m_Value = null;

      var e1 = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                   ErrMessageID.param_err__array__wrong_element_size_5);
      e1.push (Binding.iOrdinal).push (ParameterData.ParameterName).push (Binding.Type)
          .push (ElementSize).push (ExpectedElementSize);

      OleDbException.Append (ref Errors, e1);
      }

    #endregion
    #region (static private) Helper: etc

    static private void Helper__ProcessError__GetNullPtrToSafeArray (
        ref OleDbException Errors,
        Core_ParameterData ParameterData,
        Core_Binding Binding
      )
      {
      ParameterData.m_Value = null;

      var e1 = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                   ErrMessageID.param_err__array__get_null_ptr_to_safearray_3);
      e1.push (Binding.iOrdinal).push (ParameterData.ParameterName).push (Binding.Type);

      OleDbException.Append (ref Errors, e1);
      }

    static private void Helper__ProcessError__GetSafeArrayWithWrongDimCount (
        ref OleDbException Errors,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        uint nDim
      )
      {
      ParameterData.m_Value = null;

      var e1 = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                   ErrMessageID.param_err__array__get_safearray_with_wrong_dim_count_4);
      e1.push (Binding.iOrdinal).push (ParameterData.ParameterName).push (Binding.Type).push (nDim);

      OleDbException.Append (ref Errors, e1);
      }

    static private void Helper__ProcessError__SafeArrayDimSizeTooLarge (
        ref OleDbException Errors,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        uint iDim,
        int lowerBound,
        uint dimensionLength
      )
      {
      ParameterData.m_Value = null;

      var e1 = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                   ErrMessageID.param_err__array__safearray_dim_size_is_too_large_5);
      e1.push (Binding.iOrdinal).push (ParameterData.ParameterName)
          .push (iDim).push (lowerBound).push (dimensionLength);

      OleDbException.Append (ref Errors, e1);
      }

    #endregion
    }

  #endregion
  }
