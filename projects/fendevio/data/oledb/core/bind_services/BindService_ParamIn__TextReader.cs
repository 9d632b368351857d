/*
 * Binds a TextReader as an input-only OLE DB parameter carried in a VARIANT. CreateBinding
 * declares status, length and a value slot the size of a VARIANT. GetData wraps the reader in a
 * wide-character sequential stream object that the provider pulls text from, and stores it in that
 * slot. ReleaseData clears the VARIANT afterwards, which drops the reference GetData stored. The
 * shared Instance holds no per-call state.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.oledb.native;
using IBP_ISequentialStream_WideChar = fendevio.lib.oledb.native.IBP_ISequentialStream_WideChar;
using fendevio.lib.oledb.native_obj;
using fendevio.lib.structure;
using fendevio.lib.win32;

using unmanaged__VARIANT = System.IntPtr;

namespace fendevio.data.oledb.core.bind_services
{
	internal sealed class BindService_ParamIn__TextReader : BindService_ParamIn__ForSimpleValue
	{
		public static readonly BindService_ParamIn__TextReader Instance = new BindService_ParamIn__TextReader();

		private BindService_ParamIn__TextReader()
		{
			// Nothing
		}

		public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
		{
			return new Core_Binding(this)
            {
                Part = DBPART.DBPART_VALUE | DBPART.DBPART_LENGTH | DBPART.DBPART_STATUS,
                ParamIO = DBPARAMIO.DBPARAMIO_INPUT,

                cbMaxLen = c_SizeOf_VARIANT,
                Type = c_BindTypeID_VARIANT
            };
		}

		public override void GetData(BindService_ParamIn.tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
		{
			// null sends status S_DEFAULT so the provider uses the parameter's default. The zeroed
			// VARIANT is VT_EMPTY, so ReleaseData's VariantClear has nothing to release.
			if (ParameterData.m_Value == null)
			{
				DBMarshal.Write__DBSTATUS(pData, Binding.obStatus, DBSTATUS.DBSTATUS_S_DEFAULT);
				DBMarshal.Write__DBLENGTH(pData, Binding.obLength, UIntPtr.Zero);
				MemoryUtils.ZeroMemory(MarshalHelper.MakePtr(pData, Binding.obValue), c_SizeOf_VARIANT);
				return;
			}

			if (ParameterData.m_Value == DBNull.Value)
			{
				DBMarshal.Write__DBSTATUS(pData, Binding.obStatus, DBSTATUS.DBSTATUS_S_ISNULL);
				DBMarshal.Write__DBLENGTH(pData, Binding.obLength, UIntPtr.Zero);
				MemoryUtils.ZeroMemory(MarshalHelper.MakePtr(pData, Binding.obValue), c_SizeOf_VARIANT);
				return;
			}

			DBMarshal.Write__DBSTATUS(pData, Binding.obStatus, DBSTATUS.DBSTATUS_S_OK);
			// The length part is the size of the VARIANT, not the amount of text the reader will
			// yield.
			DBMarshal.Write__DBLENGTH(pData, Binding.obLength, c_SizeOf_VARIANT);

			var _Value = (TextReader)ParameterData.m_Value;
			IBP_ISequentialStream_WideChar T_Value = IBP_TSequentialStream_WideChar.Create(Ctx.ComApiProvider, _Value, 65536);

			// UnknownWrapper makes the wrapper marshal as VT_UNKNOWN. With fDeleteOld false, the
			// slot's earlier bytes are not cleared as a VARIANT first.
			MarshalHelper.WriteVariant(pData, Binding.obValue, new UnknownWrapper(T_Value), fDeleteOld: false);
		}

		public override void ReleaseData(BindService.tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
		{
			IntPtr pValue = MarshalHelper.MakePtr(pData, Binding.obValue);

			VariantUtils.VariantClear__NoThrow(Ctx.ComApiProvider, pValue);
		}

		private const DBTypeCode c_BindTypeID_VARIANT = DBTypeCode.DBTYPE_VARIANT;
		private static readonly UIntPtr c_SizeOf_VARIANT = UIntPtrUtils.ToUIntPtr((int)DBStructProps.VARIANT.SizeOf);
	}
}
