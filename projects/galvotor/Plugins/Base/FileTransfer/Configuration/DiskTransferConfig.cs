/*
 * Disk transfer configuration that exposes a single folder item for the delivery location; the
 * folder must exist, and the item starts empty with sort order 100.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language.Objects;
using galvotor.Plugins.Base;
using System.Collections.Generic;

namespace galvotor.Plugins.Base.FileTransfer.Configuration
{
    public class DiskTransferConfig : FileTransferConfigBase
    {
        public FolderConfigItem DeliveryLocationConfigItem;

        public DiskTransferConfig(Group group) : base(group)
        {
            DeliveryLocationConfigItem = new FolderConfigItem(group,
                new LocalizedString<LanguageItems>(l => l.FileTransferConfigDiskConfigItemFileDeliveryLocationConfigItemDisplayName),
                100)
            { FolderMustExist = true, Value = string.Empty };
        }

        /// <summary>
        /// Returns a new array on each call but always around the same item instance, so the item
        /// the base class adds and later removes is the same object.
        /// </summary>
        public override IEnumerable<IConfigItem> ConfigItems 
            => new []
            {
                DeliveryLocationConfigItem
            };
    }
}
