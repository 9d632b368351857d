/*
 * Records one pairing of a connection kind with the Type that DataConnectionConfigItem will create
 * for it.
 */
using galvotor.Library.DataProviders;
using System;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public class DataProviderTypeHolder
    {
        private DataConnectionTypeEnum _dataConnectionType;
        private Type _dataProviderType;

        public DataConnectionTypeEnum DataConnectionType
        {
            get { return this._dataConnectionType; }
        }

        /// <summary>
        /// As in DataProviderHolder, the internal SetValue overloads are chosen by argument type;
        /// AddDataProviderType sets both fields right after construction.
        /// </summary>
        internal void SetValue(DataConnectionTypeEnum value)
        {
            this._dataConnectionType = value;
        }

        public Type DataProviderType
        {
            get { return this._dataProviderType; }
        }

        internal void SetValue(Type dataProviderType)
        {
            this._dataProviderType = dataProviderType;
        }
    }
}
