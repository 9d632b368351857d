/*
 * Binds a TimeSpan as an input OLE DB parameter of type DBTYPE_DBTIME2. CreateBinding declares
 * status, length and a value slot the size of a DBTIME2. GetData converts the TimeSpan with
 * tagDBTIME2.Create and writes all three parts from Core__obBase in a single call. null sends
 * S_DEFAULT and DBNull sends S_ISNULL, both with length 0 and an empty structure. No memory is
 * held, so ReleaseData does nothing.
 */
using System;

using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
	internal sealed class BindService_ParamIn__TimeSpan : BindService_ParamIn__ForSimpleValue
	{
		public static readonly BindService_ParamIn__TimeSpan Instance = new BindService_ParamIn__TimeSpan();

		private BindService_ParamIn__TimeSpan()
		{
			// Nothing
		}

		public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
		{
			return new Core_Binding(this)
            {
                Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS,
                ParamIO = DBPARAMIO.DBPARAMIO_INPUT,

                cbMaxLen = c_SizeOf_DBTIME2,

                Type = c_BindTypeID_DBTIME2
            };
		}

		public override void GetData(BindService_ParamIn.tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
		{
			if (ParameterData.m_Value == null)
			{
				DBBindDataWriter.DBTIME2(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_DEFAULT, UIntPtr.Zero, tagDBTIME2.Empty);
				return;
			}

			if (ParameterData.m_Value == DBNull.Value)
			{
				DBBindDataWriter.DBTIME2(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_ISNULL, UIntPtr.Zero, tagDBTIME2.Empty);
				return;
			}

			// The unboxing cast throws InvalidCastException unless the value is a boxed TimeSpan.
			var _Value = (TimeSpan)ParameterData.m_Value;

			tagDBTIME2 T_Value = tagDBTIME2.Create(_Value);

			DBBindDataWriter.DBTIME2(pData, Binding.Core__obBase, DBSTATUS.DBSTATUS_S_OK, c_SizeOf_DBTIME2, T_Value);
		}

		public override void ReleaseData(BindService.tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
		{
			/* Nothing */
		}

		private const DBTypeCode c_BindTypeID_DBTIME2 = DBTypeCode.DBTYPE_DBTIME2;
		private static readonly UIntPtr c_SizeOf_DBTIME2 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBTIME2.SizeOf);
	}
}
