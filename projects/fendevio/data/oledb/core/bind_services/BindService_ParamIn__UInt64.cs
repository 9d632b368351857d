/*
 * Binds a ulong as an input OLE DB parameter of type DBTYPE_UI8. GetData writes status, length and
 * value from Core__obBase in one call. null sends S_DEFAULT and DBNull sends S_ISNULL, both with
 * length 0 and value 0. Nothing is allocated, so ReleaseData does nothing.
 */
using System;

using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
	internal sealed class BindService_ParamIn__UInt64 : BindService_ParamIn__ForSimpleValue
	{
		public static readonly BindService_ParamIn__UInt64 Instance = new BindService_ParamIn__UInt64();

		private BindService_ParamIn__UInt64()
		{
			// Nothing
		}

		public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
		{
			return new Core_Binding(this)
            {
                Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS,
                ParamIO = DBPARAMIO.DBPARAMIO_INPUT,

                cbMaxLen = c_SizeOf_UI8,

                Type = c_BindTypeID_UI8
            };
		}

		public override void GetData(BindService_ParamIn.tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
		{
			if (ParameterData.m_Value == null)
			{
				DBBindDataWriter.UI8(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_DEFAULT, UIntPtr.Zero, 0);
				return;
			}

			if (ParameterData.m_Value == DBNull.Value)
			{
				DBBindDataWriter.UI8(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_ISNULL, UIntPtr.Zero, 0);
				return;
			}

			// Unboxing requires a boxed ulong exactly. A boxed long such as 5L throws
			// InvalidCastException rather than being converted.
			DBBindDataWriter.UI8(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_OK, c_SizeOf_UI8, (ulong)ParameterData.m_Value);
		}

		public override void ReleaseData(BindService.tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
		{
			/* Nothing */
		}

		private const DBTypeCode c_BindTypeID_UI8 = DBTypeCode.DBTYPE_UI8;
		private static readonly UIntPtr c_SizeOf_UI8 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__UI8);
	}
}
