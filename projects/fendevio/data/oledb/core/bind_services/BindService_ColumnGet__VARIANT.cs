/*
 * Reads one column bound as an OLE Automation VARIANT from an OLE DB row buffer into a managed
 * object holder. CreateBinding reserves one VARIANT slot with status and length, and it marks the
 * memory behind that slot as client-owned. ReadFromBuffer converts the VARIANT into an object but
 * leaves the native copy in the buffer. ReleaseData later clears that copy, using the same status
 * and length tests, so each successfully fetched VARIANT is both read and freed.
 */
using System.Runtime.CompilerServices;
using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
	/// <summary>
	/// 實作把一個資料欄讀到記憶體
	/// </summary>
	internal sealed class BindService_ColumnGet__VARIANT : BindService_ColumnGet
	{
		#region Const

		private const DBTypeCode c_BindTypeID_VARIANT = DBTypeCode.VARIANT;
		/// <summary>
		/// Byte size of a VARIANT. It is both cbMaxLen and the exact length a valid slot must
		/// report.
		/// </summary>
		private static readonly nuint c_SizeOf_VARIANT = UIntPtrUtils.ToUIntPtr(DBStructProps.VARIANT.SizeOf);

		#endregion  // Const

		#region 共用 Instance

		public static readonly BindService_ColumnGet__VARIANT Instance = new BindService_ColumnGet__VARIANT();

		#endregion 

		private BindService_ColumnGet__VARIANT() { }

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
			B.cbMaxLen = c_SizeOf_VARIANT;

			// With client ownership, the consumer must free anything the VARIANT references, which
			// is why ReleaseData calls VariantClear.
			B.MemOwner = DBMEMOWNER.CLIENTOWNED;

			B.Type = c_BindTypeID_VARIANT;   // an OLE Automation VARIANT


			return B;
		}


		public override Core_DBValue CreateDBValue()
		{
			return new Core_DBValue__Object();
		}


		public override void ReadFromBuffer(tagReadFromBufferCtx Ctx, Core_ColumnInfo ColumnInfo, Core_Binding Binding, nint pData, Core_DBValue DBValue, out DBSTATUS outStatus, out OleDbException outErrors)
		{
			Debug__CheckColumnInfo(ColumnInfo);
			Debug__CheckBinding(Binding);
			//Ctx 沒使用
			Debug__CheckDBValue(DBValue);

			//
			// 取得資料：object
			//
			Core_DBValue__Object wDBValue = (Core_DBValue__Object)DBValue;
			// Reset first so a null or failed read leaves no object from a previous row.
			wDBValue.Reset();
			outErrors = null;
			outStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);

			switch (outStatus)
			{
			case DBSTATUS.S_ISNULL:
				return;

			case DBSTATUS.S_OK:
				{
					nuint l = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
					// A length other than one VARIANT means the slot cannot be read as one. The
					// error goes into outErrors while outStatus stays S_OK.
					if (l != c_SizeOf_VARIANT)
					{
						Helper__ProcessWrongColumnBindingLength(ref outErrors, ColumnInfo, Binding, l);
						return;
					}

					// The conversion and store run in a finally block after
					// PrepareConstrainedRegions. On .NET Framework this keeps an asynchronous
					// thread abort from interrupting them partway.
					RuntimeHelpers.PrepareConstrainedRegions();
					try { }
					finally
					{
						// ReadVariant turns the VARIANT into a managed object. The native VARIANT
						// stays in the buffer until ReleaseData clears it.
						wDBValue.SetObject(pData.ReadVariant(Binding.obValue));
					}
				}
				return;

			default:
				// Every other status becomes a column error through the shared helper.
				Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);
				return;
			}
		}


		/// <summary>
		/// Status and length are read again from the buffer rather than relying on ReadFromBuffer
		/// having run, so this works even for rows that were never read.
		/// </summary>
		public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, nint pData)
		{
			// 錯誤欄位不包含資料，或者其他的事故
			//
			if (DBMarshal.Read__DBSTATUS(pData, Binding.obStatus) != DBSTATUS.S_OK)
				return;
			// A slot that fails the length check was never treated as a VARIANT on read, so it is
			// not cleared either.
			if (DBMarshal.Read__DBLENGTH(pData, Binding.obLength) != c_SizeOf_VARIANT)
				return;

			// Points to the VARIANT at the binding's value offset inside the row buffer.
			nint p = pData.MakePtr(Binding.obValue);   // (tagVARIANT) p

			RuntimeHelpers.PrepareConstrainedRegions();
			try { }
			finally
			{
				// Clears the VARIANT through the context's COM API provider inside a finally
				// block, so the clear is not cut short by an abort.
				VariantUtils.VariantClear__NoThrow(Ctx.ComApiProvider, p);
			}
		}

		#endregion // BindService_ColumnGet 實作
	}
}
