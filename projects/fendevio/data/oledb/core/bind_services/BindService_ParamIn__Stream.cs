/*
 * Binds a Stream value as an input-only OLE DB parameter carried in a VARIANT. CreateBinding
 * declares status, length and a value slot the size of a VARIANT. GetData fills those parts on
 * each execution by wrapping the Stream in a COM ISequentialStream object, which the provider
 * reads from. ReleaseData then clears that VARIANT, which drops the reference GetData stored. One
 * shared Instance serves every parameter, so the object keeps no per-call state.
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
using ISequentialStream = fendevio.lib.oledb.native.ISequentialStream;
using fendevio.lib.oledb.native_obj;
using fendevio.lib.structure;
using fendevio.lib.win32;

using unmanaged__VARIANT = System.IntPtr;

namespace fendevio.data.oledb.core.bind_services
{
	internal sealed class BindService_ParamIn__Stream : BindService_ParamIn__ForSimpleValue
	{
		public static readonly BindService_ParamIn__Stream Instance = new BindService_ParamIn__Stream();

		private BindService_ParamIn__Stream()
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
			// null means no value was given, so status S_DEFAULT asks the provider for the
			// parameter's default. The zeroed slot is a VT_EMPTY VARIANT, so the later
			// VariantClear in ReleaseData has nothing to release.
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
			// The length part reports the size of the VARIANT itself, not the number of bytes in
			// the stream.
			DBMarshal.Write__DBLENGTH(pData, Binding.obLength, c_SizeOf_VARIANT);

			var _Value = (Stream)ParameterData.m_Value;
			ISequentialStream T_Value = TSequentialStream.Create(Ctx.ComApiProvider, _Value, 65536);

			// UnknownWrapper makes the wrapper marshal as VT_UNKNOWN. With fDeleteOld false, the
			// slot's earlier bytes are not cleared as a VARIANT before being overwritten.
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
