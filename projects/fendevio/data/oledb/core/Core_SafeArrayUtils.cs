/*
 * Builds and accesses native SAFEARRAYs that take their shape from a managed System.Array.
 * CalcElementCount multiplies the dimension lengths with overflow checks. CheckElementCount then
 * makes sure that the count times the element size fits the native size range. CreateArray and
 * CreateArrayEx allocate a descriptor, fill in the element size and bounds, and then allocate the
 * data; on any exception they free what was allocated so far and rethrow. AccessData locks the
 * data and UnaccessData__Silent unlocks it. The Helper__Throw methods turn each failing or
 * unexpected HRESULT into an exception that carries its arguments.
 */
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;
using fendevio.lib.structure;

using MReflectPinvoke =
    fendevio.lib.com.ComStructProps;

namespace fendevio.data.oledb.core
{
internal static class Core_SafeArrayUtils
{
    const ErrSourceID  c_err_src_id = ErrSourceID.Core_SafeArrayUtils;
    
    /// <summary>
    /// Returns the element count of bounds after making sure that count times elementSize stays
    /// within UIntPtrUtils.MaxValue. A null bounds gives a count of zero, which always passes.
    /// </summary>
    public static nuint  CheckElementCount(System.Array bounds, DBTypeCode elementTypeID, uint elementSize)
    {
        // get element count
        nuint  uCount = CalcElementCount(bounds);
        
        // check for overflow of "unchecked" multiplication in SafeArrayCreateVector
        //  ElementSize*Count    <=    MaxSize
        //  MaxSize/ElementSize  >=    Count
        //  MaxSize/Count        >=    ElementSize
        ulong  ullCount = UIntPtrUtils.ToNumeric(uCount);
        // Dividing the maximum by elementSize avoids computing the product, which could wrap. For
        // example, with a maximum of 1000 and elementSize 8 the quotient is 125: 125 elements pass
        // and 126 throw.
        if ( UIntPtrUtils.MaxValue/elementSize < ullCount )
        {
            Helper__ThrowError__SrcElemCountTooLarge(elementTypeID, elementSize);
        }
        
        return uCount;
    }
    
    /// <summary>
    /// Returns zero for a null array, or as soon as any dimension is empty, before later dimensions
    /// are checked for overflow.
    /// </summary>
    public  static nuint  CalcElementCount(System.Array sourceArray)
    {
        if ( sourceArray == null )	return System.UIntPtr.Zero;
        
        // calc element count
        // - with overflow check
        ulong  xuCount = UIntPtrUtils.Zero;
        ulong  xuMaxCount = UIntPtrUtils.MaxValue;
        int  xRank = sourceArray.Rank;
        for ( int  xDim = 0;  xDim < xRank;  xDim++ )
        {
            int  LowerBound = sourceArray.GetLowerBound(xDim);
            int  UpperBound = sourceArray.GetUpperBound(xDim);
            uint  DimLength = ArrayUtils.CalcLength(LowerBound, UpperBound);
            if ( DimLength == 0 )		return System.UIntPtr.Zero;
            // The count starts at zero and becomes 1 on the first dimension, so the divisor below
            // is never zero. For dimension lengths 3 and 4 the count goes 1, 3, 12.
            if ( xDim == 0 )		xuCount = 1;
            // The test max/count < length is made before multiplying, so the ulong product never
            // wraps.
            if ( xuMaxCount/xuCount < DimLength )
            {
                Helper__ThrowArgError__OverflowInCalcOfSrcArrayElementCount();
            }
            xuCount *= DimLength;
        }
        
        return UIntPtrUtils.ToUIntPtr(xuCount);
    }
    
    /// <summary>
    /// Produces an unlocked SAFEARRAY whose shape matches bounds. array_was_created is passed by
    /// ref so the caller learns whether it now owns a complete array. Whenever cleanup runs here,
    /// outSafeArray and the flag are reset before the exception leaves.
    /// </summary>
    public  static void  CreateArray(
            IComApiProvider  comApiProvider,
            uint  elementSize,
            System.Array  bounds,
            out System.IntPtr  outSafeArray,
            ref bool  array_was_created
       )
    {
        outSafeArray = System.IntPtr.Zero;
        uint nDim = ToUnsigned.Exec(bounds.Rank);
        // Limit nDim to 0xFFFF (the largest uint16)
        if (nDim > ushort.MaxValue) {
            Helper__ThrowArgError__SrcDimTooLarge(nDim);
        }
        
        bool  descr_was_created = false;
        // Prepares the catch block ahead of time, so the cleanup code is ready when an exception
        // arrives.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // create safearray descriptor
            HResultCode  hr = SafeArrayUtils.AllocDescr__NoThrow(comApiProvider, nDim, ref outSafeArray, ref descr_was_created);
            // Three outcomes are treated separately: a failure code, a non-failure code that ok()
            // does not accept, and success with a null pointer. Each raises its own error.
            if ( hr.failed() ) {
                Helper__ThrowError__AllocDescr__Failed(nDim, hr);
            }
            if ( ! hr.ok() ) {
                Helper__ThrowBugCheck__AllocDescr__UnkErrCode(nDim, hr);
            }
            if ( outSafeArray == System.IntPtr.Zero ) {
                Helper__ThrowBugCheck__AllocDescr__NullPtr(nDim);
            }
            
            // element size (info for IRecordInfo)
            SafeArrayUtils.SetElementSize(outSafeArray, elementSize);
            
            // safearray Bounds
            Helper__FillSafeArrayBounds(outSafeArray, bounds);
            
            // safearray Data (allocated, lock count is 0)
            // note - it can be required to set VarType and RecordInfo flags - before SafeArrayAlloc
            hr = SafeArrayUtils.AllocData__NoThrow(comApiProvider, outSafeArray, ref array_was_created);
            if ( hr.failed() ) {
                Helper__ThrowError__AllocData__Failed(hr);
            }
            if ( ! hr.ok() ) {
                Helper__ThrowBugCheck__AllocData__UnkErrCode(hr);
            }
        }
        catch (System.Exception)
        {
            // free safearray data (its not locked - thus no unaccess must be called)
            if ( array_was_created ) {
                System.IntPtr __p = outSafeArray;
                array_was_created = false; outSafeArray = System.IntPtr.Zero;
                DestroyArray__Silent(comApiProvider, __p);
            }
            // free safearray descriptor
            else if ( descr_was_created ) {
                System.IntPtr __p = outSafeArray;
                descr_was_created = false; outSafeArray = System.IntPtr.Zero;
                Helper__DestroyDescr__Silent(comApiProvider, __p);
            }
            // The original exception propagates with its stack trace after cleanup.
            throw;
        }
    }
    
    /// <summary>
    /// Follows the same steps as CreateArray. Here the descriptor is created for elementVarType,
    /// and the BSTR, UNKNOWN, DISPATCH and VARIANT feature flags derived from that type are set on
    /// it. These flags tell the OLE Automation routines how to free such elements.
    /// </summary>
    public static void  CreateArrayEx(
            IComApiProvider  comApiProvider,
            VarTypeCode  elementVarType,
            uint  elementSize,
            System.Array  bounds,
            out System.IntPtr  outSafeArray,
            ref bool  array_was_created
        )
    {
        outSafeArray = System.IntPtr.Zero;
        uint nDim = ToUnsigned.Exec(bounds.Rank);
        // Limit nDim to 0xFFFF (the largest uint16)
        if (nDim > ushort.MaxValue) {
            Helper__ThrowArgError__SrcDimTooLarge(nDim);
        }
        
        bool descr_was_created = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // create safearray descriptor
            HResultCode  hr = SafeArrayUtils.AllocDescrEx__NoThrow(comApiProvider, elementVarType, nDim, ref outSafeArray, ref descr_was_created);
            if ( hr.failed() ) {
                Helper__ThrowError__AllocDescrEx__Failed(elementVarType, nDim, hr);
            }
            if ( ! hr.ok() ) {
                Helper__ThrowBugCheck__AllocDescrEx__UnkErrCode(elementVarType, nDim, hr);
            }
            if ( outSafeArray == System.IntPtr.Zero ) {
                Helper__ThrowBugCheck__AllocDescrEx__NullPtr(elementVarType, nDim);
            }
            
            // SafeArray.FeaturesFlags
            SafeArrayFeatures  safe_array_features = SafeArrayUtils.GetFeaturesForVarType(elementVarType);
            SafeArrayUtils.SetFeatures(outSafeArray, safe_array_features, SafeArrayFeatures.BSTR|SafeArrayFeatures.UNKNOWN|SafeArrayFeatures.DISPATCH|SafeArrayFeatures.VARIANT);
            
            // element size (info for IRecordInfo)
            SafeArrayUtils.SetElementSize(outSafeArray, elementSize);
            
            // safearray Bounds
            Helper__FillSafeArrayBounds(outSafeArray, bounds);
            
            // safearray Data (allocated, lock count is 0)
            // note - it can be required to set VarType and RecordInfo flags - before SafeArrayAlloc
            hr = SafeArrayUtils.AllocData__NoThrow(comApiProvider, outSafeArray, ref array_was_created);
            if ( hr.failed() ) {
                Helper__ThrowError__AllocData__Failed(hr);
            }
            if ( ! hr.ok() ) {
                Helper__ThrowBugCheck__AllocData__UnkErrCode(hr);
            }
        }
        catch (System.Exception)
        {
            // free safearray data (its not locked - thus no unaccess must be called)
            if ( array_was_created ) {
                System.IntPtr __p = outSafeArray;
                array_was_created = false; outSafeArray = System.IntPtr.Zero;
                DestroyArray__Silent(comApiProvider, __p);
            }
            // free safearray descriptor
            else if ( descr_was_created ) {
                System.IntPtr __p = outSafeArray;
                descr_was_created = false; outSafeArray = System.IntPtr.Zero;
                Helper__DestroyDescr__Silent(comApiProvider, __p);
            }
            throw;
        }
    }
    
    public  static void  DestroyArray__Silent(
            IComApiProvider comApiProvider,
            System.IntPtr pSafeArray
        )
    {
        SafeArrayUtils.Destroy__Silent(comApiProvider, pSafeArray);
    }
    
    /// <summary>
    /// Locks the array data and returns its address. lock_flag is passed by ref so the caller knows
    /// whether UnaccessData__Silent is owed even if a check below throws. A null address is treated
    /// as an error only when HasElements is true.
    /// </summary>
    public  static void  AccessData(
            IComApiProvider comApiProvider,
            System.IntPtr pSafeArray,
            bool HasElements,
            out System.IntPtr ppvData,
            ref bool lock_flag
        )
    {
        ppvData = System.IntPtr.Zero;
        
        HResultCode  hr = SafeArrayUtils.AccessData__NoThrow(comApiProvider, pSafeArray, ref ppvData, ref lock_flag);
        if ( hr.failed() ) {
            Helper__ThrowError__AccessData__Failed(hr);
        }
        if ( ! hr.ok() ) {
            Helper__ThrowBugCheck__AccessData__UnkErrCode(hr);
        }
        if ( HasElements && ppvData == System.IntPtr.Zero ) {
            Helper__ThrowBugCheck__AccessData__NullPtr();
        }
    }
    
    public  static void  UnaccessData__Silent(
            IComApiProvider comApiProvider,
            System.IntPtr pSafeArray
        )
    {
        SafeArrayUtils.UnaccessData__Silent(comApiProvider, pSafeArray);
    }
    
    #region Helper__Throw_XXX__001
    
    /// <summary>
    /// Writes one SAFEARRAYBOUND per dimension into the rgsabound block that follows the descriptor
    /// header, walking source dimensions from last to first, because rgsabound holds them in
    /// reverse order. For a [2,3] array with zero lower bounds, the first entry gets count 3 and
    /// the second gets count 2. The descriptor must already have been allocated for Rank
    /// dimensions.
    /// </summary>
    static  unsafe void  Helper__FillSafeArrayBounds(System.IntPtr pSafeArray, System.Array sourceArray)
    {
        byte*  _p = (byte*) pSafeArray.ToPointer();
        
        byte*  safearray_bounds = unchecked(_p + MReflectPinvoke.SAFEARRAY.OffsetOf__rgsabound);
        int  nDim = sourceArray.Rank;
        while ( nDim > 0 )
        {
            nDim--;
            int  lowerBound = sourceArray.GetLowerBound(nDim);
            int  upperBound = sourceArray.GetUpperBound(nDim);
            
            // calc length
            uint  cElements = ArrayUtils.CalcLength(lowerBound, upperBound);
            
            *(int*)(safearray_bounds + MReflectPinvoke.SAFEARRAYBOUND.OffsetOf__lLbound) = lowerBound;
            *(int*)(safearray_bounds + MReflectPinvoke.SAFEARRAYBOUND.OffsetOf__cElements) = (int) cElements;
            
            // use next item
            safearray_bounds += MReflectPinvoke.SAFEARRAYBOUND.SizeOf;
        }
    }
    
    static  void  Helper__DestroyDescr__Silent(
            IComApiProvider comApiProvider,
            System.IntPtr pSafeArray
       )
    {
        SafeArrayUtils.DestroyDescriptor__Silent(comApiProvider, pSafeArray);
    }
    
    #endregion
    
    #region Helper__Throw_XXX__002
    
    /// <summary>
    /// Reports an element count whose total byte size overflows as DB_E_DATAOVERFLOW, pushing the
    /// type id and then the element size as message arguments.
    /// </summary>
    static void  Helper__ThrowError__SrcElemCountTooLarge(DBTypeCode elementTypeID, uint elementSize)
    {
        // STERR_OLE_PROV_NUM_ELEM_TOO_BIG = "Cannot create an array with {0}:elem_size={1} - number of elements is too big"
        Core_ExceptionRecord  err = new Core_ExceptionRecord(HResultCode.DB_E_DATAOVERFLOW, ErrSourceID.Core_SafeArrayUtils, ErrMessageID.sa__cant_create_safearray__src_elem_count_is_too_large__2);
        err.push(elementTypeID).push(elementSize);
        ThrowSysError.invalid_operation(err);
    }
    
    #endregion
    
    #region Helper__Throw_XXX__003
    
    static  void  Helper__ThrowArgError__OverflowInCalcOfSrcArrayElementCount()
    {
        // STERR_OLE_PROV_OVERFLOW_CALC_ARRAY_SIZE = "Cannot create native safearray. Overflow while calculating array size"
        ThrowSysError.invalid_operation(new Core_ExceptionRecord(HResultCode.DB_E_DATAOVERFLOW, ErrSourceID.Core_SafeArrayUtils, ErrMessageID.sa__overflow_in_calc_element_number_in_src_array__0));
    }
    
    /// <summary>
    /// Pushes the rejected dimension count as the single message argument.
    /// </summary>
    static  void  Helper__ThrowArgError__SrcDimTooLarge(uint nDim)
    {
        Core_ExceptionRecord  err = new Core_ExceptionRecord(HResultCode.DB_E_DATAOVERFLOW, ErrSourceID.Core_SafeArrayUtils, ErrMessageID.sa__cant_create_safearray__src_dim_is_too_large__1);
        err.push(nDim);
        ThrowSysError.invalid_operation(err);
    }
    
    #endregion
    
    #region Helper__Throw_XXX__004
    
    /// <summary>
    /// The failing HRESULT itself becomes the exception's code.
    /// </summary>
    static void  Helper__ThrowError__AllocData__Failed(HResultCode resultCode)
    {
        // "Cannot alloc safearray data"
        OleDbException  e = new OleDbException(resultCode, c_err_src_id, ErrMessageID.sa__cant_alloc_safe_array_data__0);
        e.raise();
    }
    
    static void  Helper__ThrowBugCheck__AllocData__UnkErrCode(HResultCode resultCode)
    {
        // STERR_OLE_PROV_UNEXPECTED_RESULT_ALLOC_DATA = "Bug check. Unexpected result ({0}) from SafeArrayUtils.SafeArrayAllocData"
        OleDbException  e = new OleDbException(resultCode, c_err_src_id, ErrMessageID.sa__bug_check__unexpected_result_code_from_AllocData__1);
        e.push(resultCode);
        e.raise();
    }
    
    static void  Helper__ThrowError__AccessData__Failed(HResultCode resultCode)
    {
        // "Cannot access data"
        OleDbException  e = new OleDbException(resultCode, c_err_src_id, ErrMessageID.sa__cant_access_data__0);
        e.raise();
    }
    
    static void  Helper__ThrowBugCheck__AccessData__UnkErrCode(HResultCode resultCode)
    {
        // STERR_OLE_PROV_UNEXPECTED_RESULT_ACCESS_DATA = "Bug check. Unexpected result ({0}) from SafeArrayUtils.SafeArrayAccessData"
        OleDbException  e = new OleDbException(HResultCode.E_FAIL, c_err_src_id, ErrMessageID.sa__bug_check__unexpected_result_code_from_AccessData__1);
        e.push(resultCode);
        e.raise();
    }
    
    static  void  Helper__ThrowBugCheck__AccessData__NullPtr()
    {
        // STERR_OLE_PROV_ACCESS_DATA_RETURN_NULL = "Bug check. SafeArrayACCESS returned null pointer for allocated array"
        OleDbException  e = new OleDbException(HResultCode.E_FAIL, c_err_src_id, ErrMessageID.sa__bug_check__AccessData_return_null_ptr__0);
        e.raise();
    }
    
    static  void  Helper__ThrowError__AllocDescr__Failed(uint nDim, HResultCode resultCode)
    {
        // STERR_OLE_PROV_CANT_ALLOC_DESCR = "Cannot alloc safearray descriptor : DimCount={0}"
        OleDbException  e = new OleDbException(resultCode, c_err_src_id, ErrMessageID.sa__cant_alloc_safe_array_descr__1);
        e.push(nDim);
        e.raise();
    }
    
    static  void  Helper__ThrowBugCheck__AllocDescr__UnkErrCode(uint nDim, HResultCode resultCode)
    {
        // STERR_OLE_PROV_UNEXPECTED_RESULT_ALLOC_DESCR = "Bug check. Unexpected result ({1}) from SafeArrayUtils.SafeArrayAllocDescriptor ({0})"
        OleDbException  e = new OleDbException(resultCode, c_err_src_id, ErrMessageID.sa__bug_check__unexpected_result_code_from_AllocDescr__2);
        // Pushes the dimension count and then the result, matching placeholders {0} and {1}.
        e.push(nDim).push(resultCode);
        e.raise();
    }
    
    static  void  Helper__ThrowBugCheck__AllocDescr__NullPtr(uint nDim)
    {
        // "Bug check. SafeArray_Alloc_Descr returned null pointer for allocated pDescriptor"
        OleDbException  e = new OleDbException(HResultCode.E_FAIL, c_err_src_id, ErrMessageID.sa__bug_check__AllocDescr_return_null_ptr__1);
        e.push(nDim);
        e.raise();
    }
    
    static  void  Helper__ThrowError__AllocDescrEx__Failed(VarTypeCode elementVarType, uint nDim, HResultCode resultCode)
    {
        // STERR_OLE_PROV_CANT_ALLOC_DESCR_EX = "Cannot alloc safearray descriptor : DimCount={0}, elem_varType={1}"
        OleDbException  e = new OleDbException(resultCode, c_err_src_id, ErrMessageID.sa__cant_alloc_safe_array_descr__2);
        e.push(nDim).push(elementVarType);
        e.raise();
    }
    
    static  void  Helper__ThrowBugCheck__AllocDescrEx__UnkErrCode(VarTypeCode elementVarType, uint nDim, HResultCode resultCode)
    {
        // STERR_OLE_PROV_UNEXPECTED_RESULT_ALLOC_DESCR_EX = "Bug check. Unexpected result ({2}) from SafeArrayUtils.SafeArrayAllocDescriptorEx ({0}, {1})"
        OleDbException  e = new OleDbException(resultCode, c_err_src_id, ErrMessageID.sa__bug_check__unexpected_result_code_from_AllocDescrEx__3);
        // Pushes the dimension count, the VARTYPE and then the result, matching placeholders {0},
        // {1} and {2}.
        e.push(nDim).push(elementVarType).push(resultCode);
        e.raise();
    }
    
    static  void  Helper__ThrowBugCheck__AllocDescrEx__NullPtr(VarTypeCode elementVarType, uint nDim)
    {
        // STERR_OLE_PROV_ALLOC_DESCR_EX_RETURN_NULL = "Bug check. SafeArray_Alloc_DescrEx_ returned null pointer for allocated pDescriptor"
        OleDbException  e = new OleDbException(HResultCode.E_FAIL, c_err_src_id, ErrMessageID.sa__bug_check__AllocDescrEx_return_null_ptr__2);
        e.push(nDim).push(elementVarType);
        e.raise();
    }
    
    #endregion
}
}
