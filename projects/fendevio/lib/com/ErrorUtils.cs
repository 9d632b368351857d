using System;

namespace fendevio.lib.com
{
    internal static class ErrorUtils
    {
        /// <summary>
        /// The HRESULT an exception stands for: its own HResult when that is a failure code (the
        /// library's errors keep their COM code there), otherwise E_FAIL.
        /// </summary>
        public static HResultCode MapExceptionToHResultCode(Exception exc)
        {
            if (exc == null)
                return HResultCode.E_FAIL;

            HResultCode hr = (HResultCode)exc.HResult;

            if (HResultUtils.FAILED(hr))
                return hr;

            return HResultCode.E_FAIL;
        }
    }
}
