/*
 * Packs a .NET array of decimal values into a native SAFEARRAY and binds it as an input OLE DB
 * parameter of type DBTYPE_ARRAY|DBTYPE_DECIMAL. CreateBinding declares a value slot one pointer
 * wide. CreateSafeArray__CER validates the element count and creates the array with VT_DECIMAL and
 * the DECIMAL element size. For a non-empty source it then writes each element in
 * DimensionIterator order straight into the array's data. Any exception destroys the partly built
 * array and is rethrown.
 */
using System;
using System.Runtime.CompilerServices;
using fendevio.lib.structure;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;


/*
* OLE DB / Structured Array Binary / DBTYPE_ARRAY|DBTYPE_DECIMAL / Vector
*/

namespace fendevio.data.oledb.core.bind_services {
	internal sealed class BindService_ParamIn__ArrayDecimal: BindService_ParamIn__ForSafeArray {
		/// <summary>
		/// Single shared instance; the private constructor prevents any other instance.
		/// </summary>
		public static readonly BindService_ParamIn__ArrayDecimal Instance = new BindService_ParamIn__ArrayDecimal();

		// --------


		private const DBTypeCode c_BindTypeID_ARRAY_DECIMAL     = DBTypeCode.DBTYPE_ARRAY|DBTypeCode.DBTYPE_DECIMAL;
		private const DBTypeCode c_ElementTypeID_DECIMAL        = DBTypeCode.DBTYPE_DECIMAL;
		private const VarTypeCode c_ElementVarTypeID_DECIMAL    = VarTypeCode.VT_DECIMAL;
		/// <summary>
		/// The value slot holds only the SAFEARRAY pointer, so its maximum length is the pointer
		/// size.
		/// </summary>
		private static readonly nuint c_SizeOf_SafeArrayPtr     = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_DECIMAL    = DBStructProps.DECIMAL.SizeOf;


		private BindService_ParamIn__ArrayDecimal() {}


		// --------


		public override Core_Binding CreateBinding(Core_ParameterData ParameterData) {
			return new Core_Binding(this) {
					Part = DBPART.DBPART_VALUE|DBPART.DBPART_LENGTH|DBPART.DBPART_STATUS,
					ParamIO = DBPARAMIO.DBPARAMIO_INPUT,
					cbMaxLen = c_SizeOf_SafeArrayPtr,
					Type = c_BindTypeID_ARRAY_DECIMAL,
				};
		}



		// SafeArrayのデータを参照(アンパック)するために明示的なポインタを使う
		protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray) {
			// This check happens before any native allocation, so a failure here needs no cleanup.
			// A zero count yields an empty array and skips the data access.
			nuint count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_DECIMAL, c_ElementSizeOf_DECIMAL);

			bool destroyIfFailed = false;
			IntPtr safeArray = IntPtr.Zero;

			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				// destroyIfFailed is passed by ref so the catch block destroys only an array that
				// was actually created.
				Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_DECIMAL, c_ElementSizeOf_DECIMAL, sourceArray, out safeArray, ref destroyIfFailed);
				if(count != UIntPtr.Zero) {
					DimensionIterator di = new DimensionIterator(sourceArray);
					bool unaccessIfFailed = false;
					RuntimeHelpers.PrepareConstrainedRegions();
					try {
						IntPtr ptr_safeArrayData = IntPtr.Zero;
						Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, safeArray, true, out ptr_safeArrayData, ref unaccessIfFailed);
						// The index array is read once, so Next must advance this same array in
						// place for the loop to visit every element.
						int[] index = di.Point;
						byte* ptr_elementSafeArray = (byte*)ptr_safeArrayData.ToPointer();
						for(;;) {
							// The (decimal) unbox below throws InvalidCastException unless the
							// element is a boxed decimal. The catch block then destroys the array
							// before rethrowing.
							object sourceElement = sourceArray.GetValue(index);
							// 既存のデータを上書きする(事前にallocしていないので初期化ありでコピーする必要はない)
							DBMarshal.AlignMemory__DirectWriteDecimal(new IntPtr(ptr_elementSafeArray), (decimal)sourceElement);
							// 次のデータ
							if(!di.Next()) {
								break;
							}
							// The stride is added only after Next succeeds, so for three elements
							// the pointer advances twice and never passes the end.
							ptr_elementSafeArray += c_ElementSizeOf_DECIMAL;
						}
					}
					finally {
						// This runs on every exit, so AccessData's access is released whether the
						// loop finished or threw.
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
