/*
 * Reads one Unicode text column from an OLE DB row buffer into a string holder. CreateBinding
 * sizes a WSTR slot from the column's declared character count plus one terminator character, and
 * it refuses counts that would overflow the native size type. ReadFromBuffer validates the status,
 * then checks that the reported byte length fits the slot, is a whole number of WCHARs and gives a
 * character count that fits an int, before it copies the text. ReleaseData frees nothing, because
 * the text is inline.
 */
using System;
using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
	/// <summary>
	/// 實作把一個資料欄讀到記憶體
	/// </summary>
	internal sealed class BindService_ColumnGet__WSTR : BindService_ColumnGet
	{
		#region Const

		private const DBTypeCode c_BindTypeID_WSTR = DBTypeCode.WSTR;

		#endregion // Const

		#region 共用 Instance

		/// <summary>
		/// Shared instance with no state. Each binding it creates carries its own cbMaxLen.
		/// </summary>
		public static readonly BindService_ColumnGet__WSTR Instance = new BindService_ColumnGet__WSTR();

		#endregion

		private BindService_ColumnGet__WSTR() { }

		#region Debug__CheckXxx

		/// <conditional>
		///  Conditional(DEBUG)
		/// </conditional>
		[System.Diagnostics.Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(Core_ColumnInfo ColumnInfo) 
		{
			// do nothing
		}


		/// <conditional>
		///  Conditional(Debug)
		/// </conditional>
		[System.Diagnostics.Conditional("Debug")]
		private void Debug__CheckBinding(Core_Binding Binding)
		{
			// do nothing
		}


		/// <conditional>
		///  Conditional(DEBUG)
		/// </conditional>
		[System.Diagnostics.Conditional("DEBUG")]
		private static void Debug__CheckDBValue(Core_DBValue DBValue)
		{
			// do nothing
		}

		#endregion  // Debug__CheckXxx

		#region BindService_ColumnGet 實作

		public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
		{
			var B = new Core_Binding(this);
			B.Part = DBPART.VALUE | DBPART.STATUS | DBPART.LENGTH;
			B.Type = c_BindTypeID_WSTR;   //     WCHAR[actual_length+1]
			// Unlike the fixed-size types, the slot size depends on the column. It is computed
			// after Type is set and can fail for oversized columns.
			B.cbMaxLen = Helper__CalcMemorySize(ColumnInfo);

			return B;
		}


		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__String();
		}


		public override void ReadFromBuffer(tagReadFromBufferCtx Ctx, Core_ColumnInfo ColumnInfo, Core_Binding Binding, nint pData, Core_DBValue DBValue, out DBSTATUS outStatus, out OleDbException outErrors)
		{
			Debug__CheckColumnInfo(ColumnInfo);
			Debug__CheckBinding(Binding);
			//Ctx 沒使用
			Debug__CheckDBValue(DBValue);

			//
			// 取得資料：System.String
			//
			Core_DBValue__String wDBValue = (Core_DBValue__String)DBValue;
			// Cleared first so a null or rejected column never exposes the previous row's string.
			wDBValue.Reset();
			outErrors = null;

			outStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);

			switch (outStatus)
			{
			// A null column returns with the holder reset and no error.
			case DBSTATUS.S_ISNULL:
				return;

			case DBSTATUS.S_OK:
				{
					// Note: Binding.cbMaxLen 為位元組數
					//
					ulong tBytes = UIntPtrUtils.ToNumeric(DBMarshal.Read__DBLENGTH(pData, Binding.obLength));
					// tBytes is the provider's byte length of the text, which by OLE DB rules
					// excludes the terminator. mBytes is the space reserved, terminator included.
					ulong mBytes = UIntPtrUtils.ToNumeric(Binding.cbMaxLen);

					// Example: a 10-character column reserves 22 bytes. A reported 24 bytes means
					// the text would overrun the slot, so nothing is read.
					if (tBytes > mBytes)
					{
						OleDbException oleDbError = new OleDbException(
							HResultCode.E_FAIL,
							ErrSourceID.OleDbDataReader,
							ErrMessageID.column_vread_err__got_wstr_len_greater_than_buf_size_4);
						// The ordinal, name and both byte counts travel with the error so the
						// message can say which column overflowed and by how much.
						oleDbError.push(ColumnInfo.m_iOrdinal).push(ColumnInfo.m_Name).push(tBytes).push(mBytes);

						OleDbException.Append(ref outErrors, oleDbError);
						return;
					}


					// Check: (tBytes % sizeof(WCHAR)) == 0
					//
					if ((tBytes % DBStructProps.SizeOf__WCHAR) != 0)
					{
						// An odd byte count such as 7 cannot split into whole two-byte characters,
						// so the column is reported instead of read.
						OleDbException oleDbError = new OleDbException(
							HResultCode.E_FAIL,
							ErrSourceID.OleDbDataReader,
							ErrMessageID.column_vread_err__got_wstr_data_with_wrong_bin_len_3);
						oleDbError.push(ColumnInfo.m_iOrdinal).push(ColumnInfo.m_Name).push(tBytes);

						OleDbException.Append(ref outErrors, oleDbError);
						return;
					}


					// Check: (tChars <= int.MaxValue)
					//
					ulong tChars = tBytes / DBStructProps.SizeOf__WCHAR;
					if (tChars > int.MaxValue)
					{
						// The string read takes an int count, so a character count above
						// int.MaxValue is reported instead of truncated by the cast.
						OleDbException oleDbError = new OleDbException(
							HResultCode.E_FAIL,
							ErrSourceID.OleDbDataReader,
							ErrMessageID.column_vread_err__result_wstr_is_too_large_3);
						oleDbError.push(ColumnInfo.m_iOrdinal).push(ColumnInfo.m_Name).push(tChars);

						OleDbException.Append(ref outErrors, oleDbError);
						return;
					}

					// Reads exactly tChars UTF-16 units from the value offset. For example, a
					// reported 6 bytes gives a 3-character string.
					string v = pData.MakePtr(Binding.obValue).DirectReadStringUnicode((int)tChars);

					wDBValue.SetString(v);
				}
				return;  // no error

			default:
				Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);
				return;
			}
		}


		public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, nint pData)
		{
			// The text is copied inline into the buffer, so release frees nothing.
			Debug__CheckBinding(Binding);

			// 無需釋放
		}
		#endregion // BindService_ColumnGet 實作

		#region 工具

		//
		// size_t+ for internal use
		//
		private static nuint Helper__CalcMemorySize(Core_ColumnInfo ColumnInfo)
		{
			// 注意： 多留一些空間， 確保 null terminator 絕對不會進位 overflow
			//

			ulong mx_wchar = UIntPtrUtils.MaxValue / DBStructProps.SizeOf__WCHAR;
			// m_NativeSize is taken as a count of characters, not bytes.
			ulong n_chr =  UIntPtrUtils.ToNumeric(ColumnInfo.m_NativeSize);

			// Refusing counts at or above MaxValue divided by the WCHAR size means adding one and
			// multiplying cannot wrap. For example, 10 characters pass and give (10 + 1) × 2 = 22
			// bytes.
			if (mx_wchar <= n_chr)
				Helper__ThrowError__ColumnLengthIsTooLarge(ColumnInfo);

			// The extra character holds the null terminator that the provider writes after the
			// text.
			n_chr++;
			return UIntPtrUtils.ToUIntPtr(n_chr * DBStructProps.SizeOf__WCHAR);
		}


		// 丟出 out_of_memory
		//
		private static void Helper__ThrowError__ColumnLengthIsTooLarge(Core_ColumnInfo ColumnInfo)
		{
			// Built as an E_OUTOFMEMORY record naming the column's ordinal, name and declared
			// size, then handed to ThrowSysError.out_of_memory.
			Core_ExceptionRecord oleDbError = new Core_ExceptionRecord(
				HResultCode.E_OUTOFMEMORY,
				ErrSourceID.OleDbDataReader,
				ErrMessageID.column_err__cant_bind__txt_col_is_too_long_3);
			oleDbError.push(ColumnInfo.m_iOrdinal).push(ColumnInfo.m_Name).push(ColumnInfo.m_NativeSize);

			ThrowSysError.out_of_memory(oleDbError);
		}

		#endregion // 工具
	}
}
