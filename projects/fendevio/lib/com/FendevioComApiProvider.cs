/*
 * Loads two native libraries whose file names depend on the process pointer width, binds a fixed
 * set of their exported functions to delegates, and exposes each one as a public method of the
 * same name. The constructor does all loading and binding, so every delegate field is set before
 * any public method can run. A failed load or lookup raises an error and sends the half-built
 * object to disposal. Each public method calls its private Implementation__ counterpart between
 * Lock and UnLock on m_ComponentLifeManager. Disposal clears every delegate field. Module handles
 * live in a static cache that all instances share.
 */
using System;
using System.IO;
using System.Security;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using fendevio.lib.win32;

namespace fendevio.lib.com {
	// <DOM-ROOT name="XPK::ROOTS::OS::API::COM::UTILITY::PROVIDERS::FENDEVIO_COM_API"/>

	public sealed class FendevioComApiProvider : IDisposable, IComApiProvider, details.structure.Structure_IComponentLifeTerminator {
		#region tagDataForFendevioCom details

		/// <summary>
		/// Static name tables used by Helper__Init. The fields are assignable statics rather than
		/// readonly fields or properties, because they are passed by ref to Helper__Init.
		/// </summary>
		private static class tagDataForFendevioCom {
			/// <summary>
			/// Library file names used when IntPtr.Size is 4.
			/// </summary>
			public static tagDllNames DllNames_w32 = new tagDllNames {
				OLE32          = "fendevio.infrastructure.os.windows.ole32-v01_w32.dll",
				OLEAUT32       = "fendevio.infrastructure.os.windows.oleaut32-v01_w32.dll",
			};

			/// <summary>
			/// Library file names used when IntPtr.Size is 8. Only these file names differ between
			/// the two widths; EntryPointNames is shared by both.
			/// </summary>
			public static tagDllNames DllNames_w64 = new tagDllNames {
				OLE32          = "fendevio.infrastructure.os.windows.ole32-v01_w64.dll",
				OLEAUT32       = "fendevio.infrastructure.os.windows.oleaut32-v01_w64.dll",
			};

			/// <summary>
			/// Exported symbol names looked up with GetProcAddress. Each field here is bound to
			/// exactly one delegate field, except OLEAUT32__SysAllocStringLen, which is bound
			/// twice.
			/// </summary>
			public static tagEntryPointNames EntryPointNames = new tagEntryPointNames {
				OLE32__CoCreateInstance                      = "FENDEVIO_OS__CoCreateInstance", 
				OLE32__CLSIDFromProgID                       = "FENDEVIO_OS__CLSIDFromProgID", 
				OLE32__CLSIDFromString                       = "FENDEVIO_OS__CLSIDFromString", 
				OLE32__ProgIDFromCLSID                       = "FENDEVIO_OS__ProgIDFromCLSID", 
				OLE32__GetClassFile                          = "FENDEVIO_OS__GetClassFile", 
				OLE32__GetErrorInfo                          = "FENDEVIO_OS__GetErrorInfo", 
				OLE32__SetErrorInfo                          = "FENDEVIO_OS__SetErrorInfo",
				OLE32__CoTaskMemAlloc                        = "FENDEVIO_OS__CoTaskMemAlloc",
				OLE32__CoTaskMemFree                         = "FENDEVIO_OS__CoTaskMemFree",

				OLEAUT32__VariantClear                       = "FENDEVIO_OS__VariantClear",
				OLEAUT32__SafeArrayCreate                    = "FENDEVIO_OS__SafeArrayCreate",
				OLEAUT32__SafeArrayAllocDescriptor           = "FENDEVIO_OS__SafeArrayAllocDescriptor",
				OLEAUT32__SafeArrayAllocDescriptorEx         = "FENDEVIO_OS__SafeArrayAllocDescriptorEx",
				OLEAUT32__SafeArrayDestroyDescriptor         = "FENDEVIO_OS__SafeArrayDestroyDescriptor",
				OLEAUT32__SafeArrayDestroyData               = "FENDEVIO_OS__SafeArrayDestroyData",
				OLEAUT32__SafeArrayAllocData                 = "FENDEVIO_OS__SafeArrayAllocData",
				OLEAUT32__SafeArrayDestroy                   = "FENDEVIO_OS__SafeArrayDestroy",
				OLEAUT32__SafeArrayGetElemsize               = "FENDEVIO_OS__SafeArrayGetElemsize",
				OLEAUT32__SafeArrayGetVartype                = "FENDEVIO_OS__SafeArrayGetVartype",
				OLEAUT32__SafeArrayGetDim                    = "FENDEVIO_OS__SafeArrayGetDim",
				OLEAUT32__SafeArrayGetLBound                 = "FENDEVIO_OS__SafeArrayGetLBound",
				OLEAUT32__SafeArrayGetUBound                 = "FENDEVIO_OS__SafeArrayGetUBound",
				OLEAUT32__SafeArrayAccessData                = "FENDEVIO_OS__SafeArrayAccessData",
				OLEAUT32__SafeArrayUnaccessData              = "FENDEVIO_OS__SafeArrayUnaccessData",
				OLEAUT32__SysAllocStringLen                  = "FENDEVIO_OS__SysAllocStringLen",
				OLEAUT32__SysFreeString                      = "FENDEVIO_OS__SysFreeString",
			};
		}

		#endregion //class tagDataForFendevioCom

		#region tagDllNames

		/// <summary>
		/// Pair of file names, one per native library. Helper__BuildPath resolves each against the
		/// root directory before loading.
		/// </summary>
		private struct tagDllNames {
			public string OLE32;
			public string OLEAUT32;
		}

		#endregion
		#region tagEntryPointNames

		/// <summary>
		/// One export name for each bound function. Helper__Init__OLE32 reads the OLE32__ fields,
		/// and Helper__Init__OLEAUT32 reads the OLEAUT32__ fields.
		/// </summary>
		private struct tagEntryPointNames {
			public string OLE32__CoCreateInstance;
			public string OLE32__CLSIDFromProgID;
			public string OLE32__CLSIDFromString;
			public string OLE32__ProgIDFromCLSID;
			public string OLE32__GetClassFile;
			public string OLE32__GetErrorInfo;
			public string OLE32__SetErrorInfo;
			public string OLE32__CoTaskMemAlloc;
			public string OLE32__CoTaskMemFree;

			public string OLEAUT32__VariantClear;
			public string OLEAUT32__SafeArrayCreate;
			public string OLEAUT32__SafeArrayAllocDescriptor;
			public string OLEAUT32__SafeArrayAllocDescriptorEx;
			public string OLEAUT32__SafeArrayDestroyDescriptor;
			public string OLEAUT32__SafeArrayDestroyData;
			public string OLEAUT32__SafeArrayAllocData;
			public string OLEAUT32__SafeArrayDestroy;
			public string OLEAUT32__SafeArrayGetElemsize;
			public string OLEAUT32__SafeArrayGetVartype;
			public string OLEAUT32__SafeArrayGetDim;
			public string OLEAUT32__SafeArrayGetLBound;
			public string OLEAUT32__SafeArrayGetUBound;
			public string OLEAUT32__SafeArrayAccessData;
			public string OLEAUT32__SafeArrayUnaccessData;
			public string OLEAUT32__SysAllocStringLen;
			public string OLEAUT32__SysFreeString;
		}

		#endregion

		#region tagEntryPointTypes

		/// <summary>
		/// Delegate types that Marshal.GetDelegateForFunctionPointer uses to build callable
		/// wrappers around the raw export addresses. SuppressUnmanagedCodeSecurity skips the
		/// code-access-security stack walk on each call through these delegates.
		/// </summary>
		private static class tagEntryPointTypes {
			/// <summary>
			/// The two Guid parameters are marshaled as LPStruct, so the native side receives
			/// pointers to the GUIDs rather than copies by value.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLE32__CoCreateInstance(
				[In][MarshalAs(UnmanagedType.LPStruct)] Guid rclsid,
				[In]IntPtr                                   pUnkOuter,
				[In]ClsCtxCode                               dwClsContext,
				[In][MarshalAs(UnmanagedType.LPStruct)] Guid riid,
				out t_com_ptr ptr
			);

			/// <summary>
			/// The ProgID is passed as a null-terminated UTF-16 string, and the resolved class id
			/// comes back through the out Guid.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLE32__CLSIDFromProgID(
				[In][MarshalAs(UnmanagedType.LPWStr)] string lpszProgID,
				out Guid pclsid
			);

			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLE32__CLSIDFromString(
				[In][MarshalAs(UnmanagedType.LPWStr)] string lpsz,
				out Guid pclsid
			);

			/// <summary>
			/// Because the out string is marshaled as LPWStr, the marshaler copies the returned
			/// native string into a managed string and frees the native buffer with CoTaskMemFree.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLE32__ProgIDFromCLSID(
					[In][MarshalAs(UnmanagedType.LPStruct)] Guid clsid,
					[MarshalAs(UnmanagedType.LPWStr)] out string lplpszProgID
			);

			/// <summary>
			/// Takes a file name as UTF-16 and returns the class id associated with that file
			/// through pclsid.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLE32__GetClassFile(
					[In][MarshalAs(UnmanagedType.LPWStr)] string szFileName,
					out Guid pclsid
			);
			
			/// <summary>
			/// The error object comes back as a t_com_ptr through the out parameter.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLE32__GetErrorInfo(
					[In]uint dwReserved,
					out t_com_ptr ptr
			);

			/// <summary>
			/// Here the error object is passed as a raw IntPtr, unlike GetErrorInfo, which returns
			/// a t_com_ptr.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLE32__SetErrorInfo(
					[In]uint dwReserved,
					[In]IntPtr ptr
			);

			/// <summary>
			/// The nuint byte count matches the native pointer-sized size type on both 32-bit and
			/// 64-bit processes.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate IntPtr OLE32__CoTaskMemAlloc(
					[In]nuint cb
			);

			/// <summary>
			/// Frees a block from the COM task allocator; nothing is returned.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate void OLE32__CoTaskMemFree(
					[In]IntPtr ptr
			);

			// OLEAUT32

			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__VariantClear(
					[In]IntPtr pVariant
			);

			
			/// <summary>
			/// rgsabound must point to an array of cDims SAFEARRAYBOUND entries. A zero IntPtr
			/// return means creation failed.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate IntPtr OLEAUT32__SafeArrayCreate(
					[In]ushort vt, 
					[In]uint cDims, 
					[In]IntPtr rgsabound);
			
			/// <summary>
			/// The new descriptor pointer is returned through ppsaOut; the HResultCode reports
			/// success or failure.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayAllocDescriptor(
					[In]uint cDims, 
					out IntPtr ppsaOut);
			
			/// <summary>
			/// Same as AllocDescriptor, plus a variant type vt for the element type.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayAllocDescriptorEx(
					[In]ushort vt, 
					[In]uint cDims, 
					out IntPtr ppsaOut);
			
			/// <summary>
			/// Destroys only the descriptor; the data is handled separately by
			/// SafeArrayDestroyData.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayDestroyDescriptor(
					[In]IntPtr psa);
			
			/// <summary>
			/// Destroys only the data of the array behind psa.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayDestroyData(
					[In]IntPtr psa);
			
			/// <summary>
			/// Allocates data for a descriptor previously created with one of the AllocDescriptor
			/// functions.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayAllocData(
					[In]IntPtr psa);
			
			/// <summary>
			/// Destroys both the descriptor and the data of the array behind psa.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayDestroy(
					[In]IntPtr psa);
			
			/// <summary>
			/// Returns the element size directly as a uint instead of an HResultCode.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate uint OLEAUT32__SafeArrayGetElemsize(
					[In]IntPtr psa);
			
			/// <summary>
			/// The array's variant type comes back through pvt.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayGetVartype(
					[In]IntPtr psa, 
					out ushort pvt);
			
			/// <summary>
			/// Returns the number of dimensions directly as a uint.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate uint OLEAUT32__SafeArrayGetDim(
					[In]IntPtr psa);
			
			/// <summary>
			/// nDim is the dimension to query; its lower bound comes back as a signed int.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayGetLBound(
					[In]IntPtr psa, 
					[In]uint nDim, 
					out int plLbound);
			
			/// <summary>
			/// Same shape as GetLBound, returning the upper bound of dimension nDim.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayGetUBound(
					[In]IntPtr psa, 
					[In]uint nDim, 
					out int plUbound);
			
			/// <summary>
			/// ppvData receives a pointer to the array's data; each successful access must later be
			/// balanced by SafeArrayUnaccessData.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayAccessData(
					[In]IntPtr psa, 
					out IntPtr ppvData);
			
			/// <summary>
			/// Releases one access taken by SafeArrayAccessData on the same psa.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate HResultCode OLEAUT32__SafeArrayUnaccessData(
					[In]IntPtr psa);
			
			/// <summary>
			/// Managed-string form: the marshaler passes a temporary UTF-16 copy of src, and len
			/// counts characters, not bytes.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate IntPtr OLEAUT32__SysAllocStringLen(
					[In][MarshalAs(UnmanagedType.LPWStr)] string src,
					[In]uint len);
			
			/// <summary>
			/// Raw form bound to the same export. It passes src unchanged, so the caller must keep
			/// the characters pinned for the duration of the call.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public unsafe delegate IntPtr OLEAUT32__SysAllocStringLen__raw(
					[In]char* src,
					[In]uint len);
			
			/// <summary>
			/// Frees a string returned by either SysAllocStringLen form.
			/// </summary>
			[SuppressUnmanagedCodeSecurity]
			public delegate void OLEAUT32__SysFreeString(
					[In]IntPtr ptr);
		}
		#endregion //class tagEntryPointTypes

		#region tagDLL details

		/// <summary>
		/// Holds one module handle obtained from LoadLibraryEx, plus the path used for error
		/// messages.
		/// </summary>
		private sealed class tagDLL {
			/// <summary>
			/// Flag values passed to LoadLibraryEx; only one of them is used in this class.
			/// </summary>
			[Flags()]
			public enum LoadFlags: uint {
				/// <summary>
				/// No flags set.
				/// </summary>
				NONE = 0x00000000,
				/// <summary>
				/// With an absolute path, this flag makes Windows search for the library's own
				/// dependencies starting in that library's directory.
				/// </summary>
				LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008
			}

			/// <summary>
			/// Throws through Helper__ThrowErr__FailedToLoadDLL when the handle is zero, so a
			/// constructed tagDLL always holds a loaded module.
			/// </summary>
			public tagDLL(string dllPath) {
				// no need to call SetLastError
				m_hDLL = win32.NativeFunctions.LoadLibraryEx(dllPath, /*hFile*/IntPtr.Zero, (uint)LoadFlags.LOAD_WITH_ALTERED_SEARCH_PATH);
				// A zero handle means LoadLibraryEx failed; the Win32 error code is read right
				// away so later calls cannot overwrite it.
				if (m_hDLL == IntPtr.Zero) {
					// Raises the load error with the Win32 code, so construction ends here on
					// failure.
					Helper__ThrowErr__FailedToLoadDLL(dllPath, Marshal.GetLastWin32Error());
				}
				// The path is stored only once loading has succeeded.
				m_DllPath = dllPath;
			}

			/// <summary>
			/// Returns the raw module handle, which Helper__LoadDLL uses as the key of the shared
			/// cache.
			/// </summary>
			public IntPtr GetHandle() {
				return m_hDLL;
			}

			/// <summary>
			/// Drops one reference to the module. The handle and path are cleared only when
			/// FreeLibrary reports success; on failure both stay as they were.
			/// </summary>
			public void FreeLibrary() {
				// no need to call SetLastError
				if (win32.NativeFunctions.FreeLibrary(m_hDLL)) { //Возвращаемое значение: если функция завершается успешно, возвращается ненулевое значение.Если функция терпит неудачу, возвращаемое значение равно нулю.Чтобы получить дополнительную информацию об ошибке, вызовите функцию GetLastError.
					// After a successful release the handle is zero.
					m_hDLL = IntPtr.Zero;
					// After a successful release the path is cleared as well.
					m_DllPath = null;
				}
			}

			/// <summary>
			/// Looks up funcName in this module and wraps the address in a delegate of
			/// DelegateType. A zero address raises an error naming the library, the function and
			/// the Win32 code.
			/// </summary>
			public Delegate BindToFunction(string funcName, Type DelegateType) {
				// Takes the export address from the module handle held by this tagDLL.
				IntPtr procPtr = win32.NativeFunctions.GetProcAddress(m_hDLL, funcName);
				// A zero address means the export was not found; the Win32 code is read
				// immediately.
				if (procPtr == IntPtr.Zero) {
					// Raises the not-found error, so no delegate is built for a missing export.
					Helper__ThrowErr__FunctionIsNotFound(m_DllPath, funcName, Marshal.GetLastWin32Error());
				}
				// Wraps the export address in a delegate of the requested type.
				return Marshal.GetDelegateForFunctionPointer(procPtr, DelegateType);
			}

			/// <summary>
			/// The cast goes through object because C# does not allow a direct cast from Delegate
			/// to an unconstrained type parameter.
			/// </summary>
			public TDelegate BindToFunction<TDelegate>(string funcName) {
				// Casts the result of the non-generic BindToFunction to TDelegate.
				return (TDelegate)(object)BindToFunction(funcName, typeof(TDelegate));
			}

			/// <summary>
			/// The out overload lets the compiler infer TDelegate from the target field's type, so
			/// the bind calls in Helper__Init__OLE32 and Helper__Init__OLEAUT32 need no explicit
			/// type arguments.
			/// </summary>
			public void BindToFunction<TDelegate>(string funcName, out TDelegate Delegate) {
				// Builds the delegate and stores it in the out parameter.
				Delegate = (TDelegate)(object)BindToFunction(funcName, typeof(TDelegate));
			}

			/// <summary>
			/// Turns the Win32 code into an HRESULT with HRESULT_FROM_WIN32 and attaches the path
			/// and the raw code, in that order, before raising.
			/// </summary>
			private static void Helper__ThrowErr__FailedToLoadDLL(string dllPath, int win32ErrorCode) {
				// The error carries the converted HRESULT, this class as source, and the
				// load-failure message id.
				t_com_error err = new t_com_error(
					HResultUtils.HRESULT_FROM_WIN32(win32ErrorCode),
					com_err_src_id.FendevioComApiProvider,
					com_err_msg_id.dll_has_been_not_loaded__2
				);
				// Pushes the path, then the Win32 code, then raises the error.
				err
				.push(dllPath)
				.push(win32ErrorCode)
				.raise();
			}

			/// <summary>
			/// Same pattern as the load helper, attaching the path, the function name and the Win32
			/// code.
			/// </summary>
			private static void Helper__ThrowErr__FunctionIsNotFound(string dllPath, string funcName, int win32ErrorCode) {
				// The error carries the converted HRESULT, this class as source, and the not-found
				// message id.
				t_com_error err = new t_com_error(
					HResultUtils.HRESULT_FROM_WIN32(win32ErrorCode),
					com_err_src_id.FendevioComApiProvider,
					com_err_msg_id.dll_function_has_been_not_found__3
				);
				// Pushes the path, the function name and the Win32 code, in that order, then
				// raises the error.
				err
				.push(dllPath)
				.push(funcName)
				.push(win32ErrorCode)
				.raise();
			}

			/// <summary>
			/// Zero only after a successful FreeLibrary.
			/// </summary>
			private IntPtr m_hDLL;
			/// <summary>
			/// Used only in error messages; set after a successful load and cleared by a successful
			/// FreeLibrary.
			/// </summary>
			private string m_DllPath;
		}

		#endregion
		/// <summary>
		/// Source id attached to errors raised outside tagDLL.
		/// </summary>
		private const com_err_src_id c_ErrSrcID = com_err_src_id.FendevioComApiProvider;

		/// <summary>
		/// rootDir may be null or empty, in which case bare file names are loaded.
		/// </summary>
		public FendevioComApiProvider(string rootDir) {
			// Prepares a constrained execution region for the try/catch that follows.
			RuntimeHelpers.PrepareConstrainedRegions();
			// All loading and binding happens inside this try.
			try {
				// Loads both libraries and binds every export before any public method can run.
				Helper__Init(rootDir);
			} catch {
				// On any failure, the partly initialised object is passed to DisposeUtils.Exec,
				// and the original exception is then rethrown unchanged.
				fendevio.lib.structure.DisposeUtils.Exec(this); throw;
			}
		}
		#region IDisposable

		/// <summary>
		/// Explicit interface implementation, so callers must cast to IDisposable to dispose.
		/// </summary>
		void IDisposable.Dispose() {
			m_ComponentLifeManager.Dispose(this, true); //required
		}

		#endregion //region IDisposable

		#region Structure_IComponentLifeTerminator

		/// <summary>
		/// Reports a call on a disposed instance as an object_was_disposed error that names the
		/// method and uses this class as source.
		/// </summary>
		void details.structure.Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName) {
			throw_sys_error.object_was_disposed__cant_exec_method(c_ErrSrcID, ExecMethodName);
		}

		/// <summary>
		/// Clears the delegate fields only when disposing is true; with false it does nothing.
		/// </summary>
		void details.structure.Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing) {
			// Only the disposing path clears the delegate fields.
			if (disposing) {
				// Each Interlocked.Exchange stores null atomically, so another thread never reads
				// a half-written reference.
				Interlocked.Exchange(ref m_DLL_OLE32__CoCreateInstance, null);
				Interlocked.Exchange(ref m_DLL_OLE32__CLSIDFromProgID, null);
				Interlocked.Exchange(ref m_DLL_OLE32__CLSIDFromString, null);
				Interlocked.Exchange(ref m_DLL_OLE32__ProgIDFromCLSID, null);
				Interlocked.Exchange(ref m_DLL_OLE32__GetClassFile, null);
				Interlocked.Exchange(ref m_DLL_OLE32__GetErrorInfo, null);
				Interlocked.Exchange(ref m_DLL_OLE32__SetErrorInfo, null);
				Interlocked.Exchange(ref m_DLL_OLE32__CoTaskMemAlloc, null);
				Interlocked.Exchange(ref m_DLL_OLE32__CoTaskMemFree, null);

				// The OLEAUT32 delegates are cleared the same way, including both
				// SysAllocStringLen forms.
				Interlocked.Exchange(ref m_DLL_OLEAUT32__VariantClear, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayCreate, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayAllocDescriptor, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayAllocDescriptorEx, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayDestroyDescriptor, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayDestroyData, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayAllocData, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayDestroy, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayGetElemsize, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayGetVartype, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayGetDim, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayGetLBound, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayGetUBound, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayAccessData, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SafeArrayUnaccessData, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SysAllocStringLen, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SysAllocStringLen__raw, null);
				Interlocked.Exchange(ref m_DLL_OLEAUT32__SysFreeString, null);
			}
		}

		#endregion //region Structure_IComponentLifeTerminator

		/// <summary>
		/// Chooses the name table by pointer width. For example, in a 64-bit process IntPtr.Size is
		/// 8, so the w64 file names are used.
		/// </summary>
		private void Helper__Init(string rootDir) {
			// Switches on the pointer size of the current process.
			switch (IntPtr.Size) {
				// 4 bytes means a 32-bit process.
				case 4:
					// The 32-bit file names go with the shared entry-point names.
					Helper__Init(rootDir, ref tagDataForFendevioCom.DllNames_w32, ref tagDataForFendevioCom.EntryPointNames);
					break;
				// 8 bytes means a 64-bit process.
				case 8:
					// The 64-bit file names go with the same entry-point names.
					Helper__Init(rootDir, ref tagDataForFendevioCom.DllNames_w64, ref tagDataForFendevioCom.EntryPointNames);
					break;
				// Any other pointer size is rejected.
				default:
					// Any other pointer size is reported as not supported, with the actual size
					// attached as the argument.
					t_com_error_record err = new t_com_error_record(HResultCode.E_FAIL, c_ErrSrcID, com_err_msg_id.unsupported_size_of_IntPtr_1);
					// Attaches the actual IntPtr.Size to the error record.
					err.push(IntPtr.Size);
					throw_sys_error.not_supported(err);
					break;
			}
		}

		/// <summary>
		/// Binds OLE32 first and OLEAUT32 second; if OLE32 fails, OLEAUT32 is never loaded.
		/// </summary>
		private void Helper__Init(string rootDir, ref tagDllNames dllNames, ref tagEntryPointNames entryPointNames) {
			// Resolves the OLE32 file name against rootDir, then loads and binds it.
			Helper__Init__OLE32(Helper__BuildPath(rootDir, dllNames.OLE32), ref entryPointNames);
			// Resolves the OLEAUT32 file name against rootDir, then loads and binds it.
			Helper__Init__OLEAUT32(Helper__BuildPath(rootDir, dllNames.OLEAUT32), ref entryPointNames);
		}

		/// <summary>
		/// Returns the bare name when rootDir is null or empty, letting LoadLibraryEx use its
		/// standard search; otherwise joins rootDir and dllName with Path.Combine.
		/// </summary>
		private string Helper__BuildPath(string rootDir, string dllName) {
			// Uses the bare name when there is no root directory, otherwise Path.Combine of the
			// two.
			return string.IsNullOrEmpty(rootDir) ? dllName : Path.Combine(rootDir, dllName);
		}

		/// <summary>
		/// Loads or reuses the OLE32 module, then binds its nine exports in turn; the first missing
		/// export raises an error.
		/// </summary>
		private void Helper__Init__OLE32(string dllPath, ref tagEntryPointNames entryPointNames) {
			// Returns either a newly loaded module or the cached tagDLL for an already loaded one.
			var DLL = Helper__LoadDLL(dllPath);

			DLL.BindToFunction(entryPointNames.OLE32__CoCreateInstance, out m_DLL_OLE32__CoCreateInstance);
			DLL.BindToFunction(entryPointNames.OLE32__CLSIDFromProgID, out m_DLL_OLE32__CLSIDFromProgID);
			DLL.BindToFunction(entryPointNames.OLE32__CLSIDFromString, out m_DLL_OLE32__CLSIDFromString);
			DLL.BindToFunction(entryPointNames.OLE32__ProgIDFromCLSID, out m_DLL_OLE32__ProgIDFromCLSID);
			DLL.BindToFunction(entryPointNames.OLE32__GetClassFile, out m_DLL_OLE32__GetClassFile);
			DLL.BindToFunction(entryPointNames.OLE32__GetErrorInfo, out m_DLL_OLE32__GetErrorInfo);
			DLL.BindToFunction(entryPointNames.OLE32__SetErrorInfo, out m_DLL_OLE32__SetErrorInfo);
			DLL.BindToFunction(entryPointNames.OLE32__CoTaskMemAlloc, out m_DLL_OLE32__CoTaskMemAlloc);
			DLL.BindToFunction(entryPointNames.OLE32__CoTaskMemFree, out m_DLL_OLE32__CoTaskMemFree);			
		}
		/// <summary>
		/// Loads or reuses the OLEAUT32 module and binds its exports in the same way.
		/// </summary>
		private void Helper__Init__OLEAUT32(string dllPath, ref tagEntryPointNames entryPointNames) {
			// Same load-or-reuse step as for OLE32.
			var DLL = Helper__LoadDLL(dllPath);

			DLL.BindToFunction(entryPointNames.OLEAUT32__VariantClear, out m_DLL_OLEAUT32__VariantClear);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayCreate, out m_DLL_OLEAUT32__SafeArrayCreate);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayAllocDescriptor, out m_DLL_OLEAUT32__SafeArrayAllocDescriptor);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayAllocDescriptorEx, out m_DLL_OLEAUT32__SafeArrayAllocDescriptorEx);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayDestroyDescriptor, out m_DLL_OLEAUT32__SafeArrayDestroyDescriptor);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayDestroyData, out m_DLL_OLEAUT32__SafeArrayDestroyData);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayAllocData, out m_DLL_OLEAUT32__SafeArrayAllocData);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayDestroy, out m_DLL_OLEAUT32__SafeArrayDestroy);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayGetElemsize, out m_DLL_OLEAUT32__SafeArrayGetElemsize);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayGetVartype, out m_DLL_OLEAUT32__SafeArrayGetVartype);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayGetDim, out m_DLL_OLEAUT32__SafeArrayGetDim);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayGetLBound, out m_DLL_OLEAUT32__SafeArrayGetLBound);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayGetUBound, out m_DLL_OLEAUT32__SafeArrayGetUBound);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayAccessData, out m_DLL_OLEAUT32__SafeArrayAccessData);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SafeArrayUnaccessData, out m_DLL_OLEAUT32__SafeArrayUnaccessData);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SysAllocStringLen, out m_DLL_OLEAUT32__SysAllocStringLen);
			// The same export name is bound again to the raw delegate type, so one native function
			// serves both the string and the char* overloads.
			DLL.BindToFunction(entryPointNames.OLEAUT32__SysAllocStringLen, out m_DLL_OLEAUT32__SysAllocStringLen__raw);
			DLL.BindToFunction(entryPointNames.OLEAUT32__SysFreeString, out m_DLL_OLEAUT32__SysFreeString);
		}

		/// <summary>
		/// Always loads first, then checks the cache under a lock. If the handle is already cached,
		/// the extra reference from LoadLibraryEx is released and the cached tagDLL is returned, so
		/// each module has one cache entry.
		/// </summary>
		private static tagDLL Helper__LoadDLL(string dllPath) {
			// выполнить LoadLibraryEx и сконструировать new tagDLL
			var NewDll = new tagDLL(dllPath);
			// если библиотека уже загружена и есть в кэше, лишняя ссылка,
			// полученная от LoadLibraryEx, освобождается.
			lock (sm_DllCache) {
				// Receives the cached tagDLL when the handle is already known.
				tagDLL CacheDll = null;
				// LoadLibraryEx returns the same handle for a module that is already loaded, so
				// the handle identifies the module in the cache.
				if (sm_DllCache.TryGetValue(NewDll.GetHandle(), out CacheDll)) {
					// Drops the reference just taken, because the cached entry already holds one.
					NewDll.FreeLibrary();
					// Returns the cached tagDLL instead of the new one.
					return CacheDll;
				} else {
					// The handle is not cached yet, so the new tagDLL is stored.
					try {
						// Stores the new tagDLL under its handle.
						sm_DllCache.Add(NewDll.GetHandle(), NewDll);
					} catch {
						// If adding fails, the reference just taken is released before the
						// exception propagates.
						NewDll.FreeLibrary();
						// Rethrows the original exception.
						throw;
					}
				}
			}
			// Reached only when NewDll was added to the cache.
			return NewDll;
		}

		/// <summary>
		/// Every public wrapper below follows this pattern: take the lifecycle lock under the
		/// method's name, call the matching Implementation__ method, and release the lock in
		/// finally.
		/// </summary>
		public HResultCode CoCreateInstance(
			Guid rclsid,
			IntPtr pUnkOuter,
			ClsCtxCode dwClsContext,
			Guid riid,
			out t_com_ptr ptr
		) {
			// m_TakenRef starts false and is set by Lock through ref, so finally knows whether a
			// lock was actually taken.
			HResultCode retCode; bool m_TakenRef = false;
			// Prepares a constrained execution region for the try/finally that follows.
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				// The string literal names this method to the lifecycle manager.
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "CoCreateInstance");
				// Forwards all arguments unchanged and keeps the HResultCode for the return.
				retCode = Implementation__CoCreateInstance(rclsid, pUnkOuter, dwClsContext, riid, out ptr);
			} finally {
				// UnLock runs only when Lock set m_TakenRef; if Lock throws before setting it, no
				// unlock is attempted.
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			// Returns the native result unchanged.
			return retCode;
		}

		/// <summary>
		/// Resolves a ProgID to a class id under the lifecycle lock.
		/// </summary>
		public HResultCode CLSIDFromProgID(
					string lpszProgID,
					out Guid pclsid
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "CLSIDFromProgID");
				retCode = Implementation__CLSIDFromProgID(lpszProgID, out pclsid);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Parses a string into a class id under the lifecycle lock.
		/// </summary>
		public HResultCode CLSIDFromString(
				string lpsz,
				out Guid pclsid
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "CLSIDFromString");
				retCode = Implementation__CLSIDFromString(lpsz, out pclsid);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// lplpszProgID receives a managed copy of the native string.
		/// </summary>
		public HResultCode ProgIDFromCLSID(
				Guid clsid,
				out string lplpszProgID
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "ProgIDFromCLSID");
				retCode = Implementation__ProgIDFromCLSID(clsid, out lplpszProgID);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Looks up the class id for a file name under the lifecycle lock.
		/// </summary>
		public HResultCode GetClassFile(
				string szFileName,
				out Guid pclsid
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "GetClassFile");
				retCode = Implementation__GetClassFile(szFileName, out pclsid);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// dwReserved is passed through unchanged to the native function.
		/// </summary>
		public HResultCode GetErrorInfo(uint dwReserved, out t_com_ptr ptr) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "GetErrorInfo");
				retCode = Implementation__GetErrorInfo(dwReserved, out ptr);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// ptr is an unmanaged error-object pointer passed through as is.
		/// </summary>
		public HResultCode SetErrorInfo(
				uint dwReserved,
				IntPtr ptr
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SetErrorInfo");
				retCode = Implementation__SetErrorInfo(dwReserved, ptr);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Returns the native pointer; a zero IntPtr means the allocation failed.
		/// </summary>
		public IntPtr CoTaskMemAlloc(nuint cb) {
			IntPtr retValue; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "CoTaskMemAlloc");
				retValue = Implementation__CoTaskMemAlloc(cb);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retValue;
		}

		/// <summary>
		/// Returns nothing, so only the lock and the forward take place here.
		/// </summary>
		public void CoTaskMemFree(IntPtr ptr) {
			bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "CoTaskMemFree");
				Implementation__CoTaskMemFree(ptr);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		/// pVariant must point to a native VARIANT.
		/// </summary>
		public HResultCode VariantClear(IntPtr pVariant) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "VariantClear");
				retCode = Implementation__VariantClear(pVariant);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Returns the native pointer; zero means creation failed.
		/// </summary>
		public IntPtr SafeArrayCreate(
				ushort vt, 
				uint cDims, 
				IntPtr rgsabound
		) {
			IntPtr retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayCreate");
				retCode = Implementation__SafeArrayCreate(vt, cDims, rgsabound);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// The new descriptor comes back through ppsaOut.
		/// </summary>
		public HResultCode SafeArrayAllocDescriptor(
				uint cDims,
				out IntPtr ppsaOut
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayAllocDescriptor");
				retCode = Implementation__SafeArrayAllocDescriptor(cDims, out ppsaOut);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Takes the variant type as well as the dimension count.
		/// </summary>
		public HResultCode SafeArrayAllocDescriptorEx(
				ushort vt, 
				uint cDims,
				out IntPtr ppsaOut
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayAllocDescriptorEx");
				retCode = Implementation__SafeArrayAllocDescriptorEx(vt, cDims, out ppsaOut);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Destroys the descriptor of the array behind psa.
		/// </summary>
		public HResultCode SafeArrayDestroyDescriptor(IntPtr psa) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayDestroyDescriptor");
				retCode = Implementation__SafeArrayDestroyDescriptor(psa);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Destroys the data of the array behind psa.
		/// </summary>
		public HResultCode SafeArrayDestroyData(IntPtr psa) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayDestroyData");
				retCode = Implementation__SafeArrayDestroyData(psa);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Allocates data for the descriptor behind psa.
		/// </summary>
		public HResultCode SafeArrayAllocData(IntPtr psa) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayAllocData");
				retCode = Implementation__SafeArrayAllocData(psa);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Destroys the whole array behind psa.
		/// </summary>
		public HResultCode SafeArrayDestroy(IntPtr psa) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayDestroy");
				retCode = Implementation__SafeArrayDestroy(psa);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// The native result is returned directly as a uint rather than as an HResultCode.
		/// </summary>
		public uint SafeArrayGetElemsize(IntPtr psa) {
			uint retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayGetElemsize");
				retCode = Implementation__SafeArrayGetElemsize(psa);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// The variant type comes back through pvt.
		/// </summary>
		public HResultCode SafeArrayGetVartype(
				IntPtr psa, 
				out ushort pvt
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayGetVartype");
				retCode = Implementation__SafeArrayGetVartype(psa, out pvt);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// The native result is returned directly as a uint.
		/// </summary>
		public uint SafeArrayGetDim(IntPtr psa) {
			uint retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayGetDim");
				retCode = Implementation__SafeArrayGetDim(psa);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Lower bound of dimension nDim, returned through plLbound.
		/// </summary>
		public HResultCode SafeArrayGetLBound(
				IntPtr psa, 
				uint nDim, 
				out int plLbound
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayGetLBound");
				retCode = Implementation__SafeArrayGetLBound(psa, nDim, out plLbound);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Upper bound of dimension nDim, returned through plUbound.
		/// </summary>
		public HResultCode SafeArrayGetUBound(
				IntPtr psa, 
				uint nDim, 
				out int plUbound
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayGetUBound");
				retCode = Implementation__SafeArrayGetUBound(psa, nDim, out plUbound);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Each successful call must be balanced by SafeArrayUnaccessData on the same psa.
		/// </summary>
		public HResultCode SafeArrayAccessData(
				IntPtr psa,
				out IntPtr ppvData
		) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayAccessData");
				retCode = Implementation__SafeArrayAccessData(psa, out ppvData);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Releases one access taken by SafeArrayAccessData.
		/// </summary>
		public HResultCode SafeArrayUnaccessData(IntPtr psa) {
			HResultCode retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SafeArrayUnaccessData");
				retCode = Implementation__SafeArrayUnaccessData(psa);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Managed-string overload; it reports the same method name to Lock as the raw overload.
		/// </summary>
		public IntPtr SysAllocStringLen(
				string src,
				uint len
		) {
			IntPtr retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SysAllocStringLen");
				retCode = Implementation__SysAllocStringLen(src, len);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Pointer overload; src must stay valid and pinned while the call runs.
		/// </summary>
		public unsafe IntPtr SysAllocStringLen(
				char* src,
				uint len
		) {
			IntPtr retCode; bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SysAllocStringLen");
				retCode = Implementation__SysAllocStringLen(src, len);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
			return retCode;
		}

		/// <summary>
		/// Frees a string from either allocation form.
		/// </summary>
		public void SysFreeString(IntPtr ptr) {
			bool m_TakenRef = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				m_ComponentLifeManager.Lock(this, ref m_TakenRef, /*method*/ "SysFreeString");
				Implementation__SysFreeString(ptr);
			} finally {
				if (m_TakenRef) m_ComponentLifeManager.UnLock(this);
			}
		}

		// Implementation
		private HResultCode Implementation__CoCreateInstance(
			Guid rclsid,
			IntPtr pUnkOuter,
			ClsCtxCode dwClsContext,
			Guid riid,
			out t_com_ptr ptr
		) {
			// Calls the bound delegate directly; the marshaler converts both Guids to pointers.
			return m_DLL_OLE32__CoCreateInstance(rclsid, pUnkOuter, dwClsContext, riid, out ptr);
		}

		private HResultCode Implementation__CLSIDFromProgID(
					string lpszProgID,
					out Guid pclsid
		) {
			// The marshaler converts the ProgID to UTF-16.
			return m_DLL_OLE32__CLSIDFromProgID(lpszProgID, out pclsid);
		}

		private HResultCode Implementation__CLSIDFromString(
				string lpsz,
				out Guid pclsid
		) {
			// Forwards to the native CLSIDFromString.
			return m_DLL_OLE32__CLSIDFromString(lpsz, out pclsid);
		}

		private HResultCode Implementation__ProgIDFromCLSID(
				Guid clsid,
				out string lplpszProgID
		) {
			// The marshaler converts and frees the returned native string.
			return m_DLL_OLE32__ProgIDFromCLSID(clsid, out lplpszProgID);
		}

		private HResultCode Implementation__GetClassFile(
				string szFileName,
				out Guid pclsid
		) {
			// Forwards to the native GetClassFile.
			return m_DLL_OLE32__GetClassFile(szFileName, out pclsid);
		}

		private HResultCode Implementation__GetErrorInfo(uint dwReserved, out t_com_ptr ptr) {
			// Forwards to the native GetErrorInfo.
			return m_DLL_OLE32__GetErrorInfo(dwReserved, out ptr);
		}

		private HResultCode Implementation__SetErrorInfo(
				uint dwReserved,
				IntPtr ptr
		) {
			// Forwards to the native SetErrorInfo.
			return m_DLL_OLE32__SetErrorInfo(dwReserved, ptr);
		}

		private IntPtr Implementation__CoTaskMemAlloc(nuint cb) {
			// Forwards to the native CoTaskMemAlloc.
			return m_DLL_OLE32__CoTaskMemAlloc(cb);
		}

		private void Implementation__CoTaskMemFree(IntPtr ptr) {
			// Forwards to the native CoTaskMemFree.
			m_DLL_OLE32__CoTaskMemFree(ptr);
		}

		private HResultCode Implementation__VariantClear(IntPtr pVariant) {
			// Forwards to the native VariantClear.
			return m_DLL_OLEAUT32__VariantClear(pVariant);
		}

		private IntPtr Implementation__SafeArrayCreate(
				ushort vt, 
				uint cDims, 
				IntPtr rgsabound
		) {
			// Forwards to the native SafeArrayCreate.
			return m_DLL_OLEAUT32__SafeArrayCreate(vt, cDims, rgsabound);
		}

		private HResultCode Implementation__SafeArrayAllocDescriptor(
				uint cDims,
				out IntPtr ppsaOut
		) {
			// Forwards to the native SafeArrayAllocDescriptor.
			return m_DLL_OLEAUT32__SafeArrayAllocDescriptor(cDims, out ppsaOut);
		}

		private HResultCode Implementation__SafeArrayAllocDescriptorEx(
				ushort vt, 
				uint cDims,
				out IntPtr ppsaOut
		) {
			// Forwards to the native SafeArrayAllocDescriptorEx.
			return m_DLL_OLEAUT32__SafeArrayAllocDescriptorEx(vt, cDims, out ppsaOut);
		}

		private HResultCode Implementation__SafeArrayDestroyDescriptor(IntPtr psa) {
			// Forwards to the native SafeArrayDestroyDescriptor.
			return m_DLL_OLEAUT32__SafeArrayDestroyDescriptor(psa);
		}

		private HResultCode Implementation__SafeArrayDestroyData(IntPtr psa) {
			// Forwards to the native SafeArrayDestroyData.
			return m_DLL_OLEAUT32__SafeArrayDestroyData(psa);
		}

		private HResultCode Implementation__SafeArrayAllocData(IntPtr psa) {
			// Forwards to the native SafeArrayAllocData.
			return m_DLL_OLEAUT32__SafeArrayAllocData(psa);
		}

		private HResultCode Implementation__SafeArrayDestroy(IntPtr psa) {
			// Forwards to the native SafeArrayDestroy.
			return m_DLL_OLEAUT32__SafeArrayDestroy(psa);
		}

		private uint Implementation__SafeArrayGetElemsize(IntPtr psa) {
			// Forwards to the native SafeArrayGetElemsize.
			return m_DLL_OLEAUT32__SafeArrayGetElemsize(psa);
		}

		private HResultCode Implementation__SafeArrayGetVartype(
				IntPtr psa, 
				out ushort pvt
		) {
			// Forwards to the native SafeArrayGetVartype.
			return m_DLL_OLEAUT32__SafeArrayGetVartype(psa, out pvt);
		}

		private uint Implementation__SafeArrayGetDim(IntPtr psa) {
			// Forwards to the native SafeArrayGetDim.
			return m_DLL_OLEAUT32__SafeArrayGetDim(psa);
		}

		private HResultCode Implementation__SafeArrayGetLBound(
				IntPtr psa, 
				uint nDim, 
				out int plLbound
			) {
			// Forwards to the native SafeArrayGetLBound.
			return m_DLL_OLEAUT32__SafeArrayGetLBound(psa, nDim, out plLbound);
		}

		private HResultCode Implementation__SafeArrayGetUBound(
				IntPtr psa, 
				uint nDim, 
				out int plUbound
		) {
			// Forwards to the native SafeArrayGetUBound.
			return m_DLL_OLEAUT32__SafeArrayGetUBound(psa, nDim, out plUbound);
		}

		private HResultCode Implementation__SafeArrayAccessData(
				IntPtr psa,
				out IntPtr ppvData
		) {
			// Forwards to the native SafeArrayAccessData.
			return m_DLL_OLEAUT32__SafeArrayAccessData(psa, out ppvData);
		}

		private HResultCode Implementation__SafeArrayUnaccessData(IntPtr psa) {
			// Forwards to the native SafeArrayUnaccessData.
			return m_DLL_OLEAUT32__SafeArrayUnaccessData(psa);
		}

		private IntPtr Implementation__SysAllocStringLen(
				string src,
				uint len
		) {
			// Uses the string-marshaling delegate.
			return m_DLL_OLEAUT32__SysAllocStringLen(src, len);
		}

		private unsafe IntPtr Implementation__SysAllocStringLen(
				char* src,
				uint len
		) {
			// Uses the raw delegate bound to the same export.
			return m_DLL_OLEAUT32__SysAllocStringLen__raw(src, len);
		}

		private void Implementation__SysFreeString(IntPtr ptr) {
			// Forwards to the native SysFreeString.
			m_DLL_OLEAUT32__SysFreeString(ptr);
		}

		#region VAR

		/// <summary>
		/// Maps a module handle to its tagDLL across all instances; it is read and written only
		/// inside lock (sm_DllCache). The initial capacity of 2 matches the two libraries loaded.
		/// </summary>
		private static readonly Dictionary<IntPtr, tagDLL> sm_DllCache = new Dictionary<IntPtr, tagDLL>(2);

		/// <summary>
		/// Guards every public call through Lock and UnLock and drives disposal through
		/// ComponentLife__Terminator.
		/// </summary>
		private details.structure.Structure_ComponentLifeManager m_ComponentLifeManager;

		/// <summary>
		/// Set once during construction by Helper__Init__OLE32, and set to null by
		/// ComponentLife__Terminator when disposing.
		/// </summary>
		private tagEntryPointTypes.OLE32__CoCreateInstance m_DLL_OLE32__CoCreateInstance;
		private tagEntryPointTypes.OLE32__CLSIDFromProgID m_DLL_OLE32__CLSIDFromProgID;
		private tagEntryPointTypes.OLE32__CLSIDFromString m_DLL_OLE32__CLSIDFromString;
		private tagEntryPointTypes.OLE32__ProgIDFromCLSID m_DLL_OLE32__ProgIDFromCLSID;
		private tagEntryPointTypes.OLE32__GetClassFile m_DLL_OLE32__GetClassFile;
		private tagEntryPointTypes.OLE32__GetErrorInfo m_DLL_OLE32__GetErrorInfo;
		private tagEntryPointTypes.OLE32__SetErrorInfo m_DLL_OLE32__SetErrorInfo;
		private tagEntryPointTypes.OLE32__CoTaskMemAlloc m_DLL_OLE32__CoTaskMemAlloc;
		private tagEntryPointTypes.OLE32__CoTaskMemFree m_DLL_OLE32__CoTaskMemFree;

		/// <summary>
		/// Set once during construction by Helper__Init__OLEAUT32, and set to null by
		/// ComponentLife__Terminator when disposing.
		/// </summary>
		private tagEntryPointTypes.OLEAUT32__VariantClear m_DLL_OLEAUT32__VariantClear;
		private tagEntryPointTypes.OLEAUT32__SafeArrayCreate m_DLL_OLEAUT32__SafeArrayCreate;
		private tagEntryPointTypes.OLEAUT32__SafeArrayAllocDescriptor m_DLL_OLEAUT32__SafeArrayAllocDescriptor;
		private tagEntryPointTypes.OLEAUT32__SafeArrayAllocDescriptorEx m_DLL_OLEAUT32__SafeArrayAllocDescriptorEx;
		private tagEntryPointTypes.OLEAUT32__SafeArrayDestroyDescriptor m_DLL_OLEAUT32__SafeArrayDestroyDescriptor;
		private tagEntryPointTypes.OLEAUT32__SafeArrayDestroyData m_DLL_OLEAUT32__SafeArrayDestroyData;
		private tagEntryPointTypes.OLEAUT32__SafeArrayAllocData m_DLL_OLEAUT32__SafeArrayAllocData;
		private tagEntryPointTypes.OLEAUT32__SafeArrayDestroy m_DLL_OLEAUT32__SafeArrayDestroy;
		private tagEntryPointTypes.OLEAUT32__SafeArrayGetElemsize m_DLL_OLEAUT32__SafeArrayGetElemsize;
		private tagEntryPointTypes.OLEAUT32__SafeArrayGetVartype m_DLL_OLEAUT32__SafeArrayGetVartype;
		private tagEntryPointTypes.OLEAUT32__SafeArrayGetDim m_DLL_OLEAUT32__SafeArrayGetDim;
		private tagEntryPointTypes.OLEAUT32__SafeArrayGetLBound m_DLL_OLEAUT32__SafeArrayGetLBound;
		private tagEntryPointTypes.OLEAUT32__SafeArrayGetUBound m_DLL_OLEAUT32__SafeArrayGetUBound;
		private tagEntryPointTypes.OLEAUT32__SafeArrayAccessData m_DLL_OLEAUT32__SafeArrayAccessData;
		private tagEntryPointTypes.OLEAUT32__SafeArrayUnaccessData m_DLL_OLEAUT32__SafeArrayUnaccessData;
		/// <summary>
		/// String-marshaling delegate for the SysAllocStringLen export.
		/// </summary>
		private tagEntryPointTypes.OLEAUT32__SysAllocStringLen m_DLL_OLEAUT32__SysAllocStringLen;
		/// <summary>
		/// Raw char* delegate for the same export as the field above.
		/// </summary>
		private tagEntryPointTypes.OLEAUT32__SysAllocStringLen__raw m_DLL_OLEAUT32__SysAllocStringLen__raw;
		private tagEntryPointTypes.OLEAUT32__SysFreeString m_DLL_OLEAUT32__SysFreeString;

		#endregion //region VAR
	} // class FendevioComApiProvider
} // namespace fendevio.lib.com
