/*
 * Plain data holder for one data-connection setting, stored as DataConnectionConfigItem.Value; it
 * adds no checks of its own.
 */
using galvotor.Library.Encryption;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public class DataConnectionProperties
    {
        private DataConnectionTypeEnum _dataConnectionType;
        /// <summary>
        /// Template plus encrypted placeholders. It stays null until
        /// DataConnectionConfigItem.SetConnectionString creates it, and GetConnectionString returns
        /// null while it is null.
        /// </summary>
        private ContractStringWithEncryptedPlaceholders _connectionString;
        /// <summary>
        /// DataConnectionConfigItem reads this to resolve a provider type for kinds other than
        /// KnownConnection.
        /// </summary>
        private string _providerTypeDescriptor;
        /// <summary>
        /// DataConnectionConfigItem reads this on the KnownConnection path to find a stored
        /// provider instance by id.
        /// </summary>
        private string _dataProviderId;

        public DataConnectionProperties()
        {
        }

        public DataConnectionTypeEnum DataConnectionType
        {
            get { return _dataConnectionType; }
            set { this._dataConnectionType = value; }
        }

        public ContractStringWithEncryptedPlaceholders ConnectionString
        {
            get { return _connectionString; }
            set { this._connectionString = value; }
        }

        public string ProviderTypeDescriptor
        {
            get { return _providerTypeDescriptor; }
            set { this._providerTypeDescriptor = value; }
        }

        public string DataProviderId
        {
            get { return _dataProviderId; }
            set { this._dataProviderId = value; }
        }
    }
}
