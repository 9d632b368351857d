using System;

namespace galvotor.Library.ConfigItems.Config
{
    /// <summary>
    /// The kinds of config item container, as reported by IConfigItemContainer.ConfigItemType.
    /// </summary>
    public enum ConfigItemContainerTypeEnum
    {
        Plugin,
        Container,
        Action,
        PostImportAction,

        // Other names the callers use for the members above.
        WorkerServicePlugin = Plugin,
        POSTIMPORTACTION = PostImportAction
    }
}
