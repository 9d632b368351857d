/*
 * Cipher kinds, with Undefined as the default zero, and the scopes that encryption can be tied to.
 */
namespace galvotor.Library.Encryption.Services
{
    public enum EncryptionMethodEnum
    {
        Undefined,
        DateTimeCipher,
        PasswordHasher,
        StringCipher,
        Aes256CbcPkcs7
    }


    public enum EncryptionScopeEnum
    {
        ContractPrivateKey,
        GalvotorProfile,
        DataCollectorPlugin,
        DataCollectorActionService
    }
}
