/*
 * Turns an output OLE DB parameter bound as DBTYPE_ARRAY|DBTYPE_DBDATE into a managed DateTime
 * array. CreateBinding reserves a pointer-sized slot for the returned SAFEARRAY. SetData_Value
 * checks that the element type can be queried and that each element has the size of a DBDATE. It
 * then builds a managed array of matching shape and converts each DBDATE with ToDateTime. Each
 * failed check records an error in Errors and returns without changing m_Value; on success m_Value
 * receives the new array.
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
	internal sealed class BindService_ParamOut__ARRAY_DBDATE : BindService_ParamOut__ForSafeArray
    ,   BindCreator_ParamOut
    {
		public static readonly BindService_ParamOut__ARRAY_DBDATE Instance = new BindService_ParamOut__ARRAY_DBDATE();

		private BindService_ParamOut__ARRAY_DBDATE() // Singleton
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

                Type = c_BindTypeID_ARRAY_DBDATE
            };
		}

		private const DBTypeCode c_BindTypeID_ARRAY_DBDATE = DBTypeCode.DBTYPE_ARRAY | DBTypeCode.DBTYPE_DBDATE;
		private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

		private static readonly uint c_ElementSizeOf_DBDATE = DBStructProps.DBDATE.SizeOf;

		private static readonly Type sm_ResultElementType_DateTime = Structure_TypeCache.TypeOf__System_DateTime;

		protected override unsafe void SetData_Value(ref BindService_ParamOut.tagSetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pSafeArray, ref OleDbException Errors)
		{
			// Check element type of safe array
			{
                // Only a failed type query is reported here; the element layout is judged by size
                // in the next block.
                if (SafeArrayUtils.GetElementType__NoThrow(Ctx.ComApiProvider, pSafeArray, out VarTypeCode sa_VarTypeID).failed())
                {
                    Helper__ProcessError__GetTypedSafeArray(ref Errors, ParameterData, Binding, sa_VarTypeID);
                    return;
                }
            }

			// Check element size of safe array
			{
				uint cbElement = SafeArrayUtils.GetElementSize(pSafeArray);

				// The loop advances by exactly this size, so any other element size would read the
				// following dates at wrong offsets.
				if (cbElement != c_ElementSizeOf_DBDATE)
				{
					Helper__ProcessError__WrongSafeArrayElementSize(ref Errors, ParameterData, Binding, cbElement, c_ElementSizeOf_DBDATE);
					return;
				}
			}

			Array ModelInstance = Helper__CreateArray(ParameterData, Binding, pSafeArray, sm_ResultElementType_DateTime, ref Errors);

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
					
					// bAccessLocked is set only once the data is locked, and the finally block
					// unlocks only in that case.
					Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, pSafeArray, HasElements: true, ppvData: out pSafeArrayData, lock_flag: ref bAccessLocked);

					int[] aryPoint = iter.Point;

					// A byte pointer lets the loop step by the DBDATE size. Elements are read in
					// memory order, one per iterator step, through AlignMemory__DirectReadDBDate.
					var pElement = (byte*)pSafeArrayData.ToPointer();

					do
					{
						tagDBDATE DBDATE = DBMarshal.AlignMemory__DirectReadDBDate(pElement);
						ModelInstance.SetValue(DBDATE.ToDateTime(), aryPoint);
						pElement += c_ElementSizeOf_DBDATE;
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
