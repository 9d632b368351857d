using System;
using System.Security.Cryptography;
using System.Text;

namespace galvotor.Library.Encryption
{
    /// <summary>
    /// One-way hash of a text with a salt: Base64 of SHA-256 over the salt followed by the text.
    /// The same text and salt always give the same result.
    /// </summary>
    public static class PasswordHasher
    {
        public static string GetHashString(string value, string salt)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                return Convert.ToBase64String(sha256.ComputeHash(Encoding.UTF8.GetBytes((salt ?? string.Empty) + value)));
            }
        }
    }
}
