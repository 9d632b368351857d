/*
 * Turns an output parameter that an OLE DB provider returns as a SAFEARRAY of 64-bit unsigned
 * integers into a .NET ulong array stored on the parameter. CreateBinding describes the binding
 * the provider fills. SetData_Value takes the SAFEARRAY pointer from that binding; it checks the
 * element type and size, builds the result array, then locks the SAFEARRAY data and copies each
 * element. Errors are recorded in the exception passed by reference, and the method returns early
 * instead of throwing.
 */
using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;
using System.Runtime.CompilerServices;

namespace fendevio.data.oledb.core.bind_services
{
    /// <summary>Service for "DBTYPE_ARRAY{DBTYPE_UI8}" ADO type</summary>
    internal sealed class BindService_ParamOut__ARRAY_UI8 : BindService_ParamOut__ForSafeArray, BindCreator_ParamOut
    {
        /// <summary>Bind-CONST: .cbMaxLen</summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        
        /// <summary>
        /// Binding type requested from the provider; it matches the element type and size that
        /// SetData_Value verifies.
        /// </summary>
        private const DBTypeCode c_BindTypeID_ARRAY_UI8 = DBTypeCode.ARRAY_UI8;        
        private const VarTypeCode c_ElementVarTypeID_UI8 = VarTypeCode.UI8;
        
        /// <summary>
        /// Expected bytes per element; a SAFEARRAY reporting a different size, for example 4
        /// instead of 8, is rejected before any data is read.
        /// </summary>
        private static readonly uint c_ElementSizeOf_UI8 = DBStructProps.SizeOf__UI8;

        /// <summary>
        /// Element type of the .NET result array, so each copied value is stored as a ulong.
        /// </summary>
        private static readonly Type sm_ResultElementType_UInt64 = Structure_TypeCache.TypeOf__System_UInt64;

        
        /// <summary>
        /// Private, so the shared Instance below is the only object; no per-call state exists, so
        /// one instance serves all parameters.
        /// </summary>
        private BindService_ParamOut__ARRAY_UI8() { }

        /// <summary>Singleton</summary>
        public static readonly BindService_ParamOut__ARRAY_UI8 Instance = new BindService_ParamOut__ARRAY_UI8();

        /// <summary>
        /// ParameterData is not read, so every output parameter of this type gets the same binding.
        /// </summary>
        public Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // The provider fills value, length and status for this output parameter; the value
            // slot carries only a SAFEARRAY pointer, so its maximum length is one pointer, 8 bytes
            // in a 64-bit process.
            return new Core_Binding(this)
                    {
                        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS
                        ,
                        ParamIO = DBPARAMIO.OUTPUT
                        ,
                        cbMaxLen = c_SizeOf_SafeArrayPtr  // * Not the real size
                        ,
                        Type = c_BindTypeID_ARRAY_UI8
                    };
        }

        // * OVERRIDE
        protected override unsafe void SetData_Value
        (
            ref BindService_ParamOut.tagSetDataCtx Ctx
            , 
            Core_ParameterData ParameterData
            ,
            Core_Binding Binding
            ,
            nint pSafeArray
            ,
            ref OleDbException Errors
        )
        {
	        VarTypeCode ElementType = default(VarTypeCode);
	        // An error is reported here only if the type was read and is not UI8; a failed type
	        // query falls through to the size check.
	        if (HResultCode_Methods.ok(SafeArrayUtils.GetElementType__NoThrow
                                       (Ctx.ComApiProvider, pSafeArray, out ElementType))
                &&
                ElementType != c_ElementVarTypeID_UI8)
	        {
                Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref Errors, ParameterData, Binding, ElementType, c_ElementVarTypeID_UI8);
		        return;
	        };

	        // SafeArray ==> native safe array
	        uint ActualElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
	        // This check keeps the 8-byte pointer steps below in line with the array's real
	        // element size.
	        if (ActualElementSizeOf != c_ElementSizeOf_UI8)
	        {
                Helper__ProcessError__WrongSafeArrayElementSize(ref Errors, ParameterData, Binding, ActualElementSizeOf, c_ElementSizeOf_UI8);
                return;
	        };

            // Create the resulting .NET Array (BEFORE change the state of global resourses!)
            var Result = Helper__CreateArray(ParameterData, Binding, pSafeArray, sm_ResultElementType_UInt64, ref Errors);
            // When no array could be built, the method returns without setting m_Value; the helper
            // receives Errors by reference for any report.
            if (Result == null)
                return;

	        // Iterator
	        var iter = new DimensionIterator(Result);
	        // A not-Ok iterator skips locking and copying, and the newly created array is still
	        // assigned at the end.
	        if (iter.Ok)
	        {
		        // Safe array data pointer
                bool SafeArrayDataAccesed = false;
                // Turns the try/finally below into a constrained region so the unlock in finally
                // runs reliably on .NET Framework.
                RuntimeHelpers.PrepareConstrainedRegions();
		        try
		        {
			        IntPtr pSafeArrayData = IntPtr.Zero;  // just to eliminate "VS warning"
                    // The flag passed by reference lets the finally block tell whether a lock is
                    // held, even if this call throws.
                    Core_SafeArrayUtils.AccessData
                    (
                        Ctx.ComApiProvider
                        , 
                        pSafeArray
                        , 
                        true
                        ,
                        out pSafeArrayData
                        ,
                        ref SafeArrayDataAccesed
                    );

			        // Request alive array indexes
			        var Point = iter.Point;

			        // Point is read once, so each Next call must update the indexes in this same
			        // object; ulong pointer arithmetic moves 8 bytes per step, so the n-th visited
			        // index gets the n-th element.
			        ulong* _1_pos = ((ulong*)(pSafeArrayData.ToPointer()));
			        for (;;)
			        {
				        // SetValue boxes the ulong and writes it at the current indexes.
				        Result.SetValue(*_1_pos, Point);

				        // Exiting before the increment leaves the pointer on the last element; a
				        // 5-element array copies five values with four pointer moves.
				        if (!iter.Next())
					        break;

				        ++_1_pos;
			        }
		        }
		        finally
		        {
			        // The lock is released only when AccessData marked it as taken, on both the
			        // normal and the exception path.
			        if (SafeArrayDataAccesed)
                        Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
		        };
	        };

            // SUCCESS
            ParameterData.m_Value = Result;  // package into .NET object
        }
    }
}
