/*
 * Empty event data shared by config item notifications and their derived argument types.
 */
using System;

namespace galvotor.Library.ConfigItems.Config {
    public class ConfigItemEventArgs : EventArgs {
        public ConfigItemEventArgs() {
        }
    }
}
