/*
 * Packs a .NET array of long values into a native SAFEARRAY and binds it as an input OLE DB
 * parameter of type DBTYPE_ARRAY|DBTYPE_I8. CreateBinding declares a value slot one pointer wide.
 * CreateSafeArray__CER checks the count and creates a VT_I8 array. For a non-empty source it then
 * stores each element in DimensionIterator order through a typed long pointer. On any exception
 * the partly built array is destroyed and the exception is rethrown.
 */
using System;
using System.Runtime.CompilerServices;
using fendevio.lib.structure;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;


/*
* OLE DB / Structured Array Binary / DBTYPE_ARRAY|DBTYPE_I8 / Vector
*/

namespace fendevio.data.oledb.core.bind_services {
	internal sealed class BindService_ParamIn__ArrayInt64: BindService_ParamIn__ForSafeArray {
		/// <summary>
		/// Single shared instance; the private constructor prevents any other.
		/// </summary>
		public static readonly BindService_ParamIn__ArrayInt64 Instance = new BindService_ParamIn__ArrayInt64();

		// --------


		private const DBTypeCode c_BindTypeID_ARRAY_I8      = DBTypeCode.DBTYPE_ARRAY|DBTypeCode.DBTYPE_I8;
		private const DBTypeCode c_ElementTypeID_I8         = DBTypeCode.DBTYPE_I8;
		private const VarTypeCode c_ElementVarTypeID_I8     = VarTypeCode.VT_I8;
		/// <summary>
		/// cbMaxLen is the pointer size since the value slot holds only the SAFEARRAY pointer.
		/// </summary>
		private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_I8     = DBStructProps.SizeOf__I8;


		private BindService_ParamIn__ArrayInt64() {}


		// --------


		public override Core_Binding CreateBinding(Core_ParameterData ParameterData) {
			return new Core_Binding(this) {
					Part = DBPART.DBPART_VALUE|DBPART.DBPART_LENGTH|DBPART.DBPART_STATUS,
					ParamIO = DBPARAMIO.DBPARAMIO_INPUT,
					cbMaxLen = c_SizeOf_SafeArrayPtr,
					Type = c_BindTypeID_ARRAY_I8,
				};
		}



		// SafeArrayのデータを参照(アンパック)するために明示的なポインタを使う
		protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray) {
			// This runs outside the try, so a failing check leaves nothing to destroy. A zero
			// count creates an empty array and skips the data access.
			nuint count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_I8, c_ElementSizeOf_I8);

			bool destroyIfFailed = false;
			IntPtr safeArray = IntPtr.Zero;

			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				// destroyIfFailed is passed by ref so the catch block destroys only an array that
				// exists.
				Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_I8, c_ElementSizeOf_I8, sourceArray, out safeArray, ref destroyIfFailed);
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
						// Because the pointer is typed, ++ advances sizeof(long), 8 bytes, and no
						// byte stride is needed.
						long* ptr_elementSafeArray = (long*)ptr_safeArrayData.ToPointer();
						for(;;) {
							// The (long) unbox needs exactly a boxed long. A boxed int throws
							// InvalidCastException, and the catch block then destroys the array.
							object sourceElement = sourceArray.GetValue(index);
							*ptr_elementSafeArray = (long)sourceElement;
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
