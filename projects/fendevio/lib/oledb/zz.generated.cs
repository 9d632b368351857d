using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using S = System;
using static System.Runtime.CompilerServices.RuntimeHelpers;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.structure;

// ReSharper disable RedundantUsingDirective
// ReSharper disable RedundantTypeDeclarationBody
// ReSharper disable InconsistentNaming
#pragma warning disable 168, 169, 649, 1591

/*
 * This file contains automatically generated code. Do not edit it manually! 
 */

namespace fendevio.lib.oledb {
	/// <summary>
	///  Generated from IDL definition of interface IDBSchemaRowset
	/// </summary>
	public sealed class IDBSchemaRowset : t_com_ptr_wrapper {
		private IDBSchemaRowset() { }

		private const uint InterfaceMethodIdx_QueryInterface = 0u;
		private const uint InterfaceMethodIdx_AddRef = 1u;
		private const uint InterfaceMethodIdx_Release = 2u;
		private const uint InterfaceMethodIdx_GetRowset = 3u;
		private const uint InterfaceMethodIdx_GetSchemas = 4u;

		public static IDBSchemaRowset FromComponent(
			t_com_ptr_wrapper Component
			, out HResultCode outErrorCode
		) {
			var __retval = HResultCode.S_OK;
			var T = default(IDBSchemaRowset);
			PrepareConstrainedRegions(); try {
				var __should_release = false;
				PrepareConstrainedRegions(); try {
					Component.DangerousAddRef(ref __should_release);
					var binder = new t_com_vtbl_binder(Component);
					var queryInterface = binder.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);
					PrepareConstrainedRegions(); try {
					} finally {
						__retval = queryInterface(Component.DangerousGetHandle(), StdOleDbIID.IID_IDBSchemaRowset, out T);
					}
				} finally {
					if(__should_release) {
						Component.DangerousRelease();
					}
				}

				if(!__retval.failed() && !T.IsInvalid) {
					var binder = new t_com_vtbl_binder(T);
					binder.BindToMethod<IDBSchemaRowset__GetRowset>(InterfaceMethodIdx_GetRowset, out T.m_IDBSchemaRowset__GetRowset);
					binder.BindToMethod<IDBSchemaRowset__GetSchemas>(InterfaceMethodIdx_GetSchemas, out T.m_IDBSchemaRowset__GetSchemas);
				}
			} catch { DisposeUtils.Exec(T); throw; }
			outErrorCode = __retval;
			return T;
		}


		///<summary>Generated from "virtual HRESULT STDMETHODCALLTYPE GetRowset(IUnknown *pUnkOuter, REFGUID rguidSchema, ULONG cRestrictions, const VARIANT rgRestrictions[], REFIID riid, ULONG cPropertySets, DBPROPSET rgPropertySets[], IUnknown **ppRowset) = 0""</summary>
		public HResultCode GetRowset(
			t_com_call_ctx call_ctx
			, System.Guid rguidSchema
			, object[] rgRestrictions
			, uint cProperties
			, IntPtr rgProperties
			, out t_com_ptr ppRowset
		) {
			if(rgRestrictions?.Length == 0) {
				rgRestrictions = null;
			}

			var __should_release = false;
			var __retval = HResultCode.E_UNEXPECTED;
			PrepareConstrainedRegions(); try {
				DangerousAddRef(ref __should_release);
				PrepareConstrainedRegions(); try {
				} finally {
					call_ctx.EvBeforeCall(); try {
						__retval = m_IDBSchemaRowset__GetRowset(DangerousGetHandle(), IntPtr.Zero, rguidSchema, (uint)(rgRestrictions == null ? 0 : rgRestrictions.Length), rgRestrictions, StdComIID.IID_IUnknown, cProperties, rgProperties, out ppRowset);
					} finally {
						call_ctx.EvAfterCall(__retval);
					}
				}
			} finally {
				if(__should_release) {
					DangerousRelease();
				}
			}
			return __retval;
		}

		///<summary>Generated from "virtual HRESULT STDMETHODCALLTYPE GetSchemas(ULONG *pcSchemas, GUID **prgSchemas, ULONG **prgRestrictionSupport) = 0""</summary>
		public HResultCode GetSchemas(
			t_com_call_ctx call_ctx
			, out uint pcSchemas
			, out IntPtr prgSchemas
			, out IntPtr prgRestrictionSupport
		) {
			var __should_release = false;
			var __retval = HResultCode.E_UNEXPECTED;
			PrepareConstrainedRegions(); try {
				DangerousAddRef(ref __should_release);
				PrepareConstrainedRegions(); try {
				} finally {
					call_ctx.EvBeforeCall(); try {
						__retval = m_IDBSchemaRowset__GetSchemas(DangerousGetHandle(), out pcSchemas, out prgSchemas, out prgRestrictionSupport);
					} finally {
						call_ctx.EvAfterCall(__retval);
					}
				}
			} finally {
				if(__should_release) {
					DangerousRelease();
				}
			}
			return __retval;
		}

		private IDBSchemaRowset__GetRowset m_IDBSchemaRowset__GetRowset;
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IDBSchemaRowset__GetRowset(
			[In] IntPtr pThis
			, [In] IntPtr pUnkOuter
			, [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid rguidSchema
			, [In] uint cRestrictions
			, [In, MarshalAs(UnmanagedType.LPArray)] object[] rgRestrictions
			, [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid
			, [In] uint cPropertySets
			, [In] IntPtr rgPropertySets
			, out t_com_ptr ppRowset
		);
		private IDBSchemaRowset__GetSchemas m_IDBSchemaRowset__GetSchemas;
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IDBSchemaRowset__GetSchemas(
			[In] IntPtr pThis
			, out uint pcSchemas
			, out IntPtr prgSchemas
			, out IntPtr prgRestrictionSupport
		);
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IUnknown__QueryInterface( [In] IntPtr pThis, [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, out IDBSchemaRowset ppInterface );

		protected override bool ReleaseHandle() {
			m_IDBSchemaRowset__GetRowset = null;
			m_IDBSchemaRowset__GetSchemas = null;
			return base.ReleaseHandle();
		}
	} // IDBSchemaRowset

	/// <summary>
	/// Generated from IDL definition of interface IErrorRecords
	///</summary>
	public sealed class IErrorRecords: t_com_ptr_wrapper {
		private IErrorRecords() { }
		private IErrorRecords(IErrorRecords x) {
			var __should_release = false;
			PrepareConstrainedRegions(); try {
				x.DangerousAddRef(ref __should_release);
				ConstructorCode_SetComPointer(x.handle);
				m_IErrorRecords__GetBasicErrorInfo = x.m_IErrorRecords__GetBasicErrorInfo;
				m_IErrorRecords__GetCustomErrorObject = x.m_IErrorRecords__GetCustomErrorObject;
				m_IErrorRecords__GetErrorInfo = x.m_IErrorRecords__GetErrorInfo;
				m_IErrorRecords__GetRecordCount = x.m_IErrorRecords__GetRecordCount;
			} finally {
				if(__should_release) {
					x.DangerousRelease();
				}
			}
		}

		private const uint InterfaceMethodIdx_QueryInterface = 0u;
		private const uint InterfaceMethodIdx_AddRef = 1u;
		private const uint InterfaceMethodIdx_Release = 2u;
		private const uint InterfaceMethodIdx_AddErrorRecord = 3u;
		private const uint InterfaceMethodIdx_GetBasicErrorInfo = 4u;
		private const uint InterfaceMethodIdx_GetCustomErrorObject = 5u;
		private const uint InterfaceMethodIdx_GetErrorInfo = 6u;
		private const uint InterfaceMethodIdx_GetErrorParameters = 7u;
		private const uint InterfaceMethodIdx_GetRecordCount = 8u;

		public static IErrorRecords FromComponent(
			t_com_ptr_wrapper Component
			, out HResultCode outErrorCode
		) {
			var __retval = HResultCode.S_OK;
			var T = default(IErrorRecords);
			PrepareConstrainedRegions(); try {
				var __should_release = false;
				PrepareConstrainedRegions(); try {
					Component.DangerousAddRef(ref __should_release);
					var binder = new t_com_vtbl_binder(Component);
					var queryInterface = binder.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);
					PrepareConstrainedRegions(); try {
					} finally {
						__retval = queryInterface(Component.DangerousGetHandle(), StdOleDbIID.IID_IErrorRecords, out T);
					}
				} finally {
					if(__should_release) {
						Component.DangerousRelease();
					}
				}

				if(!__retval.failed() && !T.IsInvalid) {
					var binder = new t_com_vtbl_binder(T);
					binder.BindToMethod<IErrorRecords__GetBasicErrorInfo>(InterfaceMethodIdx_GetBasicErrorInfo, out T.m_IErrorRecords__GetBasicErrorInfo);
					binder.BindToMethod<IErrorRecords__GetCustomErrorObject>(InterfaceMethodIdx_GetCustomErrorObject, out T.m_IErrorRecords__GetCustomErrorObject);
					binder.BindToMethod<IErrorRecords__GetErrorInfo>(InterfaceMethodIdx_GetErrorInfo, out T.m_IErrorRecords__GetErrorInfo);
					binder.BindToMethod<IErrorRecords__GetRecordCount>(InterfaceMethodIdx_GetRecordCount, out T.m_IErrorRecords__GetRecordCount);
				}
			} catch { DisposeUtils.Exec(T); throw; }
			outErrorCode = __retval;
			return T;
		}

		public IErrorRecords ClonePointer() { return new IErrorRecords(this); }

		///<summary>Generated from "virtual HRESULT STDMETHODCALLTYPE GetBasicErrorInfo(ULONG ulRecordNum, ERRORINFO *pErrorInfo) = 0""</summary>
		public HResultCode GetBasicErrorInfo(
			t_com_call_ctx call_ctx
			, uint ulRecordNum
			, out tagERRORINFO pErrorInfo
		) {
			var __should_release = false;
			var __retval = HResultCode.E_UNEXPECTED;
			PrepareConstrainedRegions(); try {
				DangerousAddRef(ref __should_release);
				using(var buf = new TDBBuffer((uint)DBStructProps.ERRORINFO.SizeOf)) {
					PrepareConstrainedRegions(); try {
					} finally {
						call_ctx.EvBeforeCall(); try {
							__retval = m_IErrorRecords__GetBasicErrorInfo(DangerousGetHandle(), ulRecordNum, buf.DangerousGetHandle());
						} finally {
							call_ctx.EvAfterCall(__retval);
						}
						tagERRORINFO.ReadFromNativeMemory(buf.DangerousGetHandle(), out pErrorInfo);
					}
				}
			} finally {
				if(__should_release) {
					DangerousRelease();
				}
			}
			return __retval;
		}

		///<summary>Generated from "virtual HRESULT STDMETHODCALLTYPE GetCustomErrorObject(ULONG ulRecordNum, REFIID riid, IUnknown **ppObject) = 0""</summary>
		public HResultCode GetCustomErrorObject(
			t_com_call_ctx call_ctx
			, uint ulRecordNum
			, out t_com_ptr ppObject
		) {
			var __should_release = false;
			var __retval = HResultCode.E_UNEXPECTED;
			PrepareConstrainedRegions(); try {
				DangerousAddRef(ref __should_release);
				PrepareConstrainedRegions(); try {
				} finally {
					call_ctx.EvBeforeCall(); try {
						__retval = m_IErrorRecords__GetCustomErrorObject(DangerousGetHandle(), ulRecordNum, StdComIID.IID_IUnknown, out ppObject);
					} finally {
						call_ctx.EvAfterCall(__retval);
					}
				}
			} finally {
				if(__should_release) {
					DangerousRelease();
				}
			}
			return __retval;
		}

		///<summary>Generated from "virtual HRESULT STDMETHODCALLTYPE GetErrorInfo(ULONG ulRecordNum, LCID lcid, IErrorInfo **ppErrorInfo) = 0""</summary>
		public HResultCode GetErrorInfo(
			t_com_call_ctx call_ctx
			, uint ulRecordNum
			, uint lcid
			, out t_com_ptr ppErrorInfo
		) {
			var __should_release = false;
			var __retval = HResultCode.E_UNEXPECTED;
			PrepareConstrainedRegions(); try {
				DangerousAddRef(ref __should_release);
				PrepareConstrainedRegions(); try {
				} finally {
					call_ctx.EvBeforeCall(); try {
						__retval = m_IErrorRecords__GetErrorInfo(DangerousGetHandle(), ulRecordNum, lcid, out ppErrorInfo);
					} finally {
						call_ctx.EvAfterCall(__retval);
					}
				}
			} finally {
				if(__should_release) {
					DangerousRelease();
				}
			}
			return __retval;
		}

		///<summary>Generated from "virtual HRESULT STDMETHODCALLTYPE GetRecordCount(ULONG *pcRecords) = 0""</summary>
		public HResultCode GetRecordCount(
			t_com_call_ctx call_ctx
			, out uint pcRecords
		) {
			var __should_release = false;
			var __retval = HResultCode.E_UNEXPECTED;
			PrepareConstrainedRegions(); try {
				DangerousAddRef(ref __should_release);
				PrepareConstrainedRegions(); try {
				} finally {
					call_ctx.EvBeforeCall(); try {
						__retval = m_IErrorRecords__GetRecordCount(DangerousGetHandle(), out pcRecords);
					} finally {
						call_ctx.EvAfterCall(__retval);
					}
				}
			} finally {
				if(__should_release) {
					DangerousRelease();
				}
			}
			return __retval;
		}

		private IErrorRecords__GetBasicErrorInfo m_IErrorRecords__GetBasicErrorInfo;
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IErrorRecords__GetBasicErrorInfo(
			[In] IntPtr pThis
			, [In] uint ulRecordNum
			, [In] IntPtr pErrorInfo
		);
		private IErrorRecords__GetCustomErrorObject m_IErrorRecords__GetCustomErrorObject;
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IErrorRecords__GetCustomErrorObject(
			[In] IntPtr pThis
			, [In] uint ulRecordNum
			, [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid
			, out t_com_ptr ppObject
		);
		private IErrorRecords__GetErrorInfo m_IErrorRecords__GetErrorInfo;
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IErrorRecords__GetErrorInfo(
			[In] IntPtr pThis
			, [In] uint ulRecordNum
			, [In] uint lcid
			, out t_com_ptr ppErrorInfo
		);
		private IErrorRecords__GetRecordCount m_IErrorRecords__GetRecordCount;
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IErrorRecords__GetRecordCount(
			[In] IntPtr pThis
			, out uint pcRecords
		);
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IUnknown__QueryInterface( [In] IntPtr pThis, [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, out IErrorRecords ppInterface );

		protected override bool ReleaseHandle() {
			m_IErrorRecords__GetBasicErrorInfo = null;
			m_IErrorRecords__GetCustomErrorObject = null;
			m_IErrorRecords__GetErrorInfo = null;
			m_IErrorRecords__GetRecordCount = null;
			return base.ReleaseHandle();
		}
	} // IErrorRecords

	/// <summary>
	/// Generated from IDL definition of interface IGetDataSource
	///</summary>
	public sealed class IGetDataSource : t_com_ptr_wrapper {
		private IGetDataSource() { }

		private const uint InterfaceMethodIdx_QueryInterface = 0u;
		private const uint InterfaceMethodIdx_AddRef = 1u;
		private const uint InterfaceMethodIdx_Release = 2u;
		private const uint InterfaceMethodIdx_GetDataSource = 3u;

		public static IGetDataSource FromComponent(
			t_com_ptr_wrapper Component
			, out HResultCode outErrorCode
		) {
			var __retval = HResultCode.S_OK;
			var T = default(IGetDataSource);
			PrepareConstrainedRegions(); try {
				var __should_release = false;
				PrepareConstrainedRegions(); try {
					Component.DangerousAddRef(ref __should_release);
					var binder = new t_com_vtbl_binder(Component);
					var queryInterface = binder.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);
					PrepareConstrainedRegions(); try {
					} finally {
						__retval = queryInterface(Component.DangerousGetHandle(), StdOleDbIID.IID_IGetDataSource, out T);
					}
				} finally {
					if(__should_release) {
						Component.DangerousRelease();
					}
				}

				if(!__retval.failed() && !T.IsInvalid) {
					var binder = new t_com_vtbl_binder(T);
					binder.BindToMethod<IGetDataSource__GetDataSource>(InterfaceMethodIdx_GetDataSource, out T.m_IGetDataSource__GetDataSource);
				}
			} catch { DisposeUtils.Exec(T); throw; }
			outErrorCode = __retval;
			return T;
		}


		///<summary>Generated from "virtual HRESULT STDMETHODCALLTYPE GetDataSource(REFIID riid, IUnknown **ppDataSource) = 0""</summary>
		public t_com_ptr GetDataSource(
			t_com_call_ctx call_ctx
		) {
			var ppDataSource = default(t_com_ptr);
			var __should_release = false;
			var __retval = HResultCode.E_UNEXPECTED;
			PrepareConstrainedRegions(); try {
				DangerousAddRef(ref __should_release);
				PrepareConstrainedRegions(); try {
				} finally {
					call_ctx.EvBeforeCall(); try {
						__retval = m_IGetDataSource__GetDataSource(DangerousGetHandle(), StdComIID.IID_IUnknown, out ppDataSource);
					} finally {
						call_ctx.EvAfterCall(__retval);
					}
				}
			} finally {
				if(__should_release) {
					DangerousRelease();
				}
			}
			return ppDataSource;
		}

		private IGetDataSource__GetDataSource m_IGetDataSource__GetDataSource;
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IGetDataSource__GetDataSource(
			[In] IntPtr pThis
			, [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid
			, out t_com_ptr ppDataSource
		);
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IUnknown__QueryInterface( [In] IntPtr pThis, [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, out IGetDataSource ppInterface );

		protected override bool ReleaseHandle() {
			m_IGetDataSource__GetDataSource = null;
			return base.ReleaseHandle();
		}
	} // IGetDataSource

	/// <summary>
	/// Generated from IDL definition of interface IBP_ISequentialStream_WideChar
	///</summary>
	public sealed class IBP_ISequentialStream_WideChar: t_com_ptr_wrapper {
		private IBP_ISequentialStream_WideChar() { }

		private const uint InterfaceMethodIdx_QueryInterface = 0u;
		private const uint InterfaceMethodIdx_AddRef = 1u;
		private const uint InterfaceMethodIdx_Release = 2u;
		private const uint InterfaceMethodIdx_Read = 3u;

		public static IBP_ISequentialStream_WideChar FromComponent(
			t_com_ptr_wrapper Component
			, out HResultCode outErrorCode
		) {
			var __retval = HResultCode.S_OK;
			var d = default(IBP_ISequentialStream_WideChar);
			var __should_release = false;
			PrepareConstrainedRegions(); try {
				Component.DangerousAddRef(ref __should_release);
				From(Component.DangerousGetHandle(), out __retval, out d);
			} finally {
				if(__should_release) {
					Component.DangerousRelease();
				}
			}

			outErrorCode = __retval;
			return d;
		}
		public static void From(
			IntPtr pComPtr
			, out HResultCode outErrorCode
			, out IBP_ISequentialStream_WideChar result_Interface
		) {
			var __retval = HResultCode.S_OK;
			result_Interface = null;
			PrepareConstrainedRegions(); try {
				var binder = new t_com_vtbl_binder(pComPtr);
				var queryInterface = binder.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);
				PrepareConstrainedRegions(); try {
				} finally {
					__retval = queryInterface(pComPtr, StdOleDbIID.IID_IBP_ISequentialStream_WideChar, out result_Interface);
				}

				if(!__retval.failed() && !result_Interface.IsInvalid) {
					var ncl_binder = new t_com_vtbl_binder(result_Interface);
					ncl_binder.BindToMethod<IBP_ISequentialStream_WideChar__Read>(InterfaceMethodIdx_Read, out result_Interface.m_IBP_ISequentialStream_WideChar__Read);
				}
			} catch { DisposeUtils.Exec(Interlocked.Exchange(ref result_Interface, null)); throw; }
			outErrorCode = __retval;
		}


		///<summary>Generated from "virtual HRESULT STDMETHODCALLTYPE Read(wchar_t *pchars, size_t cch, size_t *pcchRead) = 0""</summary>
		public HResultCode Read(
			t_com_call_ctx call_ctx
			, IntPtr pchars
			, nuint cch
			, out nuint pcchRead
		) {
			var __should_release = false;
			var __retval = HResultCode.E_UNEXPECTED;
			PrepareConstrainedRegions(); try {
				DangerousAddRef(ref __should_release);
				PrepareConstrainedRegions(); try {
				} finally {
					call_ctx.EvBeforeCall(); try {
						__retval = m_IBP_ISequentialStream_WideChar__Read(DangerousGetHandle(), pchars, cch, out pcchRead);
					} finally {
						call_ctx.EvAfterCall(__retval);
					}
				}
			} finally {
				if(__should_release) {
					DangerousRelease();
				}
			}
			return __retval;
		}

		private IBP_ISequentialStream_WideChar__Read m_IBP_ISequentialStream_WideChar__Read;
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IBP_ISequentialStream_WideChar__Read(
			[In] IntPtr pThis
			, [In] IntPtr pchars
			, [In] nuint cch
			, out nuint pcchRead
		);
		[SuppressUnmanagedCodeSecurity]
		private delegate HResultCode IUnknown__QueryInterface( [In] IntPtr pThis, [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, out IBP_ISequentialStream_WideChar ppInterface );

		protected override bool ReleaseHandle() {
			m_IBP_ISequentialStream_WideChar__Read = null;
			return base.ReleaseHandle();
		}
	} // IBP_ISequentialStream_WideChar

}
