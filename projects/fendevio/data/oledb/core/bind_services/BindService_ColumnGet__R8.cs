/*
 * Reads one double-precision float column from an OLE DB row buffer into a reusable value holder.
 * CreateBinding asks the provider for an R8 value plus its status and length in a slot of fixed
 * size. After a row is fetched, ReadFromBuffer checks the status and then the length before
 * copying the double into the holder from CreateDBValue. ReleaseData does no work because the
 * value is held inline.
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
	internal sealed class BindService_ColumnGet__R8 : BindService_ColumnGet
	{
		#region Const

		private const DBTypeCode c_BindTypeID_R8 = DBTypeCode.R8;
		/// <summary>
		/// Byte size of a bound double. It serves as cbMaxLen and as the exact length
		/// ReadFromBuffer requires.
		/// </summary>
		private static readonly nuint c_SizeOf_R8 = UIntPtrUtils.ToUIntPtr(DBStructProps.SizeOf__R8);

		#endregion  // Const

		#region 共用 Instance

		/// <summary>
		/// Shared singleton. It holds no per-column state, so one instance serves every R8 column.
		/// </summary>
		public static readonly BindService_ColumnGet__R8 Instance = new BindService_ColumnGet__R8();

		#endregion 

		private BindService_ColumnGet__R8() { }

		//
		#region Debug__CheckXxx
		//
		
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
		//
		#region BindService_ColumnGet 實作
		//

		public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
		{
			// The binding carries this service so later reads and releases for the column come
			// back here.
			var B = new Core_Binding(this);
			B.Part = DBPART.VALUE | DBPART.STATUS | DBPART.LENGTH;
			// ColumnInfo plays no part: the slot is always exactly one double wide.
			B.cbMaxLen = c_SizeOf_R8;

			B.Type = c_BindTypeID_R8;   // support for a large, floating-point number

			return B;
		}


		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__Double();
		}


		public override void ReadFromBuffer(tagReadFromBufferCtx Ctx, Core_ColumnInfo ColumnInfo, Core_Binding Binding, nint pData, Core_DBValue DBValue, out DBSTATUS outStatus, out OleDbException outErrors)
		{
			Debug__CheckColumnInfo(ColumnInfo);
			Debug__CheckBinding(Binding);
			//Ctx 沒使用
			Debug__CheckDBValue(DBValue);

			//
			// 取得資料：System.Double
			//
			Core_DBValue__Double wDBValue = (Core_DBValue__Double)DBValue;
			// Cleared up front so a null or rejected value never shows the prior row's number.
			wDBValue.Reset();
			outErrors = null;

			outStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);

			switch (outStatus)
			{
			// A null column leaves the holder reset and reports no error.
			case DBSTATUS.S_ISNULL:
				return;

			case DBSTATUS.S_OK:
				{
					nuint l = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
					// A length that differs from the double's size, such as a truncated one, is
					// rejected. outStatus still reads S_OK, and only outErrors carries the
					// problem.
					if (l != c_SizeOf_R8)
					{
						Helper__ProcessWrongColumnBindingLength(ref outErrors, ColumnInfo, Binding, l);
						return;
					}

					double v = pData.ReadDouble(Binding.obValue);
					wDBValue.SetDouble(v);
				}
				return;

			default:
				// Every other status is passed to the shared helper, which records an error for
				// this column.
				Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);
				return;
			}
		}


		public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, nint pData)
		{
			Debug__CheckBinding(Binding);

			// 無需釋放
		}

		#endregion // BindService_ColumnGet 實作
	}
}
