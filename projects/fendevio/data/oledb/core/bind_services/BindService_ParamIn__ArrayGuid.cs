/*
 * Packs a .NET array of Guid values into a native SAFEARRAY and binds it as an input OLE DB
 * parameter of type DBTYPE_ARRAY|DBTYPE_GUID. CreateBinding declares a value slot one pointer
 * wide. CreateSafeArray__CER checks the count and creates the array from the GUID element size
 * alone, with no VARTYPE. For a non-empty source it then writes each Guid in DimensionIterator
 * order, stepping a byte pointer by that size. Any exception destroys the partly built array and
 * is rethrown.
 */
using System;
using System.Runtime.CompilerServices;
using fendevio.lib.structure;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;


/*
* OLE DB / Structured Array Binary / DBTYPE_ARRAY|DBTYPE_GUID / Vector
*/

namespace fendevio.data.oledb.core.bind_services {
	internal sealed class BindService_ParamIn__ArrayGuid: BindService_ParamIn__ForSafeArray {
		/// <summary>
		/// Single shared instance; the private constructor prevents any other.
		/// </summary>
		public static readonly BindService_ParamIn__ArrayGuid Instance = new BindService_ParamIn__ArrayGuid();

		// --------


		private const DBTypeCode c_BindTypeID_ARRAY_GUID    = DBTypeCode.DBTYPE_ARRAY|DBTypeCode.DBTYPE_GUID;
		private const DBTypeCode c_ElementTypeID_GUID       = DBTypeCode.DBTYPE_GUID;
		/// <summary>
		/// The value slot holds only the SAFEARRAY pointer, so its maximum length is the pointer
		/// size.
		/// </summary>
		private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_GUID   = DBStructProps.GUID.SizeOf;


		private BindService_ParamIn__ArrayGuid() {}


		// --------


		public override Core_Binding CreateBinding(Core_ParameterData ParameterData) {
			return new Core_Binding(this) {
					Part = DBPART.DBPART_VALUE|DBPART.DBPART_LENGTH|DBPART.DBPART_STATUS,
					ParamIO = DBPARAMIO.DBPARAMIO_INPUT,
					cbMaxLen = c_SizeOf_SafeArrayPtr,
					Type = c_BindTypeID_ARRAY_GUID,
				};
		}



		// SafeArrayのデータを参照(アンパック)するために明示的なポインタを使う
		protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray) {
			// This check runs before allocation, so its failure needs no cleanup. A zero count
			// leaves an empty array and skips the data access.
			nuint count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_GUID, c_ElementSizeOf_GUID);

			bool destroyIfFailed = false;
			IntPtr safeArray = IntPtr.Zero;

			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				// destroyIfFailed is passed by ref so the catch block destroys only an array that
				// was created.
				Core_SafeArrayUtils.CreateArray(Ctx.ComApiProvider, c_ElementSizeOf_GUID, sourceArray, out safeArray, ref destroyIfFailed);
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
							// The (Guid) unbox below throws InvalidCastException for any other
							// boxed type, and the catch block then destroys the array.
							object sourceElement = sourceArray.GetValue(index);
							// 既存のデータを上書きする(事前にallocしていないので初期化ありでコピーする必要はない)
							MarshalHelper.DirectWriteGuid(new IntPtr(ptr_elementSafeArray), (Guid)sourceElement);
							// 次のデータ
							if(!di.Next()) {
								break;
							}
							// A byte pointer plus the GUID size is used as the stride. It is
							// applied only after Next succeeds: four elements mean three advances.
							ptr_elementSafeArray += c_ElementSizeOf_GUID;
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
	}
}
