/*
 * Turns an output parameter that an OLE DB provider returns as a SAFEARRAY of 8-byte doubles into
 * a .NET double array stored on the parameter. CreateBinding describes the binding the provider
 * fills. SetData_Value is called with the SAFEARRAY pointer from that binding; it checks the
 * element type and size, builds the result array, then locks the SAFEARRAY data and copies it
 * element by element. Problems are added to the Errors exception passed by reference and end the
 * method early instead of throwing.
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
    /// <summary>Service for "DBTYPE_ARRAY{DBTYPE_R8}" ADO type</summary>
    internal sealed class BindService_ParamOut__ARRAY_R8 : BindService_ParamOut__ForSafeArray, BindCreator_ParamOut
    {
        /// <summary>Bind-CONST: .cbMaxLen</summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        
        /// <summary>
        /// Binding type requested from the provider; it matches the element type and element size
        /// that SetData_Value checks.
        /// </summary>
        private const DBTypeCode c_BindTypeID_ARRAY_R8 = DBTypeCode.ARRAY_R8;        
        private const VarTypeCode c_ElementVarTypeID_R8 = VarTypeCode.R8;
        
        /// <summary>
        /// Expected bytes per element; a SAFEARRAY whose element size differs, for example 4
        /// instead of 8, is rejected before any data is read.
        /// </summary>
        private static readonly uint c_ElementSizeOf_R8 = DBStructProps.SizeOf__R8;

        /// <summary>
        /// Element type of the .NET array built for the result, so each copied value lands in a
        /// double slot.
        /// </summary>
        private static readonly Type sm_ResultElementType_Double = Structure_TypeCache.TypeOf__System_Double;

        
        /// <summary>
        /// Private, so the shared Instance below is the only object; the class keeps no per-call
        /// state, so one instance serves every parameter.
        /// </summary>
        private BindService_ParamOut__ARRAY_R8() { }

        /// <summary>Singleton</summary>
        public static readonly BindService_ParamOut__ARRAY_R8 Instance = new BindService_ParamOut__ARRAY_R8();

        /// <summary>
        /// ParameterData is not read here, so every output parameter of this type gets the same
        /// binding.
        /// </summary>
        public Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // The provider writes value, length and status for this output parameter; the value
            // slot holds only a SAFEARRAY pointer, so its maximum length is one pointer, 8 bytes
            // in a 64-bit process.
            return new Core_Binding(this)
                    {
                        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS
                        ,
                        ParamIO = DBPARAMIO.OUTPUT
                        ,
                        cbMaxLen = c_SizeOf_SafeArrayPtr  // * Not the real size
                        ,
                        Type = c_BindTypeID_ARRAY_R8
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
	        // Only a type that was read successfully and differs from R8 is reported here; if the
	        // type query itself fails, the method goes on and the size check below decides.
	        if (HResultCode_Methods.ok(SafeArrayUtils.GetElementType__NoThrow
                                       (Ctx.ComApiProvider, pSafeArray, out ElementType))
                &&
                ElementType != c_ElementVarTypeID_R8)
	        {
                Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref Errors, ParameterData, Binding, ElementType, c_ElementVarTypeID_R8);
		        return;
	        };

	        // SafeArray ==> native safe array
	        uint ActualElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
	        // This check protects the pointer walk below, which steps through the buffer in 8-byte
	        // units.
	        if (ActualElementSizeOf != c_ElementSizeOf_R8)
	        {
                Helper__ProcessError__WrongSafeArrayElementSize(ref Errors, ParameterData, Binding, ActualElementSizeOf, c_ElementSizeOf_R8);
                return;
	        };

            // Create the resulting .NET Array (BEFORE change the state of global resourses!)
            var Result = Helper__CreateArray(ParameterData, Binding, pSafeArray, sm_ResultElementType_Double, ref Errors);
            // A null result ends the method without setting m_Value; the helper receives Errors by
            // reference for any report.
            if (Result == null)
                return;

	        // Iterator
	        var iter = new DimensionIterator(Result);
	        // When the iterator is not Ok, no data is locked or copied, and the newly created
	        // array is still stored at the end.
	        if (iter.Ok)
	        {
		        // Safe array data pointer
                bool SafeArrayDataAccesed = false;
                // Marks the following try/finally as a constrained region so the finally that
                // unlocks the data runs reliably on .NET Framework.
                RuntimeHelpers.PrepareConstrainedRegions();
		        try
		        {
			        IntPtr pSafeArrayData = IntPtr.Zero;  // just to eliminate "VS warning"
                    // SafeArrayDataAccesed is passed by reference so the finally block can tell
                    // whether a lock must be released, even when this call throws.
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

			        // Point is read only once, so each Next call must advance the indexes held in
			        // this same object; the pointer moves one element per step, so the n-th
			        // visited index gets the n-th double in the buffer.
			        double* _1_pos = ((double*)(pSafeArrayData.ToPointer()));
			        for (;;)
			        {
				        // SetValue boxes the double and writes it at the current indexes.
				        Result.SetValue(*_1_pos, Point);

				        // Next returns false after the last index set, so the pointer never moves
				        // past the final element; for a 2 by 3 array, six values are copied and
				        // the pointer advances five times.
				        if (!iter.Next())
					        break;

				        ++_1_pos;
			        }
		        }
		        finally
		        {
			        // Releases the lock only when AccessData marked it as taken, both after a full
			        // copy and after an exception.
			        if (SafeArrayDataAccesed)
                        Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
		        };
	        };

            // SUCCESS
            ParameterData.m_Value = Result;  // package into .NET object
        }
    }
}
