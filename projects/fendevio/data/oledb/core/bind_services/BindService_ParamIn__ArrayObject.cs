/*
 * Packs a .NET array of arbitrary objects into a native SAFEARRAY of VARIANT elements and binds it
 * as an input OLE DB parameter of type DBTYPE_ARRAY|DBTYPE_VARIANT. CreateBinding declares a value
 * slot one pointer wide. CreateSafeArray__CER checks the count and creates a VT_VARIANT array. For
 * a non-empty source it then hands each element, in DimensionIterator order, to
 * MarshalHelper.DirectWriteVariant at successive VARIANT-sized offsets. No cast is applied here,
 * so the element type is left to that writer. Any exception destroys the partly built array and is
 * rethrown.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using fendevio.lib.structure;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;


/*
* OLE DB / Structured Array Binary / DBTYPE_ARRAY|DBTYPE_VARIANT / Vector
*/

namespace fendevio.data.oledb.core.bind_services {
	internal sealed class BindService_ParamIn__ArrayObject: BindService_ParamIn__ForSafeArray {
		/// <summary>
		/// Single shared instance; the private constructor prevents any other.
		/// </summary>
		public static readonly BindService_ParamIn__ArrayObject Instance = new BindService_ParamIn__ArrayObject();

		// --------


		private const DBTypeCode c_BindTypeID_ARRAY_VARIANT     = DBTypeCode.DBTYPE_ARRAY|DBTypeCode.DBTYPE_VARIANT;
		private const DBTypeCode c_ElementTypeID_VARIANT        = DBTypeCode.DBTYPE_VARIANT;
		private const VarTypeCode c_ElementVarTypeID_VARIANT    = VarTypeCode.VT_VARIANT;
		/// <summary>
		/// The value slot holds only the SAFEARRAY pointer, so its maximum length is the pointer
		/// size.
		/// </summary>
		private static readonly nuint c_SizeOf_SafeArrayPtr     = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_VARIANT    = DBStructProps.VARIANT.SizeOf;


		private BindService_ParamIn__ArrayObject() {}


		// --------


		public override Core_Binding CreateBinding(Core_ParameterData ParameterData) {
			return new Core_Binding(this) {
					Part = DBPART.DBPART_VALUE|DBPART.DBPART_LENGTH|DBPART.DBPART_STATUS,
					ParamIO = DBPARAMIO.DBPARAMIO_INPUT,
					cbMaxLen = c_SizeOf_SafeArrayPtr,
					Type = c_BindTypeID_ARRAY_VARIANT,
				};
		}



		// SafeArrayのデータを参照(アンパック)するために明示的なポインタを使う
		protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray) {
			// This check runs before allocation, so its failure needs no cleanup. A zero count
			// leaves an empty array and skips the data access.
			nuint count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_VARIANT, c_ElementSizeOf_VARIANT);

			bool destroyIfFailed = false;
			IntPtr safeArray = IntPtr.Zero;

			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				// destroyIfFailed is passed by ref so the catch block destroys only an array that
				// was created.
				Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_VARIANT, c_ElementSizeOf_VARIANT, sourceArray, out safeArray, ref destroyIfFailed);
				if(count != UIntPtr.Zero) {
					DimensionIterator di = new DimensionIterator(sourceArray);
					bool unaccessIfFailed = false;
					RuntimeHelpers.PrepareConstrainedRegions();
					try {
						IntPtr ptr_safeArrayData = IntPtr.Zero;
						Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, safeArray, true, out ptr_safeArrayData, ref unaccessIfFailed);
						// The index array is fetched once, so Next must advance it in place for
						// each GetValue to see the next element.
						int[] index = di.Point;
						byte* ptr_elementSafeArray = (byte*)ptr_safeArrayData.ToPointer();
						for(;;) {
							object sourceElement = sourceArray.GetValue(index);
							// An exception thrown here for an element reaches the outer catch
							// block, which destroys the whole array, including any VARIANTs
							// already written.
							MarshalHelper.DirectWriteVariant(new IntPtr(ptr_elementSafeArray), sourceElement, false);
							// 次のデータ
							if(!di.Next()) {
								break;
							}
							// The stride is the VARIANT size over a byte pointer. It is applied
							// only after Next succeeds, so five elements mean four advances.
							ptr_elementSafeArray += c_ElementSizeOf_VARIANT;
						}
					}
					finally {
						// This runs on success and failure alike, releasing the access taken by
						// AccessData.
						if(unaccessIfFailed) {
							Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, safeArray);
						}
					}
				}
			}
			catch {
				if(destroyIfFailed) {
					Core_SafeArrayUtils.DestroyArray__Silent(Ctx.ComApiProvider, safeArray);
				}
				throw;
			}
			return safeArray;
		}
		/// <summary>
		/// Because of the Conditional attribute, any call to this method is compiled only when
		/// DEBUG is defined.
		/// </summary>
		[Conditional("DEBUG")]
		private static void Debug__CheckInArrayValue(Core_ParameterData ParameterData)
		{}
	}
}
