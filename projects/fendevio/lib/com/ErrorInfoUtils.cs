/*
 * Fetches and clears COM error info through an IComApiProvider, passing zero as the first
 * argument. The fetch runs in a finally block after PrepareConstrainedRegions.
 */
using System;

namespace fendevio.lib.com {
public static class ErrorInfoUtils {
		public static t_com_ptr GetErrorInfo(
			IComApiProvider comApiProvider,
			out HResultCode outErrorCode
		) {
			t_com_ptr errorInfo = null;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try {}
			finally {
				outErrorCode = comApiProvider.GetErrorInfo(0u, out errorInfo);
			}
			return errorInfo;
		}

		public static HResultCode ClearErrorInfo(IComApiProvider comApiProvider) {
			// Passing IntPtr.Zero as the error object clears it.
			return comApiProvider.SetErrorInfo(0u, IntPtr.Zero);
		}
}
}
