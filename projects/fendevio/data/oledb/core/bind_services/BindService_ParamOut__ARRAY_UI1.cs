/*
 * Turns an output parameter that an OLE DB provider returns as a SAFEARRAY of single bytes into a
 * .NET byte array stored on the parameter. CreateBinding describes the binding the provider fills.
 * SetData_Value receives the SAFEARRAY pointer from that binding; it checks the element type and
 * size, builds the result array, then locks the SAFEARRAY data and copies every byte. Errors go
 * into the exception passed by reference and end the method early instead of being thrown.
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
    /// <summary>Service for "DBTYPE_ARRAY{DBTYPE_UI1}" ADO type</summary>
    internal sealed class BindService_ParamOut__ARRAY_UI1 : BindService_ParamOut__ForSafeArray, BindCreator_ParamOut
    {
        /// <summary>Bind-CONST: .cbMaxLen</summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        
        /// <summary>
        /// Binding type requested from the provider; it matches the element type and size that
        /// SetData_Value checks.
        /// </summary>
        private const DBTypeCode c_BindTypeID_ARRAY_UI1 = DBTypeCode.ARRAY_UI1;        
        private const VarTypeCode c_ElementVarTypeID_UI1 = VarTypeCode.UI1;
        
        /// <summary>
        /// Expected bytes per element; an array reporting any other element size, such as 2, is
        /// rejected before its data is touched.
        /// </summary>
        private static readonly uint c_ElementSizeOf_UI1 = DBStructProps.SizeOf__UI1;

        /// <summary>
        /// Element type of the resulting .NET array, so the copied values are stored as bytes.
        /// </summary>
        private static readonly Type sm_ResultElementType_Byte = Structure_TypeCache.TypeOf__System_Byte;

        
        /// <summary>
        /// Private, so the shared Instance below is the only object; no per-call state is held, so
        /// one instance serves all parameters.
        /// </summary>
        private BindService_ParamOut__ARRAY_UI1() { }

        /// <summary>Singleton</summary>
        public static readonly BindService_ParamOut__ARRAY_UI1 Instance = new BindService_ParamOut__ARRAY_UI1();

        /// <summary>
        /// ParameterData is not used here; every output parameter of this type gets an identical
        /// binding.
        /// </summary>
        public Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // Value, length and status are all requested for this output-only parameter; the value
            // slot holds just a SAFEARRAY pointer, so its maximum length is one pointer, 4 bytes
            // in a 32-bit process.
            return new Core_Binding(this)
                    {
                        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS
                        ,
                        ParamIO = DBPARAMIO.OUTPUT
                        ,
                        cbMaxLen = c_SizeOf_SafeArrayPtr  // * Not the real size
                        ,
                        Type = c_BindTypeID_ARRAY_UI1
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
	        // Only a successfully read type that is not UI1 is reported here; if the type query
	        // fails, execution continues and the size check below decides.
	        if (HResultCode_Methods.ok(SafeArrayUtils.GetElementType__NoThrow
                                       (Ctx.ComApiProvider, pSafeArray, out ElementType))
                &&
                ElementType != c_ElementVarTypeID_UI1)
	        {
                Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref Errors, ParameterData, Binding, ElementType, c_ElementVarTypeID_UI1);
		        return;
	        };

	        // SafeArray ==> native safe array
	        uint ActualElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
	        // The size check keeps the byte-by-byte pointer walk below in step with the array's
	        // real element layout.
	        if (ActualElementSizeOf != c_ElementSizeOf_UI1)
	        {
                Helper__ProcessError__WrongSafeArrayElementSize(ref Errors, ParameterData, Binding, ActualElementSizeOf, c_ElementSizeOf_UI1);
                return;
	        };

            // Create the resulting .NET Array (BEFORE change the state of global resourses!)
            var Result = Helper__CreateArray(ParameterData, Binding, pSafeArray, sm_ResultElementType_Byte, ref Errors);
            // A null result leaves m_Value unchanged and ends the method; the helper receives
            // Errors by reference for any report.
            if (Result == null)
                return;

	        // Iterator
	        var iter = new DimensionIterator(Result);
	        // If the iterator is not Ok, the data is neither locked nor copied, yet the newly
	        // created array is still stored at the end.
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
                    // The flag is passed by reference so the finally block knows whether a lock
                    // has to be released, even if this call throws.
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

			        // Point is read only once, so each Next call must update the indexes inside
			        // this same object; the pointer advances one byte per step, so the n-th
			        // visited index receives the n-th byte of the buffer.
			        byte* _1_pos = ((byte*)(pSafeArrayData.ToPointer()));
			        for (;;)
			        {
				        // SetValue boxes the byte and stores it at the current indexes.
				        Result.SetValue(*_1_pos, Point);

				        // Stopping before the increment keeps the pointer on the last element; a 1
				        // by 4 array copies four bytes with three pointer moves.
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
