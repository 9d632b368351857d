/*
 * Wraps three COM lookups: a string to a CLSID, a file to a CLSID, and a CLSID to a ProgID. Each
 * passes the call to call_ctx.ComApiProvider and brackets it with EvBeforeCall and EvAfterCall on
 * the same context. The bracket runs inside a finally block after PrepareConstrainedRegions, so it
 * runs as a constrained region.
 */
using System;

namespace fendevio.lib.com {

public static class ClsidUtils {

		public static HResultCode StringToClsid(
			t_com_call_ctx call_ctx,
			string str,
			out Guid clsid
		) {
			// EvAfterCall receives E_UNEXPECTED if the provider throws before res is assigned.
			HResultCode res = HResultCode.E_UNEXPECTED;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try {}
			finally {
				call_ctx.EvBeforeCall();
				try {
					res = call_ctx.ComApiProvider.CLSIDFromString(str, out clsid);
				}
				finally {
					call_ctx.EvAfterCall(res);
				}
			}
			return res;
		}

		public static HResultCode FilenameToClsid(
			t_com_call_ctx call_ctx,
			string filename,
			out Guid clsid
		) {
			HResultCode res = HResultCode.E_UNEXPECTED;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try {}
			finally {
				call_ctx.EvBeforeCall();
				try {
					res = call_ctx.ComApiProvider.GetClassFile(filename, out clsid);
				}
				finally {
					call_ctx.EvAfterCall(res);
				}
			}
			return res;
		}

		public static HResultCode ProgIDFromCLSID(
			t_com_call_ctx call_ctx,
			Guid clsid,
			out string progID
		) {
			HResultCode res = HResultCode.E_UNEXPECTED;
			// Cleared first so progID holds null unless the provider sets it.
			progID = null;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try {}
			finally {
				call_ctx.EvBeforeCall();
				try {
					res = call_ctx.ComApiProvider.ProgIDFromCLSID(clsid, out progID);
				}
				finally {
					call_ctx.EvAfterCall(res);
				}
			}
			return res;
		}

}
}
