/*
 * Wraps four OLE DB COM interfaces (IDBInfo, IDBInitialize, IDBPromptInitialize and IDBProperties)
 * as handle-owning classes that call straight through each object's vtable. A factory queries an
 * already wrapped component for the interface ID through vtable slot 0 (QueryInterface). It then
 * binds the interface's own slots to private delegates stored on the new wrapper. Each interface
 * method wrapper add-refs the handle, brackets the native call with the supplied call context's
 * EvBeforeCall and EvAfterCall, returns the raw HRESULT and drops the handle ref. Releasing the
 * handle clears the bound delegates.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

using fendevio.lib.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;

namespace fendevio.lib.oledb
{
	/// <summary>
	/// Handle wrapper for IDBInfo. The two delegate fields are filled only by From or Clone, so an
	/// instance is callable only after one of those succeeded.
	/// </summary>
	public sealed class IDBInfo : t_com_ptr_wrapper
	{
		/// <summary>
		/// Vtable slot indices: IUnknown occupies slots 0–2, so the interface's own methods start
		/// at 3 in declaration order.
		/// </summary>
		const uint InterfaceMethodIdx_QueryInterface = 0;
		const uint InterfaceMethodIdx_AddRef = 1;
		const uint InterfaceMethodIdx_Release = 2;
		const uint InterfaceMethodIdx_GetKeywords = 3;
		const uint InterfaceMethodIdx_GetLiteralInfo = 4;

		/// <summary>
		/// Delegates bound to the native vtable entries; null until binding and again after
		/// ReleaseHandle.
		/// </summary>
		private IDBInfo__GetKeywords m_IDBInfo__GetKeywords;
		private IDBInfo__GetLiteralInfo m_IDBInfo__GetLiteralInfo;

		/// <summary>
		/// QueryInterface delegate whose out parameter is typed as this wrapper, so the marshaler
		/// builds the wrapper around the returned pointer itself.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IUnknown__QueryInterface([In] IntPtr pThis, [In] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IDBInfo ppInterface);

		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IDBInfo__GetKeywords([In] IntPtr pThis, out IntPtr ppwszKeywords);
		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IDBInfo__GetLiteralInfo([In] IntPtr pThis, [In] UInt32 cLiterals, [In] IntPtr rgLiterals, out UInt32 pcLiteralInfo, out IntPtr prgLiteralInfo, out IntPtr ppCharBuffer);

		/// <summary>
		/// Private parameterless constructor, used by Clone and by the marshaler when it creates
		/// the wrapper for QueryInterface's out parameter.
		/// </summary>
		private IDBInfo() : base() { }

		/// <summary>
		/// Keeps Component add-ref'd for the whole of From so its raw pointer stays valid while it
		/// is queried and bound; the handle ref is dropped in the finally only if the add-ref
		/// succeeded.
		/// </summary>
		public static IDBInfo FromComponent(fendevio.lib.com.t_com_ptr_wrapper Component, out fendevio.lib.com.HResultCode outErrorCode)
		{
			fendevio.lib.com.HResultCode result_EC = HResultCode.S_OK;
			IDBInfo result_Interface = null;

			bool sessionRolledBack = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				Component.DangerousAddRef(ref sessionRolledBack);
				IDBInfo.From(Component.DangerousGetHandle(), out result_EC, out result_Interface);
			}
			finally { if (sessionRolledBack) Component.DangerousRelease(); }

			outErrorCode = result_EC;
			return result_Interface;
		}
		/// <summary>
		/// Works from a raw COM pointer. outErrorCode carries QueryInterface's HRESULT, and on
		/// failure or an invalid handle no methods are bound, so callers must check it before using
		/// the result.
		/// </summary>
		public static void From(IntPtr pComPtr, out fendevio.lib.com.HResultCode outErrorCode, out IDBInfo result_Interface)
		{
			fendevio.lib.com.HResultCode result_EC = HResultCode.S_OK;
			result_Interface = null;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// Binds slot 0 of the source object's vtable to call QueryInterface for
				// IID_IDBInfo.
				var binder = new t_com_vtbl_binder(pComPtr);
				var fnQueryInterface = binder.BindToMethod<IUnknown__QueryInterface>(IDBInfo.InterfaceMethodIdx_QueryInterface);
				RuntimeHelpers.PrepareConstrainedRegions();
				// The native call runs inside a constrained finally so it cannot be cut off
				// between returning the new pointer and storing it in result_Interface, which
				// would leak the reference.
				try { } finally { result_EC = fnQueryInterface(pComPtr, StdOleDbIID.IID_IDBInfo, out result_Interface); }
				// Binding reads the new object's vtable, so it happens only when the query
				// succeeded and produced a usable handle.
				if (!result_EC.failed() && (result_Interface.IsInvalid == false))
				{
					var binder_Out = new t_com_vtbl_binder(result_Interface);
					binder_Out.BindToMethod<IDBInfo__GetKeywords>(IDBInfo.InterfaceMethodIdx_GetKeywords, out result_Interface.m_IDBInfo__GetKeywords);
					binder_Out.BindToMethod<IDBInfo__GetLiteralInfo>(IDBInfo.InterfaceMethodIdx_GetLiteralInfo, out result_Interface.m_IDBInfo__GetLiteralInfo);
				}
			}
			catch { fendevio.lib.structure.DisposeUtils.Exec(System.Threading.Interlocked.Exchange(ref result_Interface, null)); throw; }

			outErrorCode = result_EC;
		}
		/// <summary>
		/// Makes a second wrapper over the same COM pointer, reusing the already bound delegates
		/// instead of querying again.
		/// </summary>
		public IDBInfo Clone()
		{
			IDBInfo result;

			bool sessionRolledBack = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// Holds a ref on this handle so it cannot be released while its pointer and
				// delegates are copied.
				this.DangerousAddRef(ref sessionRolledBack);
				result = new IDBInfo();

				result.ConstructorCode_SetComPointer(this.DangerousGetHandle());

				// Delegates are copied rather than re-bound; both wrappers share one vtable.
				result.m_IDBInfo__GetKeywords = this.m_IDBInfo__GetKeywords;
				result.m_IDBInfo__GetLiteralInfo = this.m_IDBInfo__GetLiteralInfo;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }

			return result;
		}

		/// <summary>
		/// ppwszKeywords receives whatever pointer the native GetKeywords writes; this wrapper does
		/// not free it.
		/// </summary>
		public fendevio.lib.com.HResultCode GetKeywords(t_com_call_ctx call_ctx, out IntPtr ppwszKeywords)
		{
			bool sessionRolledBack = false;
			// Default reported to EvAfterCall (and returned) if the native call throws before
			// assigning a result, e.g. E_UNEXPECTED when the delegate itself fails.
			HResultCode callResultCode = HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// The ref taken here keeps the handle from being released by another thread during
				// the native call; the outer finally undoes it only if it was taken.
				this.DangerousAddRef(ref sessionRolledBack);
				RuntimeHelpers.PrepareConstrainedRegions();
				try { }
				finally
				{
					// Event hooks run inside the constrained finally; EvAfterCall sits in its own
					// finally so it always pairs with EvBeforeCall, even when the native call
					// throws.
					call_ctx.EvBeforeCall();
					try
					{
						callResultCode = this.m_IDBInfo__GetKeywords(this.DangerousGetHandle(), out ppwszKeywords);
					}
					finally { call_ctx.EvAfterCall(callResultCode); }
				}

				return callResultCode;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }
		}
		/// <summary>
		/// Forwards the caller's literal array and count unchanged; the three out values are
		/// whatever the native method returns.
		/// </summary>
		public fendevio.lib.com.HResultCode GetLiteralInfo(t_com_call_ctx call_ctx, UInt32 cLiterals, IntPtr rgLiterals, out UInt32 pcLiteralInfo, out IntPtr prgLiteralInfo, out IntPtr ppCharBuffer)
		{
			bool sessionRolledBack = false;
			HResultCode callResultCode = HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				this.DangerousAddRef(ref sessionRolledBack);
				RuntimeHelpers.PrepareConstrainedRegions();
				try { }
				finally
				{
					call_ctx.EvBeforeCall();
					try
					{
						callResultCode = this.m_IDBInfo__GetLiteralInfo(this.DangerousGetHandle(), cLiterals, rgLiterals, out pcLiteralInfo, out prgLiteralInfo, out ppCharBuffer);
					}
					finally { call_ctx.EvAfterCall(callResultCode); }
				}

				return callResultCode;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }
		}

		/// <summary>
		/// Clears the bound delegates so none survive the handle's release, then returns the base
		/// class's result.
		/// </summary>
		protected override bool ReleaseHandle()
		{
			this.m_IDBInfo__GetKeywords = null;
			this.m_IDBInfo__GetLiteralInfo = null;

			return base.ReleaseHandle();
		}
	}
}
namespace fendevio.lib.oledb
{
	/// <summary>
	/// Handle wrapper for IDBInitialize, bound the same way as IDBInfo but obtained only through
	/// FromComponent.
	/// </summary>
	public sealed class IDBInitialize : t_com_ptr_wrapper
	{
		const uint InterfaceMethodIdx_QueryInterface = 0;
		const uint InterfaceMethodIdx_AddRef = 1;
		const uint InterfaceMethodIdx_Release = 2;
		const uint InterfaceMethodIdx_Initialize = 3;
		const uint InterfaceMethodIdx_Uninitialize = 4;

		private IDBInitialize__Initialize m_IDBInitialize__Initialize;
		private IDBInitialize__Uninitialize m_IDBInitialize__Uninitialize;

		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IUnknown__QueryInterface([In] IntPtr pThis, [In] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IDBInitialize ppInterface);

		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IDBInitialize__Initialize([In] IntPtr pThis);
		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IDBInitialize__Uninitialize([In] IntPtr pThis);

		private IDBInitialize() : base() { }

		/// <summary>
		/// Unlike IDBInfo, the ref on Component is dropped as soon as QueryInterface returns;
		/// binding then uses only the new wrapper, which holds its own pointer.
		/// </summary>
		public static IDBInitialize FromComponent(fendevio.lib.com.t_com_ptr_wrapper Component, out fendevio.lib.com.HResultCode outErrorCode)
		{
			fendevio.lib.com.HResultCode result_EC = HResultCode.S_OK;
			IDBInitialize result_Interface = null;

			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				bool sessionRolledBack = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					// Add-ref first so Component's handle stays valid while its vtable is read and
					// QueryInterface runs.
					Component.DangerousAddRef(ref sessionRolledBack);
					var binder = new t_com_vtbl_binder(Component);
					var fnQueryInterface = binder.BindToMethod<IUnknown__QueryInterface>(IDBInitialize.InterfaceMethodIdx_QueryInterface);
					RuntimeHelpers.PrepareConstrainedRegions();
					// Constrained finally makes the call and the store into result_Interface
					// happen together, so the returned reference is always owned by a wrapper.
					try { } finally { result_EC = fnQueryInterface(Component.DangerousGetHandle(), StdOleDbIID.IID_IDBInitialize, out result_Interface); }
				}
				finally { if (sessionRolledBack) Component.DangerousRelease(); }
				// Nothing is bound after a failed HRESULT or an invalid handle, so callers check
				// outErrorCode first.
				if (!result_EC.failed() && (result_Interface.IsInvalid == false))
				{
					var binder_Out = new t_com_vtbl_binder(result_Interface);
					binder_Out.BindToMethod<IDBInitialize__Initialize>(IDBInitialize.InterfaceMethodIdx_Initialize, out result_Interface.m_IDBInitialize__Initialize);
					binder_Out.BindToMethod<IDBInitialize__Uninitialize>(IDBInitialize.InterfaceMethodIdx_Uninitialize, out result_Interface.m_IDBInitialize__Uninitialize);
				}
			}
			catch { fendevio.lib.structure.DisposeUtils.Exec(result_Interface); throw; }

			outErrorCode = result_EC;
			return result_Interface;
		}
		/// <summary>
		/// Copies the pointer and both bound delegates under a temporary ref on this handle, as
		/// IDBInfo.Clone does.
		/// </summary>
		public IDBInitialize Clone()
		{
			IDBInitialize result;

			bool sessionRolledBack = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				this.DangerousAddRef(ref sessionRolledBack);
				result = new IDBInitialize();

				result.ConstructorCode_SetComPointer(this.DangerousGetHandle());

				result.m_IDBInitialize__Initialize = this.m_IDBInitialize__Initialize;
				result.m_IDBInitialize__Uninitialize = this.m_IDBInitialize__Uninitialize;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }

			return result;
		}

		/// <summary>
		/// If the native call throws before returning, EvAfterCall and the caller both see the
		/// initial code E_NOINTERFACE.
		/// </summary>
		public fendevio.lib.com.HResultCode Initialize(t_com_call_ctx call_ctx)
		{
			bool sessionRolledBack = false;
			// This default differs from the E_UNEXPECTED used by the other wrappers here.
			HResultCode callResultCode = HResultCode.E_NOINTERFACE;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				this.DangerousAddRef(ref sessionRolledBack);
				RuntimeHelpers.PrepareConstrainedRegions();
				try { }
				finally
				{
					call_ctx.EvBeforeCall();
					try
					{
						callResultCode = this.m_IDBInitialize__Initialize(this.DangerousGetHandle());
					}
					finally { call_ctx.EvAfterCall(callResultCode); }
				}

				return callResultCode;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }
		}
		/// <summary>
		/// Same call bracket as Initialize, with E_UNEXPECTED reported if the native call throws.
		/// </summary>
		public fendevio.lib.com.HResultCode Uninitialize(t_com_call_ctx call_ctx)
		{
			bool sessionRolledBack = false;
			HResultCode callResultCode = HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				this.DangerousAddRef(ref sessionRolledBack);
				RuntimeHelpers.PrepareConstrainedRegions();
				try { }
				finally
				{
					call_ctx.EvBeforeCall();
					try
					{
						callResultCode = this.m_IDBInitialize__Uninitialize(this.DangerousGetHandle());
					}
					finally { call_ctx.EvAfterCall(callResultCode); }
				}

				return callResultCode;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }
		}

		/// <summary>
		/// Nulls both delegates before handing release to the base class.
		/// </summary>
		protected override bool ReleaseHandle()
		{
			this.m_IDBInitialize__Initialize = null;
			this.m_IDBInitialize__Uninitialize = null;

			return base.ReleaseHandle();
		}
	}
}
namespace fendevio.lib.oledb
{
	/// <summary>
	/// Handle wrapper for IDBPromptInitialize; only the PromptDataSource slot is bound, and the
	/// class has no Clone.
	/// </summary>
	public sealed class IDBPromptInitialize : t_com_ptr_wrapper
	{
		const uint InterfaceMethodIdx_QueryInterface = 0;
		const uint InterfaceMethodIdx_AddRef = 1;
		const uint InterfaceMethodIdx_Release = 2;
		const uint InterfaceMethodIdx_PromptDataSource = 3;
		const uint InterfaceMethodIdx_PromptFileName = 4;

		/// <summary>
		/// Only delegate field; slot 4 has an index constant but no delegate here.
		/// </summary>
		private IDBPromptInitialize__PromptDataSource m_IDBPromptInitialize__PromptDataSource;

		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IUnknown__QueryInterface([In] IntPtr pThis, [In] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IDBPromptInitialize ppInterface);

		/// <summary>
		/// The data source pointer is passed by reference in both directions, so the caller's
		/// t_com_ptr value goes in and the native result comes back in the same variable.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IDBPromptInitialize__PromptDataSource([In] IntPtr pThis, [In] IntPtr pUnkOuter, [In] IntPtr hWndParent, [In] UInt32 dwPromptOptions, [In] UInt32 cSourceTypeFilter, [In] IntPtr rgSourceTypeFilter, [In] [MarshalAs(UnmanagedType.LPWStr)] String pwszszzProviderFilter, [In] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, [In, Out] ref t_com_ptr ppDataSource);

		private IDBPromptInitialize() : base() { }

		/// <summary>
		/// Same query-then-bind sequence as IDBInitialize.FromComponent, but the catch disposes the
		/// wrapper directly after a null check.
		/// </summary>
		public static IDBPromptInitialize FromComponent(fendevio.lib.com.t_com_ptr_wrapper Component, out fendevio.lib.com.HResultCode outErrorCode)
		{
			fendevio.lib.com.HResultCode result_EC = HResultCode.S_OK;
			IDBPromptInitialize result_Interface = null;

			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				bool sessionRolledBack = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					Component.DangerousAddRef(ref sessionRolledBack);
					var binder = new t_com_vtbl_binder(Component);
					var fnQueryInterface = binder.BindToMethod<IUnknown__QueryInterface>(IDBPromptInitialize.InterfaceMethodIdx_QueryInterface);
					RuntimeHelpers.PrepareConstrainedRegions();
					try { } finally { result_EC = fnQueryInterface(Component.DangerousGetHandle(), StdOleDbIID.IID_IDBPromptInitialize, out result_Interface); }
				}
				finally { if (sessionRolledBack) Component.DangerousRelease(); }
				// Binds only slot 3 when the query succeeded and the handle is valid.
				if (!result_EC.failed() && (result_Interface.IsInvalid == false))
				{
					var binder_Out = new t_com_vtbl_binder(result_Interface);
					binder_Out.BindToMethod<IDBPromptInitialize__PromptDataSource>(IDBPromptInitialize.InterfaceMethodIdx_PromptDataSource, out result_Interface.m_IDBPromptInitialize__PromptDataSource);
				}
			}
			catch { if (result_Interface != null) result_Interface.Dispose(); throw; }

			outErrorCode = result_EC;
			return result_Interface;
		}
		/// <summary>
		/// Exposes only the parent window and prompt options; every other native argument is fixed.
		/// </summary>
		public fendevio.lib.com.HResultCode PromptDataSource(t_com_call_ctx call_ctx, IntPtr hwndParent, DBPROMPTOPTIONSENUM dwPromptOptions, ref t_com_ptr ppDataSource)
		{
			bool sessionRolledBack = false;
			HResultCode callResultCode = HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				this.DangerousAddRef(ref sessionRolledBack);
				RuntimeHelpers.PrepareConstrainedRegions();
				try { }
				finally
				{
					call_ctx.EvBeforeCall();
					try
					{
						// Fixed arguments: no aggregating outer object, zero source type filters
						// with a null array, no provider filter, and IID_IUnknown as the requested
						// interface. The options enum is cast to its 32-bit value.
						callResultCode = this.m_IDBPromptInitialize__PromptDataSource(this.DangerousGetHandle(), IntPtr.Zero, hwndParent, (UInt32)dwPromptOptions, 0, IntPtr.Zero, null, StdComIID.IID_IUnknown, ref ppDataSource);
					}
					finally { call_ctx.EvAfterCall(callResultCode); }
				}

				return callResultCode;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }
		}

		/// <summary>
		/// Clears the single bound delegate, then defers to the base release.
		/// </summary>
		protected override bool ReleaseHandle()
		{
			this.m_IDBPromptInitialize__PromptDataSource = null;

			return base.ReleaseHandle();
		}
	}
}
namespace fendevio.lib.oledb
{
	/// <summary>
	/// Handle wrapper for IDBProperties with three bound methods: get properties, get property info
	/// and set properties.
	/// </summary>
	public sealed class IDBProperties : t_com_ptr_wrapper
	{
		const uint InterfaceMethodIdx_QueryInterface = 0;
		const uint InterfaceMethodIdx_AddRef = 1;
		const uint InterfaceMethodIdx_Release = 2;
		const uint InterfaceMethodIdx_GetProperties = 3;
		const uint InterfaceMethodIdx_GetPropertyInfo = 4;
		/// <summary>
		/// Index 5 follows 3 and 4 in declaration order after the three IUnknown slots.
		/// </summary>
		const uint InterfaceMethodIdx_SetProperties = 5;

		private IDBProperties__GetProperties m_IDBProperties__GetProperties;
		private IDBProperties__GetPropertyInfo m_IDBProperties__GetPropertyInfo;
		private IDBProperties__SetProperties m_IDBProperties__SetProperties;

		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IUnknown__QueryInterface([In] IntPtr pThis, [In] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IDBProperties ppInterface);

		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IDBProperties__GetProperties([In] IntPtr pThis, [In] UInt32 cPropertyIDSets, [In] IntPtr rgPropertyIDSets, out UInt32 pcPropertySets, out IntPtr prgPropertySets);
		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IDBProperties__GetPropertyInfo([In] IntPtr pThis, [In] UInt32 cPropertyIDSets, [In] IntPtr rgPropertyIDSets, out UInt32 pcPropertyInfoSets, out IntPtr prgPropertyInfoSets, out IntPtr ppDescBuffer);
		[SuppressUnmanagedCodeSecurity]
		delegate HResultCode IDBProperties__SetProperties([In] IntPtr pThis, [In] UInt32 cPropertySets, [In] IntPtr rgPropertySets);

		private IDBProperties() : base() { }

		/// <summary>
		/// Same pattern as IDBInitialize.FromComponent: Component is add-ref'd only for the
		/// QueryInterface call, then the three slots are bound on the new wrapper.
		/// </summary>
		public static IDBProperties FromComponent(fendevio.lib.com.t_com_ptr_wrapper Component, out fendevio.lib.com.HResultCode outErrorCode)
		{
			fendevio.lib.com.HResultCode result_EC = HResultCode.S_OK;
			IDBProperties result_Interface = null;

			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				bool sessionRolledBack = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					Component.DangerousAddRef(ref sessionRolledBack);
					var binder = new t_com_vtbl_binder(Component);
					var fnQueryInterface = binder.BindToMethod<IUnknown__QueryInterface>(IDBProperties.InterfaceMethodIdx_QueryInterface);
					RuntimeHelpers.PrepareConstrainedRegions();
					try { } finally { result_EC = fnQueryInterface(Component.DangerousGetHandle(), StdOleDbIID.IID_IDBProperties, out result_Interface); }
				}
				finally { if (sessionRolledBack) Component.DangerousRelease(); }
				// All three delegates are bound together, so after a successful query either all
				// are set or an exception went to the catch and disposed the wrapper.
				if (!result_EC.failed() && (result_Interface.IsInvalid == false))
				{
					var binder_Out = new t_com_vtbl_binder(result_Interface);
					binder_Out.BindToMethod<IDBProperties__GetProperties>(IDBProperties.InterfaceMethodIdx_GetProperties, out result_Interface.m_IDBProperties__GetProperties);
					binder_Out.BindToMethod<IDBProperties__GetPropertyInfo>(IDBProperties.InterfaceMethodIdx_GetPropertyInfo, out result_Interface.m_IDBProperties__GetPropertyInfo);
					binder_Out.BindToMethod<IDBProperties__SetProperties>(IDBProperties.InterfaceMethodIdx_SetProperties, out result_Interface.m_IDBProperties__SetProperties);
				}
			}
			catch { fendevio.lib.structure.DisposeUtils.Exec(result_Interface); throw; }

			outErrorCode = result_EC;
			return result_Interface;
		}
		/// <summary>
		/// Copies all three delegates, so the clone needs no further QueryInterface or binding.
		/// </summary>
		public IDBProperties Clone()
		{
			IDBProperties result;

			bool sessionRolledBack = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				this.DangerousAddRef(ref sessionRolledBack);
				result = new IDBProperties();

				result.ConstructorCode_SetComPointer(this.DangerousGetHandle());

				result.m_IDBProperties__GetProperties = this.m_IDBProperties__GetProperties;
				result.m_IDBProperties__GetPropertyInfo = this.m_IDBProperties__GetPropertyInfo;
				result.m_IDBProperties__SetProperties = this.m_IDBProperties__SetProperties;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }

			return result;
		}

		/// <summary>
		/// Passes the caller's property ID set count and array through; the returned count and
		/// array pointer are left for the caller to handle.
		/// </summary>
		public fendevio.lib.com.HResultCode GetProperties(t_com_call_ctx call_ctx, UInt32 cPropertyIDSets, IntPtr rgPropertyIDSets, out UInt32 pcPropertySets, out IntPtr prgPropertySets)
		{
			bool sessionRolledBack = false;
			HResultCode callResultCode = HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				this.DangerousAddRef(ref sessionRolledBack);
				RuntimeHelpers.PrepareConstrainedRegions();
				try { }
				finally
				{
					call_ctx.EvBeforeCall();
					try
					{
						callResultCode = this.m_IDBProperties__GetProperties(this.DangerousGetHandle(), cPropertyIDSets, rgPropertyIDSets, out pcPropertySets, out prgPropertySets);
					}
					finally { call_ctx.EvAfterCall(callResultCode); }
				}

				return callResultCode;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }
		}
		/// <summary>
		/// Like GetProperties but also returns a description buffer pointer from the native call,
		/// untouched here.
		/// </summary>
		public fendevio.lib.com.HResultCode GetPropertyInfo(t_com_call_ctx call_ctx, UInt32 cPropertyIDSets, IntPtr rgPropertyIDSets, out UInt32 pcPropertyInfoSets, out IntPtr prgPropertyInfoSets, out IntPtr ppDescBuffer)
		{
			bool sessionRolledBack = false;
			HResultCode callResultCode = HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				this.DangerousAddRef(ref sessionRolledBack);
				RuntimeHelpers.PrepareConstrainedRegions();
				try { }
				finally
				{
					call_ctx.EvBeforeCall();
					try
					{
						callResultCode = this.m_IDBProperties__GetPropertyInfo(this.DangerousGetHandle(), cPropertyIDSets, rgPropertyIDSets, out pcPropertyInfoSets, out prgPropertyInfoSets, out ppDescBuffer);
					}
					finally { call_ctx.EvAfterCall(callResultCode); }
				}

				return callResultCode;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }
		}
		/// <summary>
		/// Hands the caller's property set count and array to the native SetProperties and returns
		/// its HRESULT unchanged.
		/// </summary>
		public fendevio.lib.com.HResultCode SetProperties(t_com_call_ctx call_ctx, UInt32 cPropertySets, IntPtr rgPropertySets)
		{
			bool sessionRolledBack = false;
			HResultCode callResultCode = HResultCode.E_UNEXPECTED;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				this.DangerousAddRef(ref sessionRolledBack);
				RuntimeHelpers.PrepareConstrainedRegions();
				try { }
				finally
				{
					call_ctx.EvBeforeCall();
					try
					{
						callResultCode = this.m_IDBProperties__SetProperties(this.DangerousGetHandle(), cPropertySets, rgPropertySets);
					}
					finally { call_ctx.EvAfterCall(callResultCode); }
				}

				return callResultCode;
			}
			finally { if (sessionRolledBack) this.DangerousRelease(); }
		}

		/// <summary>
		/// Nulls all three delegates before the base class releases the handle.
		/// </summary>
		protected override bool ReleaseHandle()
		{
			this.m_IDBProperties__GetProperties = null;
			this.m_IDBProperties__GetPropertyInfo = null;
			this.m_IDBProperties__SetProperties = null;

			return base.ReleaseHandle();
		}
	}
}
