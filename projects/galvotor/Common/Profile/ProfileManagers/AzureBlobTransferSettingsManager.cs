/*
 * Checks whether Azure Blob transfer settings can reach their storage container and reports the
 * outcome as a localized message. The editor and optional contract product id are only passed to
 * the base manager. TestProfile builds a BlobStorage client from the decrypted connection string
 * and container name, then asks it to test the connection.
 */
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.Base;
using galvotor.Common.Profile.Interfaces;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.WindowsAzure.Storage;
using galvotor.Library.Wrappers;

using galvotor.Library.Converters;

namespace galvotor.Common.Profile.ProfileManagers
{
    public class AzureBlobTransferSettingsManager : ProfileManagerBase<AzureBlobTransferSettings>, IProfileTester
    {
        public AzureBlobTransferSettingsManager(IProfileObjectEditor editor, string contractProductId) : base(
            contractProductId, editor)
        {
        }

        public AzureBlobTransferSettingsManager(IProfileObjectEditor editor) : base(null, editor)
        {
            
        }

        public BaseLocalizableResultWrapper TestProfile(object profileObject)
        {
            var result = new BaseLocalizableResultWrapper();
            AzureBlobTransferSettings profileSettings = JsonConverter.JsonCopy<AzureBlobTransferSettings>((AzureBlobTransferSettings)profileObject);

            try
            {
                // A null ConnectionString gives a null connection string to BlobStorage, because
                // of the ?. operator.
                BlobStorage blobContainerClient = new BlobStorage(profileSettings.ConnectionString?.GetDecryptedString(), profileSettings.ContainerName);

                // A false result means the client was built but the test failed; this is reported
                // as a missing container.
                if (!blobContainerClient.TestConnection())
                {
                    result.AddErrorMessage(
                        new LocalizedString("AzureStorageContainerDoesNotExist"));
                }
                else
                {
                    result.AddInfoMessage(
                        new LocalizedString("ConnectionOk"));
                }
            }
            catch
            {
                // Any exception, from building the client or from the test, is reported as an
                // invalid connection string, whatever its real cause.
                result.AddErrorMessage(
                        new LocalizedString("TransferSettingsManagerInvalidConnectionString"));
            }

            return result;
        }
    }
}
