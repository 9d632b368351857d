/*
 * Plain holder that pairs a display name with a data provider holder and a data provider type
 * holder. Each property only reads or writes its backing field, with no validation or change
 * notification, so every value stays null until a caller sets it.
 */
namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    public class DataSourceTypeItem
    {
        private string _displayName;
        private Library.ConfigItems.Config.ConfigItems.DataProviderHolder _dataProviderHolder;
        private Library.ConfigItems.Config.ConfigItems.DataProviderTypeHolder _dataProviderTypeHolder;
        public DataSourceTypeItem()
        {

        }

        /// <summary>
        /// DisplayName is not derived from either holder, so a caller has to set it on its own.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;

            }
        }

        public Library.ConfigItems.Config.ConfigItems.DataProviderHolder DataProviderHolder
        {
            get { return _dataProviderHolder; }
            set
            {
                _dataProviderHolder = value;

            }
        }

        public Library.ConfigItems.Config.ConfigItems.DataProviderTypeHolder DataProviderTypeHolder
        {
            get { return _dataProviderTypeHolder; }
            set
            {
                _dataProviderTypeHolder = value;

            }
        }


    }
}
