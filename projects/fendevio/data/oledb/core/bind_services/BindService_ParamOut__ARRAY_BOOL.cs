/*
 * Turns an output OLE DB parameter bound as DBTYPE_ARRAY|DBTYPE_BOOL into a managed bool array.
 * CreateBinding reserves only a pointer-sized value slot for the returned SAFEARRAY. SetData_Value
 * receives that pointer and checks the element type and size. It then builds a managed array of
 * matching shape with Helper__CreateArray and copies the elements across. Every failed check adds
 * to Errors and returns before m_Value is touched; on success m_Value receives the new array.
 */
using System;
using System.Runtime.CompilerServices;

using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.lib.win32;

namespace fendevio.data.oledb.core.bind_services
{
	internal sealed class BindService_ParamOut__ARRAY_BOOL : BindService_ParamOut__ForSafeArray
    ,   BindCreator_ParamOut
	{
		public static readonly BindService_ParamOut__ARRAY_BOOL Instance = new BindService_ParamOut__ARRAY_BOOL();

		private BindService_ParamOut__ARRAY_BOOL() // Singleton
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

                Type = c_BindTypeID_ARRAY_BOOL
            };
		}

		private const DBTypeCode c_BindTypeID_ARRAY_BOOL = DBTypeCode.DBTYPE_ARRAY | DBTypeCode.DBTYPE_BOOL;
		private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

		private const VarTypeCode c_ElementVarTypeID_BOOL = VarTypeCode.VT_BOOL;
		private static readonly uint c_ElementSizeOf_BOOL = DBStructProps.SizeOf__BOOL;

		private static readonly Type sm_ResultElementType_Boolean = Structure_TypeCache.TypeOf__System_Boolean;

		protected override unsafe void SetData_Value(ref BindService_ParamOut.tagSetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pSafeArray, ref OleDbException Errors)
		{
			// Check element type of safe array
			{
                if (SafeArrayUtils.GetElementType__NoThrow(Ctx.ComApiProvider, pSafeArray, out VarTypeCode sa_VarTypeID).ok())
                {
                    // The type is compared only when the query succeeds. Any type other than
                    // VT_BOOL is reported and stops the copy.
                    if (sa_VarTypeID != c_ElementVarTypeID_BOOL)
                    {
                        Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref Errors, ParameterData, Binding, sa_VarTypeID, c_ElementVarTypeID_BOOL);
                        return;
                    }
                }
            }

			// Check element size of safe array
			{
				uint cbElement = SafeArrayUtils.GetElementSize(pSafeArray);

				if (cbElement != c_ElementSizeOf_BOOL)
				{
					Helper__ProcessError__WrongSafeArrayElementSize(ref Errors, ParameterData, Binding, cbElement, c_ElementSizeOf_BOOL);
					return;
				}
			}

			Array ModelInstance = Helper__CreateArray(ParameterData, Binding, pSafeArray, sm_ResultElementType_Boolean, ref Errors);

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
					
					// AccessData sets bAccessLocked only once the data is locked, so the finally
					// block unlocks only what was actually locked.
					Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, pSafeArray, HasElements: true, ppvData: out pSafeArrayData, lock_flag: ref bAccessLocked);

					int[] aryPoint = iter.Point;

					// VT_BOOL elements are 16-bit values read in memory order, one per iterator
					// step. The iterator's index order must therefore match the SAFEARRAY's data
					// layout.
					var pElement = (short*)pSafeArrayData.ToPointer();

					do
					{
						// Any nonzero element becomes true, not only VARIANT_TRUE (-1).
						ModelInstance.SetValue(*pElement != 0 ? true : false, aryPoint);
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
