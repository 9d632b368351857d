/*
 * Initialize takes a key; Encrypt and Decrypt each take a DataCryptClass or a string and return a
 * DataCryptClass, and Encrypt can also take a scope.
 */
namespace galvotor.Library.Encryption.Services
{
    public interface ICryptoService
    {
        void Initialize(string key);

        DataCryptClass Encrypt(DataCryptClass item);

        DataCryptClass Encrypt(DataCryptClass item,
            EncryptionScopeEnum scope);

        DataCryptClass Encrypt(string item);

        DataCryptClass Encrypt(string item,
            EncryptionScopeEnum scope);

        DataCryptClass Decrypt(DataCryptClass item);

        DataCryptClass Decrypt(string item);
    }
}
