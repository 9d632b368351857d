using System.Collections.Generic;

namespace galvotor.Library.Encryption.Services
{
    /// <summary>
    /// Holds the encryption method and key registered for each scope; registering a scope again
    /// replaces its entry.
    /// </summary>
    public class CryptoServiceManager
    {
        private static readonly CryptoServiceManager instance = new CryptoServiceManager();

        private readonly Dictionary<EncryptionScopeEnum, KeyValuePair<EncryptionMethodEnum, string>> services = new Dictionary<EncryptionScopeEnum, KeyValuePair<EncryptionMethodEnum, string>>();

        public static CryptoServiceManager Instance
        {
            get { return instance; }
        }

        public void RegisterService(EncryptionMethodEnum encryptionMethod, EncryptionScopeEnum encryptionScope, string key)
        {
            lock (services)
            {
                services[encryptionScope] = new KeyValuePair<EncryptionMethodEnum, string>(encryptionMethod, key);
            }
        }
    }
}
