using System;
using System.Globalization;

namespace galvotor.Library.Encryption
{
    /// <summary>
    /// Carries a point in time in encrypted form (the upload's hash key): the round-trip ("o")
    /// text of the time, encrypted with StringCipher under this class's pass phrase. The
    /// receiver decrypts it with Decrypt and can then check how old the request is.
    /// </summary>
    public static class DateTimeCipher
    {
        private const string PassPhrase = "DateTimeCipher";

        public static string Encrypt(DateTimeOffset value)
        {
            return StringCipher.Encrypt(value.ToString("o", CultureInfo.InvariantCulture), PassPhrase);
        }

        public static DateTimeOffset Decrypt(string value)
        {
            return DateTimeOffset.ParseExact(StringCipher.Decrypt(value, PassPhrase), "o", CultureInfo.InvariantCulture);
        }
    }
}
