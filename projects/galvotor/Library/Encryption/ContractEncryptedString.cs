using System;

namespace galvotor.Library.Encryption
{
    /// <summary>
    /// A text kept encrypted with the key of the open contract (StringCipher); only the encrypted
    /// form is stored and serialized.
    /// </summary>
    public class ContractEncryptedString
    {
        /// <summary>
        /// Supplies the key of the open contract; set when the contract is opened. Encrypting or
        /// decrypting without a key throws.
        /// </summary>
        public static Func<string> ContractKeyProvider { get; set; }

        public ContractEncryptedString()
        {
        }

        public ContractEncryptedString(string decryptedValue)
        {
            SetDecryptedString(decryptedValue);
        }

        public string EncryptedValue { get; set; }

        /// <summary>
        /// Null when nothing is stored.
        /// </summary>
        public string GetDecryptedString()
        {
            return EncryptedValue == null ? null : StringCipher.Decrypt(EncryptedValue, GetContractKey());
        }

        public void SetDecryptedString(string value)
        {
            EncryptedValue = value == null ? null : StringCipher.Encrypt(value, GetContractKey());
        }

        private static string GetContractKey()
        {
            string key = ContractKeyProvider?.Invoke();
            if (string.IsNullOrEmpty(key))
            {
                throw new InvalidOperationException("No contract key is available to encrypt or decrypt the value.");
            }
            return key;
        }
    }
}
