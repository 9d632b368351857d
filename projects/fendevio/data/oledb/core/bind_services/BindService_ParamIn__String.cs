/*
 * Binds a string as an input OLE DB parameter passed by reference as DBTYPE_BYREF|DBTYPE_WSTR.
 * CreateBinding sizes a separate reference-data block for the characters plus a terminating null.
 * GetData later copies the string into that block and writes a pointer to it in the value slot.
 * Both methods must see the same string: GetData recomputes the size and raises a bug check if it
 * differs from what CreateBinding reserved. Nothing is allocated per call, so ReleaseData has
 * nothing to free.
 */
using System;
using System.Runtime.CompilerServices;

using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.lib.win32;

namespace fendevio.data.oledb.core.bind_services
{
	internal sealed class BindService_ParamIn__String : BindService_ParamIn__ForSimpleValue
	{
		public static readonly BindService_ParamIn__String Instance = new BindService_ParamIn__String();

		private BindService_ParamIn__String() // Singleton
		{
			// Nothing
		}

		public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
		{
			var Binding = new Core_Binding(this);

			Binding.Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS;
			Binding.ParamIO = DBPARAMIO.DBPARAMIO_INPUT;

			// The value slot holds only a pointer; the characters themselves live in the reference
			// buffer at Core__obRefValue.
			Binding.cbMaxLen = c_SizeOf_Ptr;
			Binding.Type = c_BindTypeID_BYREF_WSTR;

			// null and DBNull reserve no reference space, because GetData writes a null pointer
			// for them.
			if (ParameterData.m_Value == null)
				Binding.Core__cbRefValueSize = UIntPtr.Zero;
			else if (ParameterData.m_Value == DBNull.Value)
				Binding.Core__cbRefValueSize = UIntPtr.Zero;
			else
			{
				string _Value = (string)ParameterData.m_Value;

				// Note: simple character data in the Unicode format. Data buffer must be terminated with a single-character NULL terminator (2 bytes of 0x00
				// for Unicode). #:http://msdn.microsoft.com/en-us/library/windows/desktop/ms711251%28v=vs.85%29.aspx

				Binding.Core__cbRefValueSize = Helper__CalcRefDataSize(_Value.Length);
				// The reference block is aligned to a character boundary so the copied text starts
				// on a whole WCHAR.
				Binding.Core__cbRefValueAlign = DBStructProps.SizeOf__WCHAR;
			}

			return Binding;
		}

		private const ErrSourceID c_ErrSrcID = ErrSourceID.BindService_ParamIn__String;

		public override void GetData(BindService_ParamIn.tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
		{
			if (ParameterData.m_Value == null)
			{
				DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_DEFAULT, UIntPtr.Zero, IntPtr.Zero);
				return;
			}

			if (ParameterData.m_Value == DBNull.Value)
			{
				DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_ISNULL, UIntPtr.Zero, IntPtr.Zero);
				return;
			}

			var _Value = (string)ParameterData.m_Value;

			UIntPtr cbValueSize = Helper__CalcRefDataSize(_Value.Length);

			// A different size means the string changed after CreateBinding sized the buffer, and
			// its copy would not fit the reserved space.
			if (Binding.Core__cbRefValueSize != cbValueSize)
			{
				ThrowBugCheck.bind_service__different_size_of_actual_and_reserved_space_for_param_input_data(c_ErrSrcID, "GetData", "#001", ParameterData.ParameterName, Binding.iOrdinal, cbValueSize, Binding.Core__cbRefValueSize);
			}

			// Only the empty string reaches here, since it has size zero. It is sent with status
			// OK, length 0 and a null pointer.
			if (Binding.Core__cbRefValueSize == UIntPtr.Zero)
			{
				DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_OK, UIntPtr.Zero, IntPtr.Zero);
				return;
			}

			// Copy data to reference data buffer

			IntPtr pValue = MarshalHelper.MakePtr(pRefData, Binding.Core__obRefValue);

			MemoryUtils.MoveMemory_ForUnicodeString(pValue, _Value, Binding.Core__cbRefValueSize);
	
			// Write length and pointer to data

			ulong cchValueLength = UIntPtrUtils.ToNumeric(Binding.Core__cbRefValueSize) - DBStructProps.SizeOf__WCHAR;

			DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_OK, UIntPtrUtils.ToUIntPtr(cchValueLength), pValue);
		}

		public override void ReleaseData(BindService.tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
		{
			/* Nothing */
		}

		private const DBTypeCode c_BindTypeID_BYREF_WSTR = DBTypeCode.DBTYPE_BYREF | DBTypeCode.DBTYPE_WSTR;
		private static readonly UIntPtr c_SizeOf_Ptr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

		/// <summary>
		/// Converts a character count to a byte size that includes the null terminator. It returns
		/// zero for an empty string, so no reference space is reserved.
		/// </summary>
		private static UIntPtr Helper__CalcRefDataSize(int cch)
		{
			if (cch == 0)
				return UIntPtr.Zero;

			// Check if we could calculate size of need memory in bytes (only to prevent overflow!)

			ulong q = UIntPtrUtils.MaxValue / DBStructProps.SizeOf__WCHAR; // How many characters could be stored in memory
			uint n = ToUnsigned.Exec(cch);

			// n is the count before the terminator is added, so q <= n rejects any count whose
			// byte size, with the extra character, would not fit in a UIntPtr.
			if (q <= n)
				ThrowSysError.overflow_memory_size(c_ErrSrcID);

			// Add space for terminating null

			n++;

			// OK
			return UIntPtrUtils.Mult(n, DBStructProps.SizeOf__WCHAR);
		}
	}
}
