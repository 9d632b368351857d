using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace galvotor.Library.Encryption
{
    /// <summary>
    /// Encrypts a text with a pass phrase: AES-256 with a key derived from the pass phrase and a
    /// random salt (PBKDF2, 1000 rounds). The result is Base64 of salt, IV and cipher text, so the
    /// same text gives a different result on every call; Decrypt with the same pass phrase gives
    /// the text back.
    /// </summary>
    public static class StringCipher
    {
        private const int SaltSize = 32;
        private const int IvSize = 16;
        private const int DerivationIterations = 1000;

        public static string Encrypt(string plainText, string passPhrase)
        {
            byte[] salt = RandomBytes(SaltSize);
            byte[] iv = RandomBytes(IvSize);
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);

            using (var password = new Rfc2898DeriveBytes(passPhrase, salt, DerivationIterations))
            using (var aes = Aes.Create())
            {
                aes.Key = password.GetBytes(32);
                aes.IV = iv;
                using (var memoryStream = new MemoryStream())
                {
                    memoryStream.Write(salt, 0, salt.Length);
                    memoryStream.Write(iv, 0, iv.Length);
                    using (var cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                        cryptoStream.FlushFinalBlock();
                        return Convert.ToBase64String(memoryStream.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Throws when the text was not made by Encrypt or the pass phrase differs.
        /// </summary>
        public static string Decrypt(string cipherText, string passPhrase)
        {
            byte[] all = Convert.FromBase64String(cipherText.Trim());
            byte[] salt = new byte[SaltSize];
            byte[] iv = new byte[IvSize];
            Array.Copy(all, 0, salt, 0, SaltSize);
            Array.Copy(all, SaltSize, iv, 0, IvSize);

            using (var password = new Rfc2898DeriveBytes(passPhrase, salt, DerivationIterations))
            using (var aes = Aes.Create())
            {
                aes.Key = password.GetBytes(32);
                aes.IV = iv;
                using (var memoryStream = new MemoryStream(all, SaltSize + IvSize, all.Length - SaltSize - IvSize))
                using (var cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(cryptoStream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static byte[] RandomBytes(int count)
        {
            byte[] bytes = new byte[count];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return bytes;
        }
    }
}
