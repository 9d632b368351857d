/*
 * Converts OLE DB column values bound as SAFEARRAY pointers into managed arrays, for arrays of
 * IDispatch, IUnknown, R4, R8, UI1 and UI2 elements. Each sealed class is a singleton bind
 * service. CreateBinding asks the provider for a pointer-sized value slot plus length and status,
 * CreateDBValue makes the matching value holder, and ReadFromBuffer_Value turns the SAFEARRAY
 * pointer read from the row buffer into a managed array stored in that holder. The read checks the
 * element VarType and element size, builds the managed array through the base helper, locks the
 * SAFEARRAY data, and walks it with a DimensionIterator while a typed pointer advances one element
 * per step. It then unlocks in a finally block. Failed checks are reported through outErrors and
 * end the read before DBValue is set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using fendevio.data.oledb.core.dbvalues;
using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
	/// <summary>
	/// <para>DBTYPE_ARRAY | DBTYPE_IDISPATCH (0x2009).</para>
	/// <para>See <see cref="BindService_ColumnGet"/> for details.</para>
	/// </summary>
	internal sealed class BindService_ColumnGet__ARRAY_IDISPATCH : BindService_ColumnGet__ForSafeArray
	{
		//-A-------------------------------------------------------------------
		public static readonly BindService_ColumnGet__ARRAY_IDISPATCH Instance = new BindService_ColumnGet__ARRAY_IDISPATCH();
		/// <summary>
		/// Private so the static Instance is the only object; the service keeps no per-call state,
		/// so that one instance serves every column bound with this type.
		/// </summary>
		private BindService_ColumnGet__ARRAY_IDISPATCH()
		{
		}
		//-B-------------------------------------------------------------------
		private const DBTypeCode c_BindTypeID_ARRAY_IDISPATCH = DBTypeCode.DBTYPE_ARRAY_IDISPATCH;
		/// <summary>
		/// The provider writes only a SAFEARRAY pointer into the row buffer, so the value slot is
		/// one pointer wide, which is 8 bytes in a 64-bit process.
		/// </summary>
		public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
		{
			var Result = new Core_Binding(this);
			Result.Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS;
			Result.cbMaxLen = c_SizeOf_SafeArrayPtr;
			Result.Type = c_BindTypeID_ARRAY_IDISPATCH;
			return Result;
		}
		//-C-------------------------------------------------------------------
		private const VarTypeCode c_ElementVarTypeID_IDISPATCH = VarTypeCode.VT_DISPATCH;
		/// <summary>
		/// Built from the same DBStructProps.SizeOf__Ptr as the IDispatch element size, because
		/// both the bound value and each array element are pointers.
		/// </summary>
		private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		/// <summary>
		/// ReadFromBuffer_Value later casts DBValue to Core_DBValue__Array_IDispatch, so returning
		/// any other holder type here would make that cast throw InvalidCastException.
		/// </summary>
		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__Array_IDispatch();
		}
		//-E-------------------------------------------------------------------
		private static readonly UInt32 c_ElementSizeOf_IDISPATCH = DBStructProps.SizeOf__Ptr;
		//-P-------------------------------------------------------------------
		protected override unsafe void ReadFromBuffer_Value(
			 BindService_ColumnGet.tagReadFromBufferCtx Ctx
			,Core_ColumnInfo ColumnInfo
			,Core_Binding Binding
			,IntPtr pSafeArray
			,Core_DBValue DBValue
			,out OleDbException outErrors
		)
		{
			// Cleared first, so an early return below leaves outErrors null unless one of the
			// error helpers filled it.
			outErrors = null;

			var cApiProvider = Ctx.ComApiProvider;


			//---
			VarTypeCode TempElementVarTypeID = default;
			// Reads the VarType stored in the SAFEARRAY without throwing; the returned code
			// decides whether the type check can go on.
			var cr = SafeArrayUtils.GetElementType__NoThrow(cApiProvider, pSafeArray, out TempElementVarTypeID);
			// If the element type can't be read, nothing is converted and the failing code is
			// passed to the error helper.
			if (cr.failed())
			{
				Helper__ProcessError__CantGetSafeArrayElementVarType(ref outErrors, ColumnInfo, Binding, cr);
				return;
			}
			// Only VT_DISPATCH is accepted, because the walk below treats every element as an
			// interface pointer.
			if (TempElementVarTypeID != c_ElementVarTypeID_IDISPATCH)
			{
				Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref outErrors, ColumnInfo, Binding, TempElementVarTypeID, c_ElementVarTypeID_IDISPATCH);
				return;
			}


			//---
			var TempElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
			// The walk steps one pointer per element, so an element size other than the pointer
			// size is reported and the read stops.
			if (TempElementSizeOf != c_ElementSizeOf_IDISPATCH)
			{
				Helper__ProcessError__WrongSafeArrayElementSize(ref outErrors, ColumnInfo, Binding, TempElementSizeOf, c_ElementSizeOf_IDISPATCH);
				return;
			}


			//---
			var ca = Helper__CreateArray(ColumnInfo, Binding, pSafeArray, sm_ResultElementType_Object, ref outErrors);
			// A null array ends the read without touching DBValue; Helper__CreateArray receives
			// outErrors by reference for its own failure.
			if (ca == null) { return; }

			// The iterator visits every index of the managed array, and its Point array is the
			// index vector handed to SetValue.
			var di = new DimensionIterator(ca);
			// When the iterator is not Ok, the SAFEARRAY is never locked and the array is stored
			// exactly as Helper__CreateArray built it.
			if (di.Ok)
			{
				// Set through the ref parameter of AccessData, so the finally block unlocks only a
				// SAFEARRAY that was really locked, even if AccessData throws.
				bool TempAccessedDataSuccess = false;

				// Makes the try/finally below a constrained execution region, so the runtime
				// prepares the unlock in the finally block before the try starts.
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					IntPtr Temp1stElementPtr = default;
					// Locks the SAFEARRAY data and yields the address of its first element; this
					// lock is balanced by the unlock in the finally block.
					Core_SafeArrayUtils.AccessData(cApiProvider, pSafeArray, true, out Temp1stElementPtr, ref TempAccessedDataSuccess);

					// Fetched once and reused after every Next call, so the loop relies on the
					// iterator updating this same array in place.
					int[] DiPoint = di.Point;
					// The buffer is viewed as void* elements, so each pointer increment moves by
					// one pointer width.
					void** Temp1stElementPtrPtr = (void**)Temp1stElementPtr.ToPointer();
					// Runs at least once because di.Ok held. Example: for a 2x3 array the body
					// runs 6 times and the pointer advances 5 times.
					while (true)
					{
						// Only copies the raw interface pointer out of the locked buffer; no
						// reference is taken until a wrapper is made below.
						IntPtr TempElementValue = new IntPtr(*Temp1stElementPtrPtr);

						// A null interface pointer in the SAFEARRAY becomes a null entry in the
						// managed array.
						if (TempElementValue == IntPtr.Zero)
						{
							ca.SetValue(null, DiPoint);
						}
						else
						{
							// The empty try puts the work in a finally block, which a thread abort
							// in .NET Framework cannot interrupt, so the wrapper is never created
							// without being stored.
							RuntimeHelpers.PrepareConstrainedRegions();
							try {}
							finally
							{
								// GetUniqueObjectForIUnknown creates a new runtime callable
								// wrapper instead of reusing a cached one for the same pointer.
								ca.SetValue(Marshal.GetUniqueObjectForIUnknown(TempElementValue), DiPoint);
							}
						}

						// Next is checked before the pointer step, so the pointer never moves past
						// the last element.
						if (di.Next() == false) { break; }
						// One element forward; this matches the buffer only while the iterator
						// visits indices in the SAFEARRAY's memory order.
						Temp1stElementPtrPtr += 1;
					}
				}
				finally
				{
					// Unlocks only after a successful lock; an unmatched unlock would unbalance
					// the SAFEARRAY's lock count.
					if (TempAccessedDataSuccess)
					{
						// Runs whether the copy loop finished or threw, so the SAFEARRAY does not
						// stay locked after this method.
						Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
					}
				}
			}


			//---
			// type ARRAY stuff must always be present. no DBSTATUS needed.
			((Core_DBValue__Array_IDispatch)DBValue).SetArray(ca);
		}
		/// <summary>
		/// No debug checks are done on the binding or the value holder for this type.
		/// </summary>
		protected override void Debug__CheckBinding(Core_Binding Binding)
		{
		}
		protected override void Debug__CheckDBValue(Core_DBValue DBValue)
		{
		}
		//-R-------------------------------------------------------------------
		private static readonly Type sm_ResultElementType_Object = Structure_TypeCache.TypeOf__System_Object;
	}

	/// <summary>
	/// <para>DBTYPE_ARRAY | DBTYPE_IUNKNOWN (0x200D).</para>
	/// <para>See <see cref="BindService_ColumnGet"/> for details.</para>
	/// </summary>
	internal sealed class BindService_ColumnGet__ARRAY_IUNKNOWN : BindService_ColumnGet__ForSafeArray
	{
		/// <summary>
		/// Binding type code sent to the provider; it must agree with the VT_UNKNOWN element check
		/// and with the pointer walk below.
		/// </summary>
		private const DBTypeCode c_BindTypeID_ARRAY_IUNKNOWN = DBTypeCode.DBTYPE_ARRAY_IUNKNOWN;
		private const VarTypeCode c_ElementVarTypeID_IUNKNOWN = VarTypeCode.VT_UNKNOWN;
		/// <summary>
		/// Private so the static Instance is the only object of this service.
		/// </summary>
		private BindService_ColumnGet__ARRAY_IUNKNOWN()
		{
		}
		/// <summary>
		/// Same binding shape as the IDispatch service: value, length and status, with a value slot
		/// one pointer wide.
		/// </summary>
		public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
		{
			var Result = new Core_Binding(this);
			Result.Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS;
			Result.cbMaxLen = c_SizeOf_SafeArrayPtr;
			Result.Type = c_BindTypeID_ARRAY_IUNKNOWN;
			return Result;
		}
		/// <summary>
		/// Must match the cast at the end of ReadFromBuffer_Value, or that cast throws.
		/// </summary>
		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__Array_IUnknown();
		}
		/// <summary>
		/// Same steps as the IDispatch service, with VT_UNKNOWN as the required element type; the
		/// managed result still has object elements holding wrappers or nulls.
		/// </summary>
		protected override unsafe void ReadFromBuffer_Value(BindService_ColumnGet.tagReadFromBufferCtx Ctx, Core_ColumnInfo ColumnInfo, Core_Binding Binding, IntPtr pSafeArray, Core_DBValue DBValue, out OleDbException outErrors)
		{
			outErrors = null;

			var cApiProvider = Ctx.ComApiProvider;


			//---
			VarTypeCode TempElementVarTypeID = default;
			var cr = SafeArrayUtils.GetElementType__NoThrow(cApiProvider, pSafeArray, out TempElementVarTypeID);
			// A failed type read is reported and stops the conversion, as in the IDispatch
			// service.
			if (cr.failed())
			{
				Helper__ProcessError__CantGetSafeArrayElementVarType(ref outErrors, ColumnInfo, Binding, cr);
				return;
			}
			if (TempElementVarTypeID != c_ElementVarTypeID_IUNKNOWN)
			{
				Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref outErrors, ColumnInfo, Binding, TempElementVarTypeID, c_ElementVarTypeID_IUNKNOWN);
				return;
			}


			//---
			var TempElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
			// Interface elements are pointers, so any other element size means the buffer can't be
			// walked as void*.
			if (TempElementSizeOf != c_ElementSizeOf_IUNKNOWN)
			{
				Helper__ProcessError__WrongSafeArrayElementSize(ref outErrors, ColumnInfo, Binding, TempElementSizeOf, c_ElementSizeOf_IUNKNOWN);
				return;
			}


			//---
			var ca = Helper__CreateArray(ColumnInfo, Binding, pSafeArray, sm_ResultElementType_Object, ref outErrors);
			// Nothing is stored in DBValue when the managed array could not be created.
			if (ca == null) { return; }

			var di = new DimensionIterator(ca);
			// Skips locking and copying when the iterator reports no position to visit.
			if (di.Ok)
			{
				bool TempAccessedDataSuccess = false;

				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					IntPtr Temp1stElementPtr = default;
					// The ref flag records whether the lock happened, which the finally block
					// relies on.
					Core_SafeArrayUtils.AccessData(cApiProvider, pSafeArray, true, out Temp1stElementPtr, ref TempAccessedDataSuccess);

					int[] DiPoint = di.Point;
					void** Temp1stElementPtrPtr = (void**)Temp1stElementPtr.ToPointer();
					while (true)
					{
						IntPtr TempElementValue = new IntPtr(*Temp1stElementPtrPtr);

						// Null elements stay null and no wrapper is created for them.
						if (TempElementValue == IntPtr.Zero)
						{
							ca.SetValue(null, DiPoint);
						}
						else
						{
							RuntimeHelpers.PrepareConstrainedRegions();
							try {}
							finally
							{
								// Each non-null pointer gets its own wrapper: an array holding {p,
								// null, p} yields two separate wrapper objects and one null.
								ca.SetValue(Marshal.GetUniqueObjectForIUnknown(TempElementValue), DiPoint);
							}
						}

						// The loop stops on the last index before the pointer moves again.
						if (di.Next() == false) { break; }
						Temp1stElementPtrPtr += 1;
					}
				}
				finally
				{
					if (TempAccessedDataSuccess)
					{
						// Balances the lock taken by AccessData.
						Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
					}
				}
			}


			//---
			// type ARRAY stuff must always be present. no DBSTATUS needed.
			((Core_DBValue__Array_IUnknown)DBValue).SetArray(ca);
		}
		/// <summary>
		/// Empty override: no debug checks are done on the binding for this type.
		/// </summary>
		protected override void Debug__CheckBinding(Core_Binding Binding)
		{
		}
		protected override void Debug__CheckDBValue(Core_DBValue DBValue)
		{
		}
		/// <summary>
		/// The constructor reads no static field, so creating Instance before the fields below are
		/// initialized has no effect on it.
		/// </summary>
		public static readonly BindService_ColumnGet__ARRAY_IUNKNOWN Instance = new BindService_ColumnGet__ARRAY_IUNKNOWN();
		private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_IUNKNOWN = DBStructProps.SizeOf__Ptr;
		/// <summary>
		/// Element type for Helper__CreateArray, so the interface array becomes an array of
		/// System.Object.
		/// </summary>
		private static readonly System.Type sm_ResultElementType_Object = Structure_TypeCache.TypeOf__System_Object;
	}

	/// <summary>
	/// <para>DBTYPE_ARRAY | DBTYPE_R4 (0x2004).</para>
	/// <para>See <see cref="BindService_ColumnGet"/> for details.</para>
	/// </summary>
	internal sealed class BindService_ColumnGet__ARRAY_R4 : BindService_ColumnGet__ForSafeArray
	{
		/// <summary>
		/// Binding type code for a SAFEARRAY of 4-byte floats.
		/// </summary>
		private const DBTypeCode c_BindTypeID_ARRAY_R4 = DBTypeCode.DBTYPE_ARRAY_R4;
		private const VarTypeCode c_ElementVarTypeID_R4 = VarTypeCode.VT_R4;
		private BindService_ColumnGet__ARRAY_R4()
		{
		}
		/// <summary>
		/// The bound value is still the SAFEARRAY pointer, not the floats, so cbMaxLen is the
		/// pointer size here too.
		/// </summary>
		public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
		{
			var Result = new Core_Binding(this);
			Result.Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS;
			Result.cbMaxLen = c_SizeOf_SafeArrayPtr;
			Result.Type = c_BindTypeID_ARRAY_R4;
			return Result;
		}
		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__Array_Single();
		}
		/// <summary>
		/// Same steps as the interface services, but values are copied directly instead of being
		/// wrapped.
		/// </summary>
		protected override void ReadFromBuffer_Value(BindService_ColumnGet.tagReadFromBufferCtx Ctx, Core_ColumnInfo ColumnInfo, Core_Binding Binding, IntPtr pSafeArray, Core_DBValue DBValue, out OleDbException outErrors)
		{
			outErrors = null;

			var cApiProvider = Ctx.ComApiProvider;


			//---
			VarTypeCode TempElementVarTypeID = default;
			var cr = SafeArrayUtils.GetElementType__NoThrow(cApiProvider, pSafeArray, out TempElementVarTypeID);
			// Unlike the interface services, a failure to read the element type is not reported;
			// the type check is skipped and the size check below is the remaining guard.
			if (cr.ok())
			{
				if (TempElementVarTypeID != c_ElementVarTypeID_R4)
				{
					Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref outErrors, ColumnInfo, Binding, TempElementVarTypeID, c_ElementVarTypeID_R4);
					return;
				}
			}


			//---
			var TempElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
			// R4 elements must be 4 bytes wide, which also rejects arrays of other widths when the
			// type could not be read.
			if (TempElementSizeOf != c_ElementSizeOf_R4)
			{
				Helper__ProcessError__WrongSafeArrayElementSize(ref outErrors, ColumnInfo, Binding, TempElementSizeOf, c_ElementSizeOf_R4);
				return;
			}


			//---
			var ca = Helper__CreateArray(ColumnInfo, Binding, pSafeArray, sm_ResultElementType_Single, ref outErrors);
			// A null array ends the read without touching DBValue.
			if (ca == null) { return; }

			var di = new DimensionIterator(ca);
			if (di.Ok)
			{
				bool TempAccessedDataSuccess = false;

				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					IntPtr Temp1stElementPtr = default;
					// The lock must stay held for the whole copy loop, since the float pointer
					// reads straight from the SAFEARRAY buffer.
					Core_SafeArrayUtils.AccessData(cApiProvider, pSafeArray, true, out Temp1stElementPtr, ref TempAccessedDataSuccess);

					int[] DiPoint = di.Point;
					unsafe
					{
						// The float pointer steps 4 bytes per element: for a 3-element array at
						// address p the loop reads p, p+4 and p+8, and then Next returns false.
						float* Temp1stElementPtrPtr = (float*)Temp1stElementPtr.ToPointer();
						while (true)
						{
							float TempElementValue = *Temp1stElementPtrPtr;

							// SetValue takes object, so each float is boxed and then stored in the
							// float array.
							ca.SetValue(TempElementValue, DiPoint);

							if (di.Next() == false) { break; }
							Temp1stElementPtrPtr += 1;
						}
					}
				}
				finally
				{
					// Unlocks only if AccessData succeeded, whether or not the loop completed.
					if (TempAccessedDataSuccess)
					{
						Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
					}
				}
			}


			//---
			// type ARRAY stuff must always be present. no DBSTATUS needed.
			((Core_DBValue__Array_Single)DBValue).SetArray(ca);
		}
		protected override void Debug__CheckBinding(Core_Binding Binding)
		{
		}
		protected override void Debug__CheckDBValue(Core_DBValue DBValue)
		{
		}
		/// <summary>
		/// Its constructor reads no static field, so the order of these initializers doesn't matter
		/// to it.
		/// </summary>
		public static readonly BindService_ColumnGet__ARRAY_R4 Instance = new BindService_ColumnGet__ARRAY_R4();
		private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_R4 = DBStructProps.SizeOf__R4; // 4
		private static readonly System.Type sm_ResultElementType_Single = Structure_TypeCache.TypeOf__System_Single;
	}

	/// <summary>
	/// <para>DBTYPE_ARRAY | DBTYPE_R8 (0x2005).</para>
	/// <para>See <see cref="BindService_ColumnGet"/> for details.</para>
	/// </summary>
	internal sealed class BindService_ColumnGet__ARRAY_R8 : BindService_ColumnGet__ForSafeArray
	{
		private const DBTypeCode c_BindTypeID_ARRAY_R8 = DBTypeCode.DBTYPE_ARRAY_R8;
		private const VarTypeCode c_ElementVarTypeID_R8 = VarTypeCode.VT_R8;
		private BindService_ColumnGet__ARRAY_R8()
		{
		}
		public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
		{
			var Result = new Core_Binding(this);
			Result.Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS;
			Result.cbMaxLen = c_SizeOf_SafeArrayPtr;
			Result.Type = c_BindTypeID_ARRAY_R8;
			return Result;
		}
		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__Array_Double();
		}
		/// <summary>
		/// Same flow as the R4 service, with 8-byte double elements.
		/// </summary>
		protected override void ReadFromBuffer_Value(BindService_ColumnGet.tagReadFromBufferCtx Ctx, Core_ColumnInfo ColumnInfo, Core_Binding Binding, IntPtr pSafeArray, Core_DBValue DBValue, out OleDbException outErrors)
		{
			outErrors = null;

			var cApiProvider = Ctx.ComApiProvider;


			//---
			VarTypeCode TempElementVarTypeID = default;
			var cr = SafeArrayUtils.GetElementType__NoThrow(cApiProvider, pSafeArray, out TempElementVarTypeID);
			// A failed type read is not reported here; only a readable type that isn't VT_R8 stops
			// the read.
			if (cr.ok())
			{
				if (TempElementVarTypeID != c_ElementVarTypeID_R8)
				{
					Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref outErrors, ColumnInfo, Binding, TempElementVarTypeID, c_ElementVarTypeID_R8);
					return;
				}
			}


			//---
			var TempElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
			// Rejects any element width other than 8 bytes before the double pointer walk.
			if (TempElementSizeOf != c_ElementSizeOf_R8)
			{
				Helper__ProcessError__WrongSafeArrayElementSize(ref outErrors, ColumnInfo, Binding, TempElementSizeOf, c_ElementSizeOf_R8);
				return;
			}


			//---
			var ca = Helper__CreateArray(ColumnInfo, Binding, pSafeArray, sm_ResultElementType_Double, ref outErrors);
			// A null array ends the read without touching DBValue.
			if (ca == null) { return; }

			var di = new DimensionIterator(ca);
			if (di.Ok)
			{
				bool TempAccessedDataSuccess = false;

				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					IntPtr Temp1stElementPtr = default;
					Core_SafeArrayUtils.AccessData(cApiProvider, pSafeArray, true, out Temp1stElementPtr, ref TempAccessedDataSuccess);

					int[] DiPoint = di.Point;
					unsafe
					{
						// The pointer steps 8 bytes per element: for a 2x2 array at p the reads
						// are p, p+8, p+16 and p+24.
						double* Temp1stElementPtrPtr = (double*)Temp1stElementPtr.ToPointer();
						while (true)
						{
							double TempElementValue = *Temp1stElementPtrPtr;

							// Each double is boxed by SetValue and stored in the double array at
							// DiPoint.
							ca.SetValue(TempElementValue, DiPoint);

							if (di.Next() == false) { break; }
							Temp1stElementPtrPtr += 1;
						}
					}
				}
				finally
				{
					if (TempAccessedDataSuccess)
					{
						// Unlocks only a SAFEARRAY that AccessData actually locked.
						Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
					}
				}
			}


			//---
			// type ARRAY stuff must always be present. no DBSTATUS needed.
			((Core_DBValue__Array_Double)DBValue).SetArray(ca);
		}
		protected override void Debug__CheckBinding(Core_Binding Binding)
		{
		}
		protected override void Debug__CheckDBValue(Core_DBValue DBValue)
		{
		}
		/// <summary>
		/// Its constructor reads no static field, so the order of these initializers doesn't matter
		/// to it.
		/// </summary>
		public static readonly BindService_ColumnGet__ARRAY_R8 Instance = new BindService_ColumnGet__ARRAY_R8();
		private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_R8 = DBStructProps.SizeOf__R8; // 8
		private static readonly System.Type sm_ResultElementType_Double = Structure_TypeCache.TypeOf__System_Double;
	}

	/// <summary>
	/// <para>DBTYPE_ARRAY | DBTYPE_UI1 (0x2011).</para>
	/// <para>See <see cref="BindService_ColumnGet"/> for details.</para>
	/// </summary>
	internal sealed class BindService_ColumnGet__ARRAY_UI1 : BindService_ColumnGet__ForSafeArray
	{
		private const DBTypeCode c_BindTypeID_ARRAY_UI1 = DBTypeCode.DBTYPE_ARRAY_UI1;
		private const VarTypeCode c_ElementVarTypeID_UI1 = VarTypeCode.VT_UI1;
		private BindService_ColumnGet__ARRAY_UI1()
		{
		}
		public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
		{
			var Result = new Core_Binding(this);
			Result.Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS;
			Result.cbMaxLen = c_SizeOf_SafeArrayPtr;
			Result.Type = c_BindTypeID_ARRAY_UI1;
			return Result;
		}
		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__Array_Byte();
		}
		/// <summary>
		/// Same flow as the R4 service, with single-byte elements copied into a byte array.
		/// </summary>
		protected override void ReadFromBuffer_Value(BindService_ColumnGet.tagReadFromBufferCtx Ctx, Core_ColumnInfo ColumnInfo, Core_Binding Binding, IntPtr pSafeArray, Core_DBValue DBValue, out OleDbException outErrors)
		{
			outErrors = null;

			var cApiProvider = Ctx.ComApiProvider;


			//---
			VarTypeCode TempElementVarTypeID = default;
			var cr = SafeArrayUtils.GetElementType__NoThrow(cApiProvider, pSafeArray, out TempElementVarTypeID);
			// A failed type read is not reported here; only a readable type that isn't VT_UI1
			// stops the read.
			if (cr.ok())
			{
				if (TempElementVarTypeID != c_ElementVarTypeID_UI1)
				{
					Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref outErrors, ColumnInfo, Binding, TempElementVarTypeID, c_ElementVarTypeID_UI1);
					return;
				}
			}


			//---
			var TempElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
			// Only 1-byte elements pass, so a wider element type can't be read byte by byte by
			// mistake.
			if (TempElementSizeOf != c_ElementSizeOf_UI1)
			{
				Helper__ProcessError__WrongSafeArrayElementSize(ref outErrors, ColumnInfo, Binding, TempElementSizeOf, c_ElementSizeOf_UI1);
				return;
			}


			//---
			var ca = Helper__CreateArray(ColumnInfo, Binding, pSafeArray, sm_ResultElementType_Byte, ref outErrors);
			// A null array ends the read without touching DBValue.
			if (ca == null) { return; }

			var di = new DimensionIterator(ca);
			if (di.Ok)
			{
				bool TempAccessedDataSuccess = false;

				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					IntPtr Temp1stElementPtr = default;
					Core_SafeArrayUtils.AccessData(cApiProvider, pSafeArray, true, out Temp1stElementPtr, ref TempAccessedDataSuccess);

					int[] DiPoint = di.Point;
					unsafe
					{
						// The pointer steps 1 byte per element: 5 elements at p are read from p
						// through p+4.
						byte* Temp1stElementPtrPtr = (byte*)Temp1stElementPtr.ToPointer();
						while (true)
						{
							byte TempElementValue = *Temp1stElementPtrPtr;

							// Each byte is boxed by SetValue and stored in the byte array at
							// DiPoint.
							ca.SetValue(TempElementValue, DiPoint);

							if (di.Next() == false) { break; }
							Temp1stElementPtrPtr += 1;
						}
					}
				}
				finally
				{
					if (TempAccessedDataSuccess)
					{
						// Unlocks only a SAFEARRAY that AccessData actually locked.
						Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
					}
				}
			}


			//---
			// type ARRAY stuff must always be present. no DBSTATUS needed.
			((Core_DBValue__Array_Byte)DBValue).SetArray(ca);
		}
		protected override void Debug__CheckBinding(Core_Binding Binding)
		{
		}
		protected override void Debug__CheckDBValue(Core_DBValue DBValue)
		{
		}
		/// <summary>
		/// Its constructor reads no static field, so the order of these initializers doesn't matter
		/// to it.
		/// </summary>
		public static readonly BindService_ColumnGet__ARRAY_UI1 Instance = new BindService_ColumnGet__ARRAY_UI1();
		private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_UI1 = DBStructProps.SizeOf__UI1; // 1
		private static readonly System.Type sm_ResultElementType_Byte = Structure_TypeCache.TypeOf__System_Byte;
	}

	/// <summary>
	/// <para>DBTYPE_ARRAY | DBTYPE_UI2 (0x2012).</para>
	/// <para>See <see cref="BindService_ColumnGet"/> for details.</para>
	/// </summary>
	internal sealed class BindService_ColumnGet__ARRAY_UI2 : BindService_ColumnGet__ForSafeArray
	{
		private const DBTypeCode c_BindTypeID_ARRAY_UI2 = DBTypeCode.DBTYPE_ARRAY_UI2;
		private const VarTypeCode c_ElementVarTypeID_UI2 = VarTypeCode.VT_UI2;
		private BindService_ColumnGet__ARRAY_UI2()
		{
		}
		public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
		{
			var Result = new Core_Binding(this);
			Result.Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS;
			Result.cbMaxLen = c_SizeOf_SafeArrayPtr;
			Result.Type = c_BindTypeID_ARRAY_UI2;
			return Result;
		}
		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__Array_UInt16();
		}
		/// <summary>
		/// Same flow as the R4 service, with 2-byte unsigned elements copied into a UInt16 array.
		/// </summary>
		protected override void ReadFromBuffer_Value(BindService_ColumnGet.tagReadFromBufferCtx Ctx, Core_ColumnInfo ColumnInfo, Core_Binding Binding, IntPtr pSafeArray, Core_DBValue DBValue, out OleDbException outErrors)
		{
			outErrors = null;

			var cApiProvider = Ctx.ComApiProvider;


			//---
			VarTypeCode TempElementVarTypeID = default;
			var cr = SafeArrayUtils.GetElementType__NoThrow(cApiProvider, pSafeArray, out TempElementVarTypeID);
			// A failed type read is not reported here; only a readable type that isn't VT_UI2
			// stops the read.
			if (cr.ok())
			{
				if (TempElementVarTypeID != c_ElementVarTypeID_UI2)
				{
					Helper__ProcessError__UnexpectedSafeArrayElementVarType(ref outErrors, ColumnInfo, Binding, TempElementVarTypeID, c_ElementVarTypeID_UI2);
					return;
				}
			}


			//---
			var TempElementSizeOf = SafeArrayUtils.GetElementSize(pSafeArray);
			// Only 2-byte elements pass, matching the ushort pointer step below.
			if (TempElementSizeOf != c_ElementSizeOf_UI2)
			{
				Helper__ProcessError__WrongSafeArrayElementSize(ref outErrors, ColumnInfo, Binding, TempElementSizeOf, c_ElementSizeOf_UI2);
				return;
			}


			//---
			var ca = Helper__CreateArray(ColumnInfo, Binding, pSafeArray, sm_ResultElementType_UInt16, ref outErrors);
			// A null array ends the read without touching DBValue.
			if (ca == null) { return; }

			var di = new DimensionIterator(ca);
			if (di.Ok)
			{
				bool TempAccessedDataSuccess = false;

				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					IntPtr Temp1stElementPtr = default;
					Core_SafeArrayUtils.AccessData(cApiProvider, pSafeArray, true, out Temp1stElementPtr, ref TempAccessedDataSuccess);

					int[] DiPoint = di.Point;
					unsafe
					{
						// The pointer steps 2 bytes per element: 3 elements at p are read from p,
						// p+2 and p+4.
						ushort* Temp1stElementPtrPtr = (ushort*)Temp1stElementPtr.ToPointer();
						while (true)
						{
							ushort TempElementValue = *Temp1stElementPtrPtr;

							// Each value is boxed by SetValue and stored in the UInt16 array at
							// DiPoint.
							ca.SetValue(TempElementValue, DiPoint);

							if (di.Next() == false) { break; }
							Temp1stElementPtrPtr += 1;
						}
					}
				}
				finally
				{
					if (TempAccessedDataSuccess)
					{
						// Unlocks only a SAFEARRAY that AccessData actually locked.
						Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
					}
				}
			}


			//---
			// type ARRAY stuff must always be present. no DBSTATUS needed.
			((Core_DBValue__Array_UInt16)DBValue).SetArray(ca);
		}
		/// <summary>
		/// No debug checks are done on the binding or the value holder for this type.
		/// </summary>
		protected override void Debug__CheckBinding(Core_Binding Binding)
		{
		}
		protected override void Debug__CheckDBValue(Core_DBValue DBValue)
		{
		}
		/// <summary>
		/// Its constructor reads no static field, so the order of these initializers doesn't matter
		/// to it.
		/// </summary>
		public static readonly BindService_ColumnGet__ARRAY_UI2 Instance = new BindService_ColumnGet__ARRAY_UI2();
		private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
		private static readonly uint c_ElementSizeOf_UI2 = DBStructProps.SizeOf__UI2; // 2
		private static readonly System.Type sm_ResultElementType_UInt16 = Structure_TypeCache.TypeOf__System_UInt16;
	}
}
