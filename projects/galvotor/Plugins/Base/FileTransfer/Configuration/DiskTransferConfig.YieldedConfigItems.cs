/*
 * Exposes the disk transfer settings as a lazily yielded sequence whose only entry is the delivery
 * location item.
 */
namespace galvotor.Plugins.Base.FileTransfer.Configuration
{
    using System.Collections.Generic;
    using galvotor.Library.ConfigItems.Config;

    public class DiskTransferConfig : FileTransferConfigBase
    {
        public override IEnumerable<IConfigItem> ConfigItems
        {
            get
            {
                yield return this.DeliveryLocationConfigItem;
            }
        }
    }
}
