/*
 * Gives managed access to an OLE DB command's property interface, for reading property sets and
 * setting them. FromComponent obtains the interface from another COM wrapper through
 * QueryInterface and binds the two method slots of the returned pointer to delegates.
 * GetProperties and SetProperties each hold an extra reference on the handle for the length of the
 * native call. Each brackets that call with the call context's before and after events and returns
 * the raw HRESULT without checking it. Arrays cross the boundary as raw pointers, so building and
 * freeing them is left to the caller.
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

	public sealed class ICommandProperties :
			com.t_com_ptr_wrapper
	{
		private const uint InterfaceMethodIdx_QueryInterface  = (0U);
		private const uint InterfaceMethodIdx_AddRef          = (1U);
		private const uint InterfaceMethodIdx_Release         = (2U);
		private const uint InterfaceMethodIdx_GetProperties   = (3U);
		private const uint InterfaceMethodIdx_SetProperties   = (4U);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		ICommandProperties__GetProperties(
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pThis,
				[ In] uint cPropertyIDSets,
				[ In] IntPtr rgPropertyIDSets,
				out uint pcPropertySets,
				out IntPtr prgPropertySets
				)
			;

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		ICommandProperties__SetProperties(
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pThis,
				[ In] uint cPropertySets,
				[ In] IntPtr rgPropertySets
				)
			;

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		IUnknown__QueryInterface(
				[ In] [ MarshalAs(UnmanagedType.SysInt)]          IntPtr                   pThis,
				[ In] [ MarshalAs(UnmanagedType.LPStruct)]        Guid                     riid,
				out ICommandProperties ppInterface)
			;

		private ICommandProperties__GetProperties m_ICommandProperties__GetProperties = null;
		private ICommandProperties__SetProperties m_ICommandProperties__SetProperties = null;

		/// <summary>
		/// Private: instances come only from the QueryInterface out parameter in FromComponent,
		/// which the interop layer fills.
		/// </summary>
		private
		ICommandProperties()
		{
		}

		public static ICommandProperties
		FromComponent(
				com::t_com_ptr_wrapper Component,
				out com::HResultCode   outErrorCode)
		{
			com::HResultCode ret_code = com::HResultCode.S_OK;
			ICommandProperties ret = null;
			try {
				RuntimeHelpers.PrepareConstrainedRegions();
				bool refAdded = false;
				try {
					// The extra reference keeps Component's pointer alive while its vtable is read
					// and QueryInterface runs; it is dropped in the finally whatever
					// QueryInterface returns.
					Component.DangerousAddRef(ref refAdded);
					com::t_com_vtbl_binder bdr = new com::t_com_vtbl_binder(Component);
					IUnknown__QueryInterface QI = bdr.BindToMethod<
							IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);
					RuntimeHelpers.PrepareConstrainedRegions();
					try {
					} finally {
						ret_code = QI(
								Component.DangerousGetHandle(),
								StdOleDbIID.IID_ICommandProperties,
								out ret);
					}
				} finally {
					if (refAdded) Component.DangerousRelease();
				}

				// Slots are bound only on a successful HRESULT and a valid pointer; on failure the
				// returned object carries no delegates, and the caller learns why from
				// outErrorCode.
				if ((!ret_code.failed()) && (!ret.IsInvalid)) {
					com::t_com_vtbl_binder bdr = new com::t_com_vtbl_binder(ret);
					bdr.BindToMethod(
							InterfaceMethodIdx_GetProperties,
							out ret.m_ICommandProperties__GetProperties);
					bdr.BindToMethod(
							InterfaceMethodIdx_SetProperties,
							out ret.m_ICommandProperties__SetProperties);
				}
			} catch {
				// A throw during binding disposes the new wrapper, giving back the interface
				// reference QueryInterface added, before the exception is rethrown.
				if (ret != null) ret.Dispose();
				throw;
			} finally {
				// Assigned in finally so that the out parameter is set on every exit path.
				outErrorCode = ret_code;
			}

			return ret;
		}

		public com::HResultCode
		GetProperties(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] uint                    cPropertyIDSets,
				[ In] IntPtr                  rgPropertyIDSets,
				out uint                      pcPropertySets,
				out IntPtr                    prgPropertySets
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
						// The values for pcPropertySets and prgPropertySets come back from the
						// provider untouched; the array at prgPropertySets is not freed here.
						ret_code = m_ICommandProperties__GetProperties(
								DangerousGetHandle(),
								cPropertyIDSets,
								rgPropertyIDSets,
								out pcPropertySets,
								out prgPropertySets);
					} finally {
						call_ctx.EvAfterCall(ret_code);
					}
				}
			} finally {
				if (refAdded) DangerousRelease();
			}

			return ret_code;
		}

		public com::HResultCode
		SetProperties(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] uint                    cPropertySets,
				[ In] IntPtr                  rgPropertySets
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
						ret_code = m_ICommandProperties__SetProperties(
								DangerousGetHandle(),
								cPropertySets,
								rgPropertySets);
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
			// Clearing the delegates before the base release leaves nothing bound to the interface
			// once its pointer is gone.
			m_ICommandProperties__GetProperties = null;
			m_ICommandProperties__SetProperties = null;

			return (base.ReleaseHandle());
		}
	}
}
