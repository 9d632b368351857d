/*
 * Reports whether a plugin config container and every one of its ancestors are enabled, treating a
 * null container as disabled.
 */
using galvotor.Library.ConfigItems.Config;

namespace galvotor.Common.Tools
{
    public static class ConfigItemContainerHelper
    {
        public static bool IsHierarchyEnabled(IPluginConfigItemContainer configItemContainer)
        {
            if (configItemContainer == null)
            {
                return false;
            }

            IPluginConfigItemContainer currentConfigItemContainer = configItemContainer;
            bool isEnabled = currentConfigItemContainer.IsEnabled.Value;
            // The walk stops at the first disabled container or at the root. Each Parent is cast
            // to the plugin container interface, so a parent of another kind throws
            // InvalidCastException.
            while (isEnabled && currentConfigItemContainer.Parent != null)
            {
                currentConfigItemContainer = (IPluginConfigItemContainer)currentConfigItemContainer.Parent;
                isEnabled &= currentConfigItemContainer.IsEnabled.Value;
            }
            return isEnabled;
        }
    }
}
