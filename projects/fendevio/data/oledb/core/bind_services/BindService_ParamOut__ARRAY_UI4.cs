/*
 * Turns an output parameter that an OLE DB provider returns as a SAFEARRAY of 32-bit unsigned
 * integers into a .NET uint array stored on the parameter. CreateBinding describes the binding the
 * provider fills. SetData_Value receives the SAFEARRAY pointer from that binding; it validates the
 * element type and size, creates the result array, then locks the SAFEARRAY data and copies it
 * element by element. Problems are added to the Errors exception passed by reference and stop the
 * method without throwing.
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
    /// <summary>Service for "DBTYPE_ARRAY{DBTYPE_UI4}" ADO type</summary>
    internal sealed class BindService_ParamOut__ARRAY_UI4 : BindService_ParamOut__ForSafeArray, BindCreator_ParamOut
    {
        /// <summary>Bind-CONST: .cbMaxLen</summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        
        /// <summary>
        /// Binding type requested from the provider; it matches the element type and size tested in
        /// SetData_Value.
        /// </summary>
        private const DBTypeCode c_BindTypeID_ARRAY_UI4 = DBTypeCode.ARRAY_UI4;        
        private const VarTypeCode c_ElementVarTypeID_UI4 = VarTypeCode.UI4;
        
        /// <summary>
        /// Expected bytes per element; an array reporting another size, for example 8 instead of 4,
        /// is rejected before its data is read.
        /// </summary>
        private static readonly uint c_ElementSizeOf_UI4 = DBStructProps.SizeOf__UI4;

        /// <summary>
        /// Element type for the .NET result array, so the copied values are stored as uint.
        /// </summary>
        private static readonly Type sm_ResultElementType_UInt32 = Structure_TypeCache.TypeOf__System_UInt32;

        
        /// <summary>
        /// Private, so the shared Instance below is the only object; the class carries no per-call
        /// state, so one instance serves every parameter.
        /// </summary>
        private BindService_ParamOut__ARRAY_UI4() { }

        /// <summary>Singleton</summary>
        public static readonly BindService_ParamOut__ARRAY_UI4 Instance = new BindService_ParamOut__ARRAY_UI4();

        /// <summary>
        /// ParameterData plays no part here; each output parameter of this type receives the same
        /// binding.
        /// </summary>
        public Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // The provider writes value, length and status for this output parameter; the value
            // slot holds only a SAFEARRAY pointer, so its maximum length is the size of one
            // pointer.
            return new Core_Binding(this)
                    {
                        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS
                        ,
                        ParamIO = DBPARAMIO.OUTPUT
                        ,
                        cbMaxLen = c_SizeOf_SafeArrayPtr  // * Not the real size
                        ,
                        Type = c_BindTypeID_ARRAY_UI4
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
	        // Only a type that was read and differs from UI4 is reported; if the type cannot be
	        // read, the method continues and the element size check below decides.
	        if (HResultCode_Methods.ok(SafeArrayUtils.GetElementType__NoThrow
                                       (Ctx.ComApiProvider, pSafeArray, out ElementType))
                &&
                ElementType != c_ElementVarTypeID_UI4)
	        {
                Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref Errors, ParameterData, Binding, ElementType, c_ElementVarTypeID_UI4);
		        return;
	        };

	        // SafeArray ==> native safe array
	        uint ActualElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
	        // Matching sizes keep the 4-byte pointer steps below aligned with the array's
	        // elements.
	        if (ActualElementSizeOf != c_ElementSizeOf_UI4)
	        {
                Helper__ProcessError__WrongSafeArrayElementSize(ref Errors, ParameterData, Binding, ActualElementSizeOf, c_ElementSizeOf_UI4);
                return;
	        };

            // Create the resulting .NET Array (BEFORE change the state of global resourses!)
            var Result = Helper__CreateArray(ParameterData, Binding, pSafeArray, sm_ResultElementType_UInt32, ref Errors);
            // A null result ends the method with m_Value untouched; the helper receives Errors by
            // reference for any report.
            if (Result == null)
                return;

	        // Iterator
	        var iter = new DimensionIterator(Result);
	        // With a not-Ok iterator, nothing is locked or copied, and the newly created array is
	        // still stored at the end.
	        if (iter.Ok)
	        {
		        // Safe array data pointer
                bool SafeArrayDataAccesed = false;
                // Marks the following try/finally as a constrained region so the unlock in finally
                // runs reliably on .NET Framework.
                RuntimeHelpers.PrepareConstrainedRegions();
		        try
		        {
			        IntPtr pSafeArrayData = IntPtr.Zero;  // just to eliminate "VS warning"
                    // The flag passed by reference tells the finally block whether a lock is held,
                    // even if this call throws.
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

			        // Point is read once, so each Next call must update the indexes within this
			        // same object; uint pointer arithmetic advances 4 bytes per step, pairing the
			        // n-th visited index with the n-th element.
			        uint* _1_pos = ((uint*)(pSafeArrayData.ToPointer()));
			        for (;;)
			        {
				        // SetValue boxes the uint and stores it at the current indexes.
				        Result.SetValue(*_1_pos, Point);

				        // The exit test comes before the increment, so the pointer stops on the
				        // last element; a 4 by 2 array copies eight values with seven pointer
				        // moves.
				        if (!iter.Next())
					        break;

				        ++_1_pos;
			        }
		        }
		        finally
		        {
			        // The lock is released only when AccessData marked it as taken, after a full
			        // copy or an exception.
			        if (SafeArrayDataAccesed)
                        Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
		        };
	        };

            // SUCCESS
            ParameterData.m_Value = Result;  // package into .NET object
        }
    }
}
