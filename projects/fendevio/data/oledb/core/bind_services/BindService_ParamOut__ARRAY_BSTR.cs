/*
 * Turns an output OLE DB parameter bound as DBTYPE_ARRAY|DBTYPE_BSTR into a managed string array.
 * CreateBinding reserves only a pointer-sized slot for the returned SAFEARRAY. SetData_Value
 * checks that the element type can be read and is VT_BSTR, and that each element is BSTR-sized. It
 * then builds a managed array of the same shape and fills it from the locked SAFEARRAY data. Each
 * failed check records an error in Errors and returns without changing m_Value; on success m_Value
 * receives the new array.
 */
using System;
using System.Runtime.CompilerServices;

using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.lib.win32;

namespace fendevio.data.oledb.core.bind_services
{
	internal sealed class BindService_ParamOut__ARRAY_BSTR : BindService_ParamOut__ForSafeArray
    ,   BindCreator_ParamOut
	{
		public static readonly BindService_ParamOut__ARRAY_BSTR Instance = new BindService_ParamOut__ARRAY_BSTR();

		private BindService_ParamOut__ARRAY_BSTR() // Singleton 
		{
			/* Nothing */
		}

		public Core_Binding CreateBinding(Core_ParameterData ParameterData)
		{
			return new Core_Binding(this)
            {
                Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS,
                ParamIO = DBPARAMIO.DBPARAMIO_OUTPUT,

                cbMaxLen = c_SizeOf_SafeArrayPtr,

                Type = c_BindTypeID_ARRAY_BSTR
            };
		}

		private const DBTypeCode c_BindTypeID_ARRAY_BSTR = DBTypeCode.DBTYPE_ARRAY | DBTypeCode.DBTYPE_BSTR;
		private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

		private const VarTypeCode c_ElementVarTypeID_BSTR = VarTypeCode.VT_BSTR;
		private static readonly uint c_ElementSizeOf_BSTR = DBStructProps.SizeOf__BSTR;

		private static readonly Type sm_ResultElementType_String = Structure_TypeCache.TypeOf__System_String;

		protected override unsafe void SetData_Value(ref BindService_ParamOut.tagSetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pSafeArray, ref OleDbException Errors)
		{
			// Check element type of safe array
			{
                VarTypeCode sa_VarTypeID; // ELEMENT-TYPE
                {
                    var hr = SafeArrayUtils.GetElementType__NoThrow(Ctx.ComApiProvider, pSafeArray, out sa_VarTypeID);

                    // A failed type query is reported with its HRESULT, separately from a plain
                    // type mismatch.
                    if (hr.failed())
                    {
                        Helper__ProcessError__CantGetSafeArrayElementVarType(ref Errors, ParameterData, Binding, hr);
                        return;
                    }

                    if (sa_VarTypeID != c_ElementVarTypeID_BSTR)
                    {
                        Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref Errors, ParameterData, Binding, sa_VarTypeID, c_ElementVarTypeID_BSTR);
                        return;
                    }
				}
			}

			// Check element size of safe array
			{
				uint cbElement = SafeArrayUtils.GetElementSize(pSafeArray);

				// The loop reads each element as one pointer, so any other element size would
				// misread every entry after the first.
				if (cbElement != c_ElementSizeOf_BSTR)
				{
					Helper__ProcessError__WrongSafeArrayElementSize(ref Errors, ParameterData, Binding, cbElement, c_ElementSizeOf_BSTR);
					return;
				}
			}

			Array ModelInstance = Helper__CreateArray(ParameterData, Binding, pSafeArray, sm_ResultElementType_String, ref Errors);

			// A null array ends the method without storing a value.
			if (ModelInstance == null)
				return;

			var iter = new DimensionIterator(ModelInstance);

			// When iter.Ok is false, no element is read and the array is stored as created.
			if (iter.Ok)
			{
				bool bAccessLocked = false;

				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					IntPtr pSafeArrayData = IntPtr.Zero;
					
					// bAccessLocked becomes true only once the data is locked, so the finally
					// block never unlocks a SAFEARRAY that AccessData did not lock.
					Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, pSafeArray, HasElements: true, ppvData: out pSafeArrayData, lock_flag: ref bAccessLocked);

					int[] aryPoint = iter.Point;

					// Each element is a BSTR pointer, visited in memory order, one per iterator
					// step.
					var pElement = (IntPtr*)pSafeArrayData.ToPointer();

					do
					{
						// DirectReadBStr copies the text into a managed string. The BSTR itself is
						// not freed here and stays with the SAFEARRAY.
						ModelInstance.SetValue(MarshalHelper.DirectReadBStr((void*)*pElement), aryPoint);
						pElement++;
					}
					while (iter.Next());
				}
				finally
				{
					if (bAccessLocked)
						Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
				}
			}

			ParameterData.m_Value = ModelInstance;
		}
	}
}
