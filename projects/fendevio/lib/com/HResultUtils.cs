using System;

namespace fendevio.lib.com
{
    /// <summary>
    /// Checks and conversions of HRESULT codes, as the SUCCEEDED/FAILED macros of winerror.h do.
    /// </summary>
    public static class HResultUtils
    {
        public static bool FAILED(HResultCode code) { return (int)code < 0; }

        public static bool SUCCEEDED(HResultCode code) { return (int)code >= 0; }

        /// <summary>
        /// DB_E_ERRORSOCCURRED is not counted as an OLE DB failure: the call itself ran, and the
        /// caller reads the per-item statuses to see what went wrong.
        /// </summary>
        public static bool OLEDB_FAILED(HResultCode code)
        {
            return FAILED(code) && code != HResultCode.DB_E_ERRORSOCCURRED;
        }

        public static bool OLEDB_SUCCEEDED(HResultCode code) { return !OLEDB_FAILED(code); }

        /// <summary>
        /// Win32 error code to HRESULT (FACILITY_WIN32). Zero and negative values are already
        /// HRESULTs and are returned as they are.
        /// </summary>
        public static HResultCode HRESULT_FROM_WIN32(int win32_code)
        {
            if (win32_code <= 0)
                return (HResultCode)win32_code;

            return (HResultCode)unchecked((int)(((uint)win32_code & 0x0000FFFF) | (7u << 16) | 0x80000000u));
        }

        /// <summary>
        /// The enum name of a known code, otherwise eight hex digits, e.g. "0x80040E99".
        /// </summary>
        public static string ToHumanName(HResultCode code)
        {
            // E_INVALIDARG also stands under two other names; show the COM one.
            if (code == HResultCode.E_INVALIDARG)
                return "E_INVALIDARG";

            if (Enum.IsDefined(typeof(HResultCode), code))
                return code.ToString();

            return String.Concat("0x", ((int)code).ToString("X8"));
        }
    }
}
