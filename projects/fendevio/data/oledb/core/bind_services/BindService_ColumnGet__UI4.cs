/*
 * Reads one unsigned 32-bit integer column from an OLE DB row buffer into a reusable value holder.
 * CreateBinding requests a UI4 value with status and length in a slot of fixed size. After a
 * fetch, ReadFromBuffer checks the status, checks that the length matches the size and copies the
 * uint into the holder made by CreateDBValue. ReleaseData does nothing because the value is
 * inline.
 */
using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
	/// <summary>
	/// 實作把一個資料欄讀到記憶體
	/// </summary>
	internal sealed class BindService_ColumnGet__UI4 : BindService_ColumnGet
	{
		#region Const

		private const DBTypeCode c_BindTypeID_UI4 = DBTypeCode.UI4;
		/// <summary>
		/// Byte size of the bound uint. It is used as cbMaxLen and as the required length on read.
		/// </summary>
		private static readonly nuint c_SizeOf_UI4 = UIntPtrUtils.ToUIntPtr(DBStructProps.SizeOf__UI4);

		#endregion  // Const

		#region 共用 Instance

		/// <summary>
		/// One shared instance that holds no column state.
		/// </summary>
		public static readonly BindService_ColumnGet__UI4 Instance = new BindService_ColumnGet__UI4();

		#endregion 

		private BindService_ColumnGet__UI4() { }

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
		///  Conditional(DEBUG)
		/// </conditional>
		[System.Diagnostics.Conditional("DEBUG")]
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

		/// <summary>
		/// The binding ignores ColumnInfo, so every UI4 column binds the same way.
		/// </summary>
		public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
		{
			var B = new Core_Binding(this);
			B.Part = DBPART.VALUE | DBPART.STATUS | DBPART.LENGTH;
			B.cbMaxLen = c_SizeOf_UI4;

			B.Type = c_BindTypeID_UI4;   // support for an unsigned 4-byte integer

			return B;
		}


		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__UInt32();
		}


		public override void ReadFromBuffer(tagReadFromBufferCtx Ctx, Core_ColumnInfo ColumnInfo, Core_Binding Binding, nint pData, Core_DBValue DBValue, out DBSTATUS outStatus, out OleDbException outErrors)
		{
			Debug__CheckColumnInfo(ColumnInfo);
			Debug__CheckBinding(Binding);
			//Ctx 沒使用
			Debug__CheckDBValue(DBValue);

			//
			// 取得資料：System.UInt32
			//
			Core_DBValue__UInt32 wDBValue = (Core_DBValue__UInt32)DBValue;
			// Cleared before the status check so a null or rejected value leaves the holder empty.
			wDBValue.Reset();
			outErrors = null;

			outStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);

			switch (outStatus)
			{
			// On null, the method returns the status with no error and the holder left reset.
			case DBSTATUS.S_ISNULL:
				return;

			case DBSTATUS.S_OK:
				{
					nuint l = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
					// For example, a reported length of zero is refused instead of read as a
					// number. The error goes into outErrors and outStatus remains S_OK.
					if (l != c_SizeOf_UI4)
					{
						Helper__ProcessWrongColumnBindingLength(ref outErrors, ColumnInfo, Binding, l);
						return;
					}

					uint v = pData.ReadUInt32(Binding.obValue);
					wDBValue.SetUInt32(v);
				}
				return;

			default:
				// Any remaining status is recorded as a column error by the shared helper.
				Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);
				return;
			}
		}


		/// <summary>
		/// The uint sits inside the buffer, so nothing needs freeing.
		/// </summary>
		public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, nint pData)
		{
			Debug__CheckBinding(Binding);

			// 無需釋放
		}

		#endregion // BindService_ColumnGet 實作
	}
}
