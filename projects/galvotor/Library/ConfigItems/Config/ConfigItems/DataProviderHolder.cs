/*
 * Pairs an id and a display name with a ready IDataProvider instance, which
 * DataConnectionConfigItem returns for KnownConnection.
 */
using galvotor.Library.DataProviders;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public class DataProviderHolder
    {
        private string _dataProviderId;
        private ILocalizedString _displayName;
        private IDataProvider _dataProvider;

        public DataProviderHolder()
        {
        }

        public string DataProviderId
        {
            get { return this._dataProviderId; }
        }

        /// <summary>
        /// The three internal SetValue overloads are chosen by the argument's static type. Code in
        /// the same assembly can change a holder, while other code sees only the read-only
        /// properties.
        /// </summary>
        internal void SetValue(string value)
        {
            this._dataProviderId = value;
        }

        public ILocalizedString DisplayName
        {
            get { return this._displayName; }
        }

        internal void SetValue(ILocalizedString value)
        {
            this._displayName = value;
        }

        public IDataProvider DataProvider
        {
            get { return this._dataProvider; }
        }

        internal void SetValue(IDataProvider value)
        {
            this._dataProvider = value;
        }
    }
}
