/*
 * Packs a .NET array of double values into a native SAFEARRAY and binds it as an input OLE DB
 * parameter of type DBTYPE_ARRAY|DBTYPE_R8. CreateBinding declares a value slot one pointer wide.
 * CreateSafeArray__CER checks the count and creates a VT_R8 array. For a non-empty source it then
 * stores each element in DimensionIterator order through a typed double pointer. On any exception
 * the partly built array is destroyed and the exception is rethrown.
 */
using System;
using System.Runtime.CompilerServices;
using fendevio.lib.structure;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;


/*
* OLE DB / Structured Array Binary / DBTYPE_ARRAY|DBTYPE_R8 / Vector
*/

namespace fendevio.data.oledb.core.bind_services {
	internal sealed class BindService_ParamIn__ArrayDouble: BindService_ParamIn__ForSafeArray {
		/// <summary>
		/// Single shared instance; the private constructor prevents any other.
		/// </summary>
		public static readonly BindService_ParamIn__ArrayDouble Instance = new BindService_ParamIn__ArrayDouble();

		// --------


		private const DBTypeCode c_BindTypeID_ARRAY_R8  = DBTypeCode.DBTYPE_ARRAY|DBTypeCode.DBTYPE_R8;
		private const DBTypeCode c_ElementTypeID_R8     = DBTypeCode.DBTYPE_R8;
		private const VarTypeCode c_ElementVarTypeID_R8 = VarTypeCode.VT_R8;
		/// <summary>
		/// cbMaxLen is the pointer size because the value slot holds only the SAFEARRAY pointer.
		/// </summary>
		private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_R8 = DBStructProps.SizeOf__R8;


		private BindService_ParamIn__ArrayDouble() {}


		// --------


		public override Core_Binding CreateBinding(Core_ParameterData ParameterData) {
			return new Core_Binding(this) {
					Part = DBPART.DBPART_VALUE|DBPART.DBPART_LENGTH|DBPART.DBPART_STATUS,
					ParamIO = DBPARAMIO.DBPARAMIO_INPUT,
					cbMaxLen = c_SizeOf_SafeArrayPtr,
					Type = c_BindTypeID_ARRAY_R8,
				};
		}



		// SafeArrayのデータを参照(アンパック)するために明示的なポインタを使う
		protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray) {
			// This runs outside the try, so a failing check leaves nothing to destroy. A zero
			// count creates an empty array and skips the data access.
			nuint count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_R8, c_ElementSizeOf_R8);

			bool destroyIfFailed = false;
			IntPtr safeArray = IntPtr.Zero;

			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				// destroyIfFailed is passed by ref so the catch block destroys only an array that
				// exists.
				Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_R8, c_ElementSizeOf_R8, sourceArray, out safeArray, ref destroyIfFailed);
				if(count != UIntPtr.Zero) {
					DimensionIterator di = new DimensionIterator(sourceArray);
					bool unaccessIfFailed = false;
					RuntimeHelpers.PrepareConstrainedRegions();
					try {
						IntPtr ptr_safeArrayData = IntPtr.Zero;
						Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, safeArray, true, out ptr_safeArrayData, ref unaccessIfFailed);
						// Read once; the loop depends on Next updating this same index array in
						// place.
						int[] index = di.Point;
						// Because the pointer is typed, ++ advances sizeof(double), 8 bytes, and
						// no byte stride is needed.
						double* ptr_elementSafeArray = (double*)ptr_safeArrayData.ToPointer();
						for(;;) {
							// The (double) unbox needs exactly a boxed double. A boxed float or
							// int throws InvalidCastException, and the catch block then destroys
							// the array.
							object sourceElement = sourceArray.GetValue(index);
							*ptr_elementSafeArray = (double)sourceElement;
							// 次のデータ
							if(!di.Next()) {
								break;
							}
							// This is reached only after Next succeeds, so the pointer never steps
							// past the last element.
							ptr_elementSafeArray++;
						}
					}
					finally {
						// This runs on every exit, so AccessData's access is released on success
						// too.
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
