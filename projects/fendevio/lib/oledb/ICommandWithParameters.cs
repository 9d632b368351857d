/*
 * Exposes an OLE DB command's parameter-description interface, used to read the parameters a
 * provider reports for a command and to describe parameters to it. FromComponent queries another
 * COM wrapper for the interface and binds the GetParameterInfo and SetParameterInfo slots of the
 * returned pointer. Each call method holds an extra handle reference across the native call and
 * reports the call to the call context before and after. The uint overload of SetParameterInfo
 * widens the count and forwards to the pointer-sized version.
 */
namespace fendevio.lib.oledb
{
	using System;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security;
	using fendevio.lib.structure;
	using com = fendevio.lib.com;
	using fendevio.lib.com.HResultCode_Extensions;
	using interop = fendevio.lib.interop;

	public sealed class ICommandWithParameters :
			com.t_com_ptr_wrapper
	{
		private const uint InterfaceMethodIdx_QueryInterface  = (0U);
		private const uint InterfaceMethodIdx_AddRef          = (1U);
		private const uint InterfaceMethodIdx_Release         = (2U);
		/// <summary>
		/// Indices follow the native vtable order; FromComponent binds slots 0, 3 and 5.
		/// </summary>
		private const uint InterfaceMethodIdx_GetParameterInfo= (3U);
		private const uint InterfaceMethodIdx_MapParameterNames=(4U);
		private const uint InterfaceMethodIdx_SetParameterInfo=(5U);

		/// <summary>
		/// The provider returns the parameter count, a pointer to its array of parameter
		/// descriptions and a pointer to a buffer holding their names.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		ICommandWithParameters__GetParameterInfo(
				[ In] [ MarshalAs(UnmanagedType.SysInt)]          IntPtr                   pThis,
				out nuint pcParams,
				out IntPtr prgParamInfo,
				out IntPtr ppNamesBuffer)
			;

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		ICommandWithParameters__SetParameterInfo(
				[ In] [ MarshalAs(UnmanagedType.SysInt)]          IntPtr                   pThis,
				[ In] nuint cParams,
				[ In] [ MarshalAs(UnmanagedType.SysInt)]          IntPtr                   rgParamOrdinals,
				[ In] [ MarshalAs(UnmanagedType.SysInt)]          IntPtr                   rgParamBindInfo
				)
			;

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		IUnknown__QueryInterface(
				[ In] [ MarshalAs(UnmanagedType.SysInt)]          IntPtr                   pThis,
				[ In] [ MarshalAs(UnmanagedType.LPStruct)]        Guid                     riid,
				out ICommandWithParameters ppInterface)
			;

		private ICommandWithParameters__GetParameterInfo m_ICommandWithParameters__GetParameterInfo = null;
		private ICommandWithParameters__SetParameterInfo m_ICommandWithParameters__SetParameterInfo = null;

		/// <summary>
		/// Private, so instances are created only by the interop layer when FromComponent's
		/// QueryInterface fills its out parameter.
		/// </summary>
		private ICommandWithParameters()
		{
		}

		public static ICommandWithParameters
		FromComponent(
				com::t_com_ptr_wrapper Component,
				out com::HResultCode   outErrorCode)
		{
			com::HResultCode ret_code = com::HResultCode.S_OK;
			ICommandWithParameters ret = null;
			try {
				RuntimeHelpers.PrepareConstrainedRegions();
				bool refAdded = false;
				try {
					Component.DangerousAddRef(ref refAdded);
					com::t_com_vtbl_binder bdr = new com::t_com_vtbl_binder(Component);
					IUnknown__QueryInterface QI = bdr.BindToMethod<
							IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);
					RuntimeHelpers.PrepareConstrainedRegions();
					try {
					} finally {
						ret_code = QI(
								Component.DangerousGetHandle(),
								StdOleDbIID.IID_ICommandWithParameters,
								out ret);
					}
				} finally {
					if (refAdded) Component.DangerousRelease();
				}

				// On a failed HRESULT or an invalid pointer the wrapper is returned unbound, so
				// callers must check outErrorCode before using it.
				if ((!ret_code.failed()) && (!ret.IsInvalid)) {
					com::t_com_vtbl_binder bdr = new com::t_com_vtbl_binder(ret);
					bdr.BindToMethod(
							InterfaceMethodIdx_GetParameterInfo,
							out ret.m_ICommandWithParameters__GetParameterInfo);
					bdr.BindToMethod(
							InterfaceMethodIdx_SetParameterInfo,
							out ret.m_ICommandWithParameters__SetParameterInfo);
				}
			} catch {
				DisposeUtils.Exec(ret);
				throw;
			} finally {
				outErrorCode = ret_code;
			}

			return ret;
		}

		public com::HResultCode
		GetParameterInfo(
				[ In] com::t_com_call_ctx     call_ctx,
				out nuint                     pcParams,
				out IntPtr                    prgParamInfo,
				out IntPtr                    ppNamesBuffer
				)
		{
			bool                              refAdded = false;
			com::HResultCode                  ret_code = com::HResultCode.E_UNEXPECTED;
			try {
				DangerousAddRef(ref refAdded);

				RuntimeHelpers.PrepareConstrainedRegions();
				try {
				} finally {
					call_ctx.EvBeforeCall();

					try {
						// The three out values come straight from the provider; this wrapper
						// neither copies nor frees the memory behind prgParamInfo and
						// ppNamesBuffer.
						ret_code = m_ICommandWithParameters__GetParameterInfo(
								DangerousGetHandle(),
								out pcParams,
								out prgParamInfo,
								out ppNamesBuffer);
					} finally {
						call_ctx.EvAfterCall(ret_code);
					}
				}
			} finally {
				// The reference is released only if DangerousAddRef actually took it, so a failed
				// AddRef does not unbalance the count.
				if (refAdded) {
					DangerousRelease();
				}
			}

			return ret_code;
		}

		public com::HResultCode
		SetParameterInfo(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] nuint                   cParams,
				[ In] IntPtr                  rgParamOrdinals,
				[ In] IntPtr                  rgParamBindInfo
				)
		{
			bool                              refAdded = false;
			com::HResultCode                  ret_code = com::HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				DangerousAddRef(ref refAdded);
				RuntimeHelpers.PrepareConstrainedRegions();
				try {
				} finally {
					call_ctx.EvBeforeCall();

					try {
						// rgParamOrdinals and rgParamBindInfo are raw pointers passed through
						// without being read here; what they must hold is up to the provider and
						// the caller.
						ret_code = m_ICommandWithParameters__SetParameterInfo(
								DangerousGetHandle(),
								cParams,
								rgParamOrdinals,
								rgParamBindInfo);
					} finally {
						call_ctx.EvAfterCall(ret_code);
					}
				}
			} finally {
				if (refAdded) DangerousRelease();
			}

			return ret_code;
		}

		/// <summary>
		/// Convenience overload: the 32-bit count is widened to a pointer-sized value (for example,
		/// cParams 3 becomes UIntPtr 3), and all other arguments pass through unchanged.
		/// </summary>
		[ System.Runtime.CompilerServices.MethodImpl(
					System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public com::HResultCode
		SetParameterInfo(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] uint                    cParams,
				[ In] IntPtr                  rgParamOrdinals,
				[ In] IntPtr                  rgParamBindInfo
				)
		{
			return SetParameterInfo(call_ctx, new UIntPtr(cParams), rgParamOrdinals, rgParamBindInfo);
		}

		protected override bool
		ReleaseHandle()
		{
			// Drops the bound delegates before the base class releases the interface pointer.
			m_ICommandWithParameters__GetParameterInfo = null;
			m_ICommandWithParameters__SetParameterInfo = null;

			return (base.ReleaseHandle());
		}
	}
}
