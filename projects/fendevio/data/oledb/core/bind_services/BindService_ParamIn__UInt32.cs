/*
 * Binds a uint as an input OLE DB parameter of type DBTYPE_UI4. GetData writes status, length and
 * value from Core__obBase in one call. null sends S_DEFAULT and DBNull sends S_ISNULL, both with
 * length 0 and value 0. Nothing is allocated, so ReleaseData does nothing.
 */
using System;

using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
	internal sealed class BindService_ParamIn__UInt32 : BindService_ParamIn__ForSimpleValue
	{
		public static readonly BindService_ParamIn__UInt32 Instance = new BindService_ParamIn__UInt32();

		private BindService_ParamIn__UInt32()
		{
			// Nothing
		}

		public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
		{
			return new Core_Binding(this)
            {
                Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS,
                ParamIO = DBPARAMIO.DBPARAMIO_INPUT,

                cbMaxLen = c_SizeOf_UI4,

                Type = c_BindTypeID_UI4
            };
		}

		public override void GetData(BindService_ParamIn.tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
		{
			if (ParameterData.m_Value == null)
			{
				DBBindDataWriter.UI4(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_DEFAULT, UIntPtr.Zero, 0);
				return;
			}

			if (ParameterData.m_Value == DBNull.Value)
			{
				DBBindDataWriter.UI4(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_ISNULL, UIntPtr.Zero, 0);
				return;
			}

			// Unboxing requires a boxed uint exactly. A boxed int such as 5 throws
			// InvalidCastException rather than being converted.
			DBBindDataWriter.UI4(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_OK, c_SizeOf_UI4, (uint)ParameterData.m_Value);
		}

		public override void ReleaseData(BindService.tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
		{
			/* Nothing */
		}

		private const DBTypeCode c_BindTypeID_UI4 = DBTypeCode.DBTYPE_UI4;
		private static readonly UIntPtr c_SizeOf_UI4 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__UI4);
	}
}
