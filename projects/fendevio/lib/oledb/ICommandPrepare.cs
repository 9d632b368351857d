/*
 * Wraps an OLE DB command's prepare interface in a reference-counted handle. FromComponent asks an
 * existing COM wrapper for the interface, using the QueryInterface it takes from slot 0 of that
 * wrapper's vtable. It then binds the Prepare slot of the new pointer to a delegate. Prepare
 * forwards to that delegate while holding an extra reference and reporting the call to a call
 * context. ReleaseHandle drops the delegate before the base class releases the pointer.
 */
namespace fendevio.lib.oledb
{
	using System;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security;
	using com = fendevio.lib.com;
	using fendevio.lib.com.HResultCode_Extensions;

	public sealed class ICommandPrepare :
			com.t_com_ptr_wrapper
	{
		/// <summary>
		/// Vtable slot numbers: slots 0 to 2 are the IUnknown methods that begin every COM
		/// interface, and this interface's own methods follow in order.
		/// </summary>
		private const uint InterfaceMethodIdx_QueryInterface  = (0U);
		private const uint InterfaceMethodIdx_AddRef          = (1U);
		private const uint InterfaceMethodIdx_Release         = (2U);
		private const uint InterfaceMethodIdx_Prepare         = (3U);
		private const uint InterfaceMethodIdx_Unprepare       = (4U);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		ICommandPrepare__Prepare(
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pThis,
				[ In] uint          cExpectedRuns
				)
			;

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		IUnknown__QueryInterface(
				[ In] [ MarshalAs(UnmanagedType.SysInt)]          IntPtr                   pThis,
				[ In] [ MarshalAs(UnmanagedType.LPStruct)]        Guid                     riid,
				out ICommandPrepare ppInterface)
			;

		/// <summary>
		/// Bound in FromComponent only when QueryInterface succeeds with a valid pointer; otherwise
		/// it stays null, so callers must check the returned error code before calling Prepare.
		/// </summary>
		private ICommandPrepare__Prepare m_ICommandPrepare__Prepare = null;

		private
		ICommandPrepare()
		{
		}

		public static ICommandPrepare
		FromComponent(
				com::t_com_ptr_wrapper Component,
				out com::HResultCode   outErrorCode)
		{
			com::HResultCode ret_code = com::HResultCode.S_OK;
			ICommandPrepare ret = null;
			try {
				RuntimeHelpers.PrepareConstrainedRegions();
				bool refAdded = false;
				try {
					Component.DangerousAddRef(ref refAdded);
					com::t_com_vtbl_binder bdr = new com::t_com_vtbl_binder(Component);
					IUnknown__QueryInterface QI = bdr.BindToMethod<
							IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);
					// The call sits in the finally of an empty try, so that inside a constrained
					// region it cannot be interrupted between the native call and storing its
					// results in ret_code and ret.
					RuntimeHelpers.PrepareConstrainedRegions();
					try {
					} finally {
						ret_code = QI(
								Component.DangerousGetHandle(),
								StdOleDbIID.IID_ICommandPrepare,
								out ret);
					}
				} finally {
					if (refAdded) Component.DangerousRelease();
				}
				if ((!ret_code.failed()) && (!ret.IsInvalid)) {
					com::t_com_vtbl_binder bdr = new com::t_com_vtbl_binder(ret);
					bdr.BindToMethod(
							InterfaceMethodIdx_Prepare,
							out ret.m_ICommandPrepare__Prepare);
				}
			} catch {
				if (ret != null) ret.Dispose();
				throw;
			} finally {
				outErrorCode = ret_code;
			}

			return ret;
		}

		public com::HResultCode
		Prepare(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] uint                    cExpectedRuns)
		{
			bool                              refAdded = false;
			// EvAfterCall receives E_UNEXPECTED if invoking the delegate throws before a result is
			// assigned.
			com::HResultCode                  ret_code = com::HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				DangerousAddRef(ref refAdded);

				RuntimeHelpers.PrepareConstrainedRegions();
				try {
				} finally {
					call_ctx.EvBeforeCall();

					try {
						ret_code = m_ICommandPrepare__Prepare(
								DangerousGetHandle(),
								cExpectedRuns);
					} finally {
						call_ctx.EvAfterCall(ret_code);
					}
				}
			} finally {
				if (refAdded) DangerousRelease();
			}
			return ret_code;
		}

		protected override bool
		ReleaseHandle()
		{
			m_ICommandPrepare__Prepare = null;

			return (base.ReleaseHandle());
		}
	}
}
