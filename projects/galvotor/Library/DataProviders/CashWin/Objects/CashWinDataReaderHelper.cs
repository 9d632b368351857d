using System;

namespace galvotor.Library.DataProviders.CashWin.Objects
{
    public static class CashWinDataReaderHelper
    {
        /// <summary>
        /// Uppercase hex, two characters a byte and no separators: 0x0A 0xFF give "0AFF"; no bytes
        /// give an empty string.
        /// </summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}
