/*
 * Loads a native library by path into a SafeHandle, turns its exported functions into managed
 * delegates, and frees the module when the handle is released. The constructor stores the module
 * handle inside a constrained region, and a zero handle raises a load error carrying the Win32
 * error code. BindToFunction holds a reference on the handle during the export lookup, so release
 * cannot free the module mid-lookup. The generic overloads only cast its result.
 */
using System;
using System.Runtime.InteropServices;

namespace fendevio.lib.win32
{
	public sealed class DynamicLibraryHandle : SafeHandle
	{
		private const win32_err_src_id c_ErrSrcID = win32_err_src_id.DynamicLibraryHandle;

		private string m_DllPath;

		[Flags]
		public enum LoadFlags : uint
		{
			NONE = 0,
			LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008
		}

		public DynamicLibraryHandle( string dllPath, LoadFlags loadFlags )
			: base( IntPtr.Zero, true ) // must be ownsHandle=true
		{
			if (dllPath == null)
			{
				throw_sys_error.argument_is_null( win32_err_src_id.DynamicLibraryHandle, "constructor", "dllPath" );
			}
			if (dllPath.Length == 0)
			{
				throw_sys_error.argument_is_empty( win32_err_src_id.DynamicLibraryHandle, "constructor", "dllPath" );
			}

			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try { }
			finally
			{
				// Assigning inside the finally block keeps a thread abort from landing between the
				// load and the store, which would leak the loaded module.
				handle= NativeFunctions.LoadLibraryEx( dllPath, IntPtr.Zero, (uint)loadFlags );
			}

			if (handle == IntPtr.Zero)
			{
				Helper__ThrowErr__FailedToLoadDLL( dllPath, Marshal.GetLastWin32Error() );
			}

			// - - - - - - - - 

			// link
			m_DllPath= dllPath;
		}

		public System.Delegate BindToFunction( string funcName, Type DelegateType )
		{
			System.Delegate dlg= null;

			bool bRefAdded= false;

			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// DangerousAddRef sets bRefAdded only when the count was taken, so the finally
				// block releases exactly what was added, even when the lookup throws.
				DangerousAddRef( ref bRefAdded );

				// - - - - - - - - 

				IntPtr addr= NativeFunctions.GetProcAddress( handle, funcName );
				if (addr == IntPtr.Zero)
				{
					Helper__ThrowErr__FunctionIsNotFound( m_DllPath, funcName, Marshal.GetLastWin32Error() );
				}

				dlg= Marshal.GetDelegateForFunctionPointer( addr, DelegateType );
			}
			finally
			{
				if (bRefAdded)
				{
					DangerousRelease();
				}
			}

			return (dlg);
		}

		public TDelegate BindToFunction<TDelegate>( string funcName )
		{
			// The cast goes through object because a generic TDelegate without a constraint cannot
			// be cast directly from System.Delegate.
			return ((TDelegate)(object)(BindToFunction( funcName, typeof( TDelegate ) )));
		}

		public void BindToFunction<TDelegate>( string funcName, out TDelegate Delegate )
		{
			Delegate= (TDelegate)(object)(BindToFunction( funcName, typeof( TDelegate ) ));
		}

		// handle ownership

		// NOTE сообщает CLR, что handle является невалидным
		public override bool IsInvalid
		{
			// Zero marks both a failed load and a module already freed by ReleaseHandle.
			get { return (handle == IntPtr.Zero); }
		}

		// NOTE приколотить обертку SafeHandle (освободить HMODULE)
		protected override bool ReleaseHandle()
		{
			if (handle == IntPtr.Zero)
			{
				return (true);
			}

			bool isSucceeded= NativeFunctions.FreeLibrary( handle );

			// Handle and path are cleared only on success, and the FreeLibrary result is passed
			// back to the runtime.
			if (isSucceeded == true)
			{
				handle= IntPtr.Zero;
				m_DllPath= null;
			}

			return (isSucceeded);
		}

		// Service
		private static void Helper__ThrowErr__FailedToLoadDLL( string dllPath, int win32ErrorCode )
		{
			t_win32_error errInst= new t_win32_error( (SystemErrorCode)win32ErrorCode, win32_err_src_id.DynamicLibraryHandle, win32_err_msg_id.dll_has_been_not_loaded__1 );
			errInst.push( dllPath ).raise();
		}

		private static void Helper__ThrowErr__FunctionIsNotFound( string dllPath, string funcName, int win32ErrorCode )
		{
			t_win32_error errInst= new t_win32_error( (SystemErrorCode)win32ErrorCode, win32_err_src_id.DynamicLibraryHandle, win32_err_msg_id.dll_function_has_been_not_found__2 );
			errInst.push( dllPath ).push( funcName ).raise();
		}
	}
}
