/*
 * Packs a .NET array of DateTimeOffset values into a native SAFEARRAY and binds it as an input OLE
 * DB parameter of type DBTYPE_ARRAY|DBTYPE_DBTIMESTAMPOFFSET. CreateBinding declares a value slot
 * one pointer wide, and CreateSafeArray__CER builds the SAFEARRAY whose pointer goes into that
 * slot. It checks the element count and creates the array. For a non-empty source it then opens
 * the array's data and writes each element, converted to tagDBTIMESTAMPOFFSET, in
 * DimensionIterator order. If any step throws, the partly built SAFEARRAY is destroyed and the
 * exception is rethrown.
 */
using System;
using System.Runtime.CompilerServices;
using fendevio.lib.structure;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;


/*
* OLE DB / Structured Array Binary / DBTYPE_ARRAY|DBTYPE_DBTIMESTAMPOFFSET / Vector
*/

namespace fendevio.data.oledb.core.bind_services {
	internal sealed class BindService_ParamIn__ArrayDateTimeOffset: BindService_ParamIn__ForSafeArray {
		/// <summary>
		/// Single shared instance; the constructor is private, so no other instance can be made.
		/// </summary>
		public static readonly BindService_ParamIn__ArrayDateTimeOffset Instance = new BindService_ParamIn__ArrayDateTimeOffset();


		// --------


		private const DBTypeCode c_BindTypeID_ARRAY_DBTIMESTAMPOFFSET   = DBTypeCode.DBTYPE_ARRAY|DBTypeCode.DBTYPE_DBTIMESTAMPOFFSET;
		private const DBTypeCode c_ElementTypeID_DBTIMESTAMPOFFSET      = DBTypeCode.DBTYPE_DBTIMESTAMPOFFSET;
		/// <summary>
		/// The bound value is a pointer to the SAFEARRAY, not the elements themselves, so cbMaxLen
		/// is one pointer's size.
		/// </summary>
		private static readonly nuint c_SizeOf_SafeArrayPtr             = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_DBTIMESTAMPOFFSET  = DBStructProps.DBTIMESTAMPOFFSET.SizeOf;


		private BindService_ParamIn__ArrayDateTimeOffset() {}


		// --------


		public override Core_Binding CreateBinding(Core_ParameterData ParameterData) {
			return new Core_Binding(this) {
					Part = DBPART.DBPART_VALUE|DBPART.DBPART_LENGTH|DBPART.DBPART_STATUS,
					ParamIO = DBPARAMIO.DBPARAMIO_INPUT,
					cbMaxLen = c_SizeOf_SafeArrayPtr,
					Type = c_BindTypeID_ARRAY_DBTIMESTAMPOFFSET,
				};
		}



		protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray) {
			// This runs before the try, so if the count check throws there is no native array to
			// clean up. A zero count still reaches the array creation below but skips the data
			// access.
			nuint count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_DBTIMESTAMPOFFSET, c_ElementSizeOf_DBTIMESTAMPOFFSET);

			bool destroyIfFailed = false;
			IntPtr safeArray = IntPtr.Zero;

			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				// destroyIfFailed is passed by ref so that the catch block destroys the array only
				// if it was actually created. No VARTYPE is passed here, only the element size.
				Core_SafeArrayUtils.CreateArray(Ctx.ComApiProvider, c_ElementSizeOf_DBTIMESTAMPOFFSET, sourceArray, out safeArray, ref destroyIfFailed);
				if(count != UIntPtr.Zero) {
					DimensionIterator di = new DimensionIterator(sourceArray);
					bool unaccessIfFailed = false;
					RuntimeHelpers.PrepareConstrainedRegions();
					try {
						IntPtr ptr_safeArrayData = IntPtr.Zero;
						Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, safeArray, true, out ptr_safeArrayData, ref unaccessIfFailed);
						// The index array is fetched once, so the loop relies on Next advancing
						// this same array in place.
						int[] index = di.Point;
						byte* ptr_elementSafeArray = (byte*)ptr_safeArrayData.ToPointer();
						for(;;) {
							DateTimeOffset sourceElement = (DateTimeOffset)sourceArray.GetValue(index);
							// 既存のデータを上書きする(事前にallocしていないので初期化ありでコピーする必要はない)
							tagDBTIMESTAMPOFFSET safeArrayElement = tagDBTIMESTAMPOFFSET.Create(sourceElement);
							DBMarshal.AlignMemory__DirectWriteDBTimeStampOffset(new IntPtr(ptr_elementSafeArray), safeArrayElement);
							// 次のデータ
							if(!di.Next()) {
								break;
							}
							// The stride is added only after Next succeeds, so the pointer never
							// moves past the last element. For a 2x3 source, six elements are
							// written and the pointer advances five times.
							ptr_elementSafeArray += c_ElementSizeOf_DBTIMESTAMPOFFSET;
						}
					}
					finally {
						// This runs on success as well as failure, so the access opened by
						// AccessData is released whenever the flag was set.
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
