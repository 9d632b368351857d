/*
 * Turns an output parameter that an OLE DB provider returns as a SAFEARRAY of VARIANTs into a .NET
 * object array stored on the parameter. CreateBinding describes the binding the provider fills.
 * SetData_Value takes the SAFEARRAY pointer from that binding; it checks that the element type can
 * be read and is VARIANT, checks the element size, builds the result array, then locks the data
 * and converts each VARIANT into an object. Each failure is added to the Errors exception passed
 * by reference and ends the method without throwing.
 */
using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;
using System.Runtime.CompilerServices;

namespace fendevio.data.oledb.core.bind_services
{
    /// <summary>Service for "DBTYPE_ARRAY{DBTYPE_VARIANT}" ADO type</summary>
    internal sealed class BindService_ParamOut__ARRAY_VARIANT : BindService_ParamOut__ForSafeArray, BindCreator_ParamOut
    {
        /// <summary>Bind-CONST: .cbMaxLen</summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        
        /// <summary>
        /// Binding type requested from the provider; it matches the VARIANT element type and size
        /// checked in SetData_Value.
        /// </summary>
        private const DBTypeCode c_BindTypeID_ARRAY_VARIANT = DBTypeCode.ARRAY_VARIANT;        
        private const VarTypeCode c_ElementVarTypeID_VARIANT = VarTypeCode.VARIANT;
        
        /// <summary>
        /// Size of one VARIANT structure; it is both the size the SAFEARRAY must report and the
        /// byte step used when walking the data.
        /// </summary>
        private static readonly uint c_ElementSizeOf_VARIANT = DBStructProps.VARIANT.SizeOf;

        /// <summary>
        /// Element type of the .NET result array, so converted values of any type can be stored.
        /// </summary>
        private static readonly Type sm_ResultElementType_Object = Structure_TypeCache.TypeOf__System_Object;

        
        /// <summary>
        /// Private, so the shared Instance below is the only object; with no per-call state, one
        /// instance serves every parameter.
        /// </summary>
        private BindService_ParamOut__ARRAY_VARIANT() { }

        /// <summary>Singleton</summary>
        public static readonly BindService_ParamOut__ARRAY_VARIANT Instance = new BindService_ParamOut__ARRAY_VARIANT();

        /// <summary>
        /// ParameterData is unused, so every output parameter of this type gets the same binding.
        /// </summary>
        public Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // The provider writes value, length and status for this output parameter; the value
            // slot holds only a SAFEARRAY pointer, so its maximum length is one pointer.
            return new Core_Binding(this)
                    {
                        Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS
                        ,
                        ParamIO = DBPARAMIO.OUTPUT
                        ,
                        cbMaxLen = c_SizeOf_SafeArrayPtr  // * Not the real size
                        ,
                        Type = c_BindTypeID_ARRAY_VARIANT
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
            HResultCode SafeArrayGetElementTypeResult = SafeArrayUtils.GetElementType__NoThrow(Ctx.ComApiProvider, pSafeArray, out ElementType);
	        // A failed type query is reported with its HRESULT and ends the method, so ElementType
	        // is compared only after a successful read.
	        if (SafeArrayGetElementTypeResult.failed())
	        {
                Helper__ProcessError__CantGetSafeArrayElementVarType(ref Errors, ParameterData, Binding, SafeArrayGetElementTypeResult);
		        return;
	        };
	        // Any element type other than VARIANT is rejected before the size is examined.
	        if (ElementType != c_ElementVarTypeID_VARIANT)
	        {
                Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref Errors, ParameterData, Binding, ElementType, c_ElementVarTypeID_VARIANT);
		        return;
	        };
	        uint ActualElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
	        // Matching sizes are required because the loop below moves the pointer by
	        // c_ElementSizeOf_VARIANT bytes, not by the array's own element size.
	        if (ActualElementSizeOf != c_ElementSizeOf_VARIANT)
	        {
                Helper__ProcessError__WrongSafeArrayElementSize(ref Errors, ParameterData, Binding, ActualElementSizeOf, c_ElementSizeOf_VARIANT);
                return;
	        };

            // Create the resulting .NET Array (BEFORE change the state of global resourses!)
            var Result = Helper__CreateArray(ParameterData, Binding, pSafeArray, sm_ResultElementType_Object, ref Errors);
            // A null result ends the method with m_Value unchanged; the helper receives Errors by
            // reference for any report.
            if (Result == null)
                return;

	        // Iterator
	        var iter = new DimensionIterator(Result);
	        // If the iterator is not Ok, the data is neither locked nor converted, but the newly
	        // created array is still stored at the end.
	        if (iter.Ok)
	        {
		        // Safe array data pointer
                bool SafeArrayDataAccesed = false;
                // Makes the following try/finally a constrained region so the unlock in finally
                // runs reliably on .NET Framework.
                RuntimeHelpers.PrepareConstrainedRegions();
		        try
		        {
			        IntPtr pSafeArrayData = IntPtr.Zero;  // just to eliminate "VS warning"
                    // The flag is passed by reference so the finally block knows whether a lock
                    // must be released, even if this call or a conversion throws.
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

			        // The buffer is walked as raw bytes because each element is a whole VARIANT
			        // structure; Point is read once, so each Next call must update the indexes in
			        // this same object.
			        byte* _1_pos = ((byte*)(pSafeArrayData.ToPointer()));
			        for (;;)
			        {
				        // The object produced from the VARIANT at the current address is stored at
				        // the current indexes of the object array.
				        Result.SetValue(MarshalHelper.DirectReadVariant(new IntPtr(_1_pos)), Point);

				        // Checking before the step keeps the pointer on the last VARIANT; the loop
				        // ends after the final index set.
				        if (!iter.Next())
					        break;

				        // With a VARIANT size of 16 bytes, the third element starts at byte offset
				        // 32 and the fourth at 48.
				        _1_pos += c_ElementSizeOf_VARIANT;
			        }
		        }
		        finally
		        {
			        // The lock is released only when AccessData marked it as taken, whether the
			        // conversion loop finished or threw.
			        if (SafeArrayDataAccesed)
                        Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
		        };
	        };			

            // SUCCESS
            ParameterData.m_Value = Result;  // package into .NET object
        }
    }
}
