/*
 * Wraps an OLE DB command-text interface, which also carries the base command methods, so a
 * command can have its text set, be executed and be cancelled. FromComponent obtains the interface
 * through QueryInterface on another wrapper and binds Cancel, Execute and SetCommandText from its
 * vtable. Every call method follows one pattern: add a handle reference, raise the before event,
 * invoke the delegate in a constrained finally block, raise the after event with the HRESULT, then
 * release the reference. The four Execute overloads differ in whether they pass a parameter block,
 * built in a temporary buffer, and whether they ask for a row count.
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

	public sealed class ICommandText :
			com.t_com_ptr_wrapper
	{
		private const uint InterfaceMethodIdx_QueryInterface  = (0U);
		private const uint InterfaceMethodIdx_AddRef          = (1U);
		private const uint InterfaceMethodIdx_Release         = (2U);
		/// <summary>
		/// Slots 3 to 5 belong to the base command interface and slots 6 and 7 to the command-text
		/// methods after it; the order must match the native vtable or the wrong function is
		/// called.
		/// </summary>
		private const uint InterfaceMethodIdx_Cancel         =  (3U);
		private const uint InterfaceMethodIdx_Execute         = (4U);
		private const uint InterfaceMethodIdx_GetDBSession    = (5U);
		private const uint InterfaceMethodIdx_GetCommandText  = (6U);
		private const uint InterfaceMethodIdx_SetCommandText  = (7U);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		ICommandText__SetCommandText(
				[ In] [ MarshalAs(UnmanagedType.SysInt)]          IntPtr                   pThis,
				[ In] [ MarshalAs(UnmanagedType.LPStruct)]        Guid                     rguidDialect,
				[ In] [ MarshalAs(UnmanagedType.LPWStr)]          string                   pwszCommand
				)
			;

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		ICommand__Cancel(
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pThis
				)
			;

		/// <summary>
		/// Pointer-sized outputs: pcRowsAffected receives the row count, and ppRowset receives the
		/// interface requested by riid as a COM pointer wrapper.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		ICommand__Execute(
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pThis,
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pUnkOuter,
				[ In] [  MarshalAs(UnmanagedType.LPStruct)]       Guid                     riid,
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pParams,//DBPARAMS*, optional
				out IntPtr pcRowsAffected,
				out com::t_com_ptr ppRowset
				)
			;

		/// <summary>
		/// Same native slot as ICommand__Execute, but the row-count argument is a plain pointer, so
		/// callers can pass IntPtr.Zero, a null address, instead of receiving a count.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		ICommand__Execute_NoRowsAffected(
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pThis,
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pUnkOuter,
				[ In] [  MarshalAs(UnmanagedType.LPStruct)]       Guid                     riid,
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pParams,
				[ In] [  MarshalAs(UnmanagedType.SysInt)]         IntPtr                   pDummyArg_ptrPcRowsAffected,
				out com::t_com_ptr ppRowset
				)
			;

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		private delegate com::HResultCode
		IUnknown__QueryInterface(
				[ In] [ MarshalAs(UnmanagedType.SysInt)]          IntPtr                   pThis,
				[ In] [ MarshalAs(UnmanagedType.LPStruct)]        Guid                     riid,
				out ICommandText ppInterface)
			;

		/// <summary>
		/// Filled from the new pointer's vtable in FromComponent and cleared in ReleaseHandle; they
		/// stay null when QueryInterface fails.
		/// </summary>
		private ICommand__Cancel m_ICommand__Cancel = null;
		private ICommand__Execute m_ICommand__Execute = null;
		private ICommand__Execute_NoRowsAffected m_ICommand__Execute_NoRowsAffected = null;
		private ICommandText__SetCommandText m_ICommandText__SetCommandText = null;

		private
		ICommandText()
		{
		}

		public static ICommandText
		FromComponent(
				com::t_com_ptr_wrapper Component,
				out com::HResultCode   outErrorCode)
		{
			com::HResultCode ret_code = com::HResultCode.S_OK;
			ICommandText ret = null;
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
								StdOleDbIID.IID_ICommandText,
								out ret);
					}
				} finally {
					if (refAdded) Component.DangerousRelease();
				}

				if ((!ret_code.failed()) && (!ret.IsInvalid)) {
					com::t_com_vtbl_binder bdr = new com::t_com_vtbl_binder(ret);
					bdr.BindToMethod(
							InterfaceMethodIdx_Cancel,
							out ret.m_ICommand__Cancel);
					bdr.BindToMethod(
							InterfaceMethodIdx_Execute,
							out ret.m_ICommand__Execute);
					// Both Execute delegates are bound to slot 4; they differ only in how the
					// managed side marshals the row-count argument.
					bdr.BindToMethod(
							InterfaceMethodIdx_Execute,
							out ret.m_ICommand__Execute_NoRowsAffected);
					bdr.BindToMethod(
							InterfaceMethodIdx_SetCommandText,
							out ret.m_ICommandText__SetCommandText);
				}
			} catch {
				// Releases any interface reference already obtained before the exception
				// propagates.
				DisposeUtils.Exec(ret);
				throw;
			} finally {
				outErrorCode = ret_code;
			}

			return ret;
		}

		public com::HResultCode
		Cancel(
				[ In] com::t_com_call_ctx     call_ctx
				)
		{
			bool                              refAdded = false;
			// Stays E_UNEXPECTED, and is what EvAfterCall receives, if invoking the delegate
			// throws before a result is assigned.
			com::HResultCode                  ret_code = com::HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				DangerousAddRef(ref refAdded);
				RuntimeHelpers.PrepareConstrainedRegions();
				try {
				} finally {
					call_ctx.EvBeforeCall();

					try {
						ret_code = m_ICommand__Cancel(DangerousGetHandle());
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
		/// Passes no parameter block and returns the affected-row count through pcRowsAffected as a
		/// pointer-sized value.
		/// </summary>
		public com::HResultCode
		Execute(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] Guid                    iid,
				out IntPtr                    pcRowsAffected,
				out com::t_com_ptr            ppResult)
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
						// IntPtr.Zero for pUnkOuter means no aggregation, and IntPtr.Zero for
						// pParams means no parameter block is supplied.
						ret_code = m_ICommand__Execute(
								DangerousGetHandle(),
								IntPtr.Zero,
								iid,
								IntPtr.Zero,
								out pcRowsAffected,
								out ppResult);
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
		/// hAccessor, cParamSets and pData fill the three fields of a DBPARAMS block that is passed
		/// to the provider for this call only.
		/// </summary>
		public com::HResultCode
		Execute(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] Guid                    iid,
				[ In] nuint                   hAccessor,
				[ In] nuint                   cParamSets,
				[ In] IntPtr                  pData,
				out IntPtr                    pcRowsAffected,
				out com::t_com_ptr            ppResult
				)
		{
			bool                              refAdded = false;
			TDBBuffer                         buf = null;
			com::HResultCode                  ret_code = com::HResultCode.E_UNEXPECTED;
			try {
				// The native DBPARAMS structure is built by hand in unmanaged memory, with pData,
				// cParamSets and hAccessor written at the offsets DBStructProps gives for it.
				buf = new TDBBuffer(DBStructProps.DBPARAMS.SizeOf);
				IntPtr DBPARAMS = buf.DangerousGetHandle();
				interop::MarshalHelper.WriteIntPtr(DBPARAMS, DBStructProps.DBPARAMS.OffsetOf__pData, pData);
				DBMarshal.Write__DB_UPARAMS(DBPARAMS, DBStructProps.DBPARAMS.OffsetOf__cParamSets, cParamSets);
				DBMarshal.Write__HACCESSOR(DBPARAMS, DBStructProps.DBPARAMS.OffsetOf__hAccessor, hAccessor);

				// The reference is taken only after the buffer is filled; if a write throws, the
				// finally still disposes the buffer and skips DangerousRelease because refAdded is
				// still false.
				DangerousAddRef(ref refAdded);
				RuntimeHelpers.PrepareConstrainedRegions();
				try {
				} finally {
					call_ctx.EvBeforeCall();

					try {
						ret_code = m_ICommand__Execute(
								DangerousGetHandle(),
								IntPtr.Zero,
								iid,
								DBPARAMS,
								out pcRowsAffected,
								out ppResult);
					} finally {
						call_ctx.EvAfterCall(ret_code);
					}
				}
			} finally {
				if (refAdded) DangerousRelease();
				// The parameter block lives only for this call: the buffer is freed once Execute
				// returns, so a pointer to it is not valid afterwards.
				DisposeUtils.Exec(buf);
			}

			return ret_code;
		}

		/// <summary>
		/// Simplest form: no parameters and no row count, only the requested result interface.
		/// </summary>
		public com::HResultCode
		Execute(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] Guid                    iid,
				out com::t_com_ptr            ppResult)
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
						// The fifth argument, IntPtr.Zero, takes the place of the row-count
						// address, so no count is returned.
						ret_code = m_ICommand__Execute_NoRowsAffected(
								DangerousGetHandle(),
								IntPtr.Zero,
								iid,
								IntPtr.Zero,
								IntPtr.Zero,
								out ppResult);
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
		Execute(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] Guid                    iid,
				[ In] nuint                   hAccessor,
				[ In] nuint                   cParamSets,
				[ In] IntPtr                  pData,
				out com::t_com_ptr            ppResult
				)
		{
			bool                              refAdded = false;
			TDBBuffer                         buf = null;
			com::HResultCode                  ret_code = com::HResultCode.E_UNEXPECTED;
			try {
				buf = new TDBBuffer(DBStructProps.DBPARAMS.SizeOf);
				nint DBPARAMS = buf.DangerousGetHandle();
				interop::MarshalHelper.WriteIntPtr(DBPARAMS, DBStructProps.DBPARAMS.OffsetOf__pData, pData);
				DBMarshal.Write__DB_UPARAMS(DBPARAMS, DBStructProps.DBPARAMS.OffsetOf__cParamSets, cParamSets);
				DBMarshal.Write__HACCESSOR(DBPARAMS, DBStructProps.DBPARAMS.OffsetOf__hAccessor, hAccessor);

				DangerousAddRef(ref refAdded);
				RuntimeHelpers.PrepareConstrainedRegions();
				try {
				} finally {
					call_ctx.EvBeforeCall();

					try {
						// Combines the parameter block of the accessor overload with the null
						// row-count argument of the overload above.
						ret_code = m_ICommand__Execute_NoRowsAffected(
								DangerousGetHandle(),
								IntPtr.Zero,
								iid,
								DBPARAMS,
								IntPtr.Zero,
								out ppResult);
					} finally {
						call_ctx.EvAfterCall(ret_code);
					}
				}
			} finally {
				if (refAdded) DangerousRelease();
				DisposeUtils.Exec(buf);
			}

			return ret_code;
		}

		/// <summary>
		/// guidDialect travels as a pointer to a GUID and commandText as a null-terminated UTF-16
		/// string, both marshaled for the length of the call only.
		/// </summary>
		public com::HResultCode
		SetCommandText(
				[ In] com::t_com_call_ctx     call_ctx,
				[ In] Guid                    guidDialect,
				[ In] string                  commandText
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
						ret_code = m_ICommandText__SetCommandText(
								DangerousGetHandle(),
								guidDialect,
								commandText);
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
			// All four delegates are cleared, including both views of the Execute slot, before the
			// base class releases the pointer.
			m_ICommand__Cancel = null;
			m_ICommand__Execute = null;
			m_ICommand__Execute_NoRowsAffected = null;
			m_ICommandText__SetCommandText = null;

			return (base.ReleaseHandle());
		}
	}
}
