/*
 * Base for a file transfer configuration whose ConfigItems are shown or hidden as a group. Setting
 * Visible and attaching a configuration both call UpdateVisibility, so the two may happen in
 * either order. Before AddToConfiguration the flag is only stored; afterwards each change adds or
 * removes every item.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language.Objects;
using System.Collections.Generic;

namespace galvotor.Plugins.Base.FileTransfer.Configuration
{
    public abstract class FileTransferConfigBase
    {
        #region fields
        protected IGroup _group;
        protected IConfiguration _configuration;
        /// <summary>
        /// Defaults to false, so attaching a configuration without setting Visible runs Remove for
        /// every item.
        /// </summary>
        private bool _visible;
        #endregion fields

        #region public properties
        public abstract IEnumerable<IConfigItem> ConfigItems
        {
            get;
        }
        #endregion public properties

        #region constructor

        public FileTransferConfigBase(IGroup group)
        {
            this._group = group;
        }
        #endregion constructor
        #region public methods
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                UpdateVisibility();
            }

        }
        public void AddToConfiguration(IConfiguration configuration)
        {
            this._configuration = configuration;
            this.UpdateVisibility();
        }
        #endregion public methods

        #region private methods
        private void UpdateVisibility()
        {
            if (this._configuration == null) return;
            if (this._visible) foreach (var configItem in this.ConfigItems) this._configuration.Add(configItem);
            else foreach (var configItem in this.ConfigItems) this._configuration.Remove(configItem);
        }

        /// <summary>
        /// Builds an item bound to the group given to the constructor, so derived classes need not
        /// pass it.
        /// </summary>
        protected ConfigItem<T> CreateConfigItem<T>(ILocalizedString displayName, ILocalizedString helpText, int sortOrder, bool required, T initialValue )
        {
            return new ConfigItem<T>(_group, displayName, helpText, sortOrder, required, initialValue);
        }
        #endregion private methods
    }
}
