/*
 * Turns an output parameter that an OLE DB provider returns as a SAFEARRAY of 16-bit unsigned
 * integers into a .NET ushort array stored on the parameter. CreateBinding describes the binding
 * the provider fills. SetData_Value then receives the SAFEARRAY pointer; it checks the element
 * type and size, creates the result array, locks the SAFEARRAY data and copies each element.
 * Failures are recorded in the Errors exception passed by reference, and the method returns early
 * rather than throwing.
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
    /// <summary>Service for "DBTYPE_ARRAY{DBTYPE_UI2}" ADO type</summary>
    internal sealed class BindService_ParamOut__ARRAY_UI2 : BindService_ParamOut__ForSafeArray, BindCreator_ParamOut
    {
        /// <summary>Bind-CONST: .cbMaxLen</summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        
        /// <summary>
        /// Binding type requested from the provider; it matches the element type and size verified
        /// in SetData_Value.
        /// </summary>
        private const DBTypeCode c_BindTypeID_ARRAY_UI2 = DBTypeCode.ARRAY_UI2;        
        private const VarTypeCode c_ElementVarTypeID_UI2 = VarTypeCode.UI2;
        
        /// <summary>
        /// Expected bytes per element; a SAFEARRAY reporting a different size, for example 4
        /// instead of 2, is rejected before any read.
        /// </summary>
        private static readonly uint c_ElementSizeOf_UI2 = DBStructProps.SizeOf__UI2;

        /// <summary>
        /// Element type of the .NET result array, so each copied value is stored as a ushort.
        /// </summary>
        private static readonly Type sm_ResultElementType_UInt16 = Structure_TypeCache.TypeOf__System_UInt16;

        
        /// <summary>
        /// Private, so the shared Instance below is the only object; there is no per-call state, so
        /// one instance handles every parameter.
        /// </summary>
        private BindService_ParamOut__ARRAY_UI2() { }

        /// <summary>Singleton</summary>
        public static readonly BindService_ParamOut__ARRAY_UI2 Instance = new BindService_ParamOut__ARRAY_UI2();

        /// <summary>
        /// ParameterData is ignored, so every output parameter of this type gets the same binding.
        /// </summary>
        public Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // The provider fills value, length and status for this output parameter; the value
            // slot holds a SAFEARRAY pointer only, so its maximum length is one pointer, 8 bytes
            // in a 64-bit process.
            return new Core_Binding(this)
                    {
                        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS
                        ,
                        ParamIO = DBPARAMIO.OUTPUT
                        ,
                        cbMaxLen = c_SizeOf_SafeArrayPtr  // * Not the real size
                        ,
                        Type = c_BindTypeID_ARRAY_UI2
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
	        // An error is raised here only when the type was read and is not UI2; a failed type
	        // query lets execution continue to the size check.
	        if (HResultCode_Methods.ok(SafeArrayUtils.GetElementType__NoThrow
                                       (Ctx.ComApiProvider, pSafeArray, out ElementType))
                &&
                ElementType != c_ElementVarTypeID_UI2)
	        {
                Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref Errors, ParameterData, Binding, ElementType, c_ElementVarTypeID_UI2);
		        return;
	        };

	        // SafeArray ==> native safe array
	        uint ActualElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
	        // This check makes the 2-byte pointer steps below line up with the array's elements.
	        if (ActualElementSizeOf != c_ElementSizeOf_UI2)
	        {
                Helper__ProcessError__WrongSafeArrayElementSize(ref Errors, ParameterData, Binding, ActualElementSizeOf, c_ElementSizeOf_UI2);
                return;
	        };

            // Create the resulting .NET Array (BEFORE change the state of global resourses!)
            var Result = Helper__CreateArray(ParameterData, Binding, pSafeArray, sm_ResultElementType_UInt16, ref Errors);
            // On a null array, the method returns without setting m_Value; the helper receives
            // Errors by reference for any report.
            if (Result == null)
                return;

	        // Iterator
	        var iter = new DimensionIterator(Result);
	        // A not-Ok iterator skips locking and copying, but the newly created array is still
	        // assigned at the end.
	        if (iter.Ok)
	        {
		        // Safe array data pointer
                bool SafeArrayDataAccesed = false;
                // Makes the try/finally below a constrained region so the unlock in finally runs
                // reliably on .NET Framework.
                RuntimeHelpers.PrepareConstrainedRegions();
		        try
		        {
			        IntPtr pSafeArrayData = IntPtr.Zero;  // just to eliminate "VS warning"
                    // Passing the flag by reference lets the finally block know whether a lock
                    // must be released, even when this call throws.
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

			        // Point is fetched once, so each Next call must advance the indexes inside
			        // this same object; ushort pointer arithmetic moves 2 bytes per step, so the
			        // n-th visited index gets the n-th element.
			        ushort* _1_pos = ((ushort*)(pSafeArrayData.ToPointer()));
			        for (;;)
			        {
				        // SetValue boxes the ushort and writes it at the current indexes.
				        Result.SetValue(*_1_pos, Point);

				        // Breaking before the increment stops the pointer on the last element; for
				        // 3 by 2 elements, six values are copied with five pointer moves.
				        if (!iter.Next())
					        break;

				        ++_1_pos;
			        }
		        }
		        finally
		        {
			        // The lock is released only when AccessData marked it as taken, whether the
			        // copy finished or threw.
			        if (SafeArrayDataAccesed)
                        Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
		        };
	        };

            // SUCCESS
            ParameterData.m_Value = Result;  // package into .NET object
        }
    }
}
