/*
 * Event data holding the previous and the incoming value of a typed config item, raised before the
 * new value is stored.
 */
namespace galvotor.Library.ConfigItems.Config {
    public class ConfigItemValueChangingEventArgs<TValue> : ConfigItemEventArgs {
        private TValue _OldValue;
        private TValue _NewValue;

        /// <summary>
        /// Both start as default(TValue), for example 0 for int or null for string, until the
        /// object initialiser sets them.
        /// </summary>
        public ConfigItemValueChangingEventArgs() {
            OldValue = default(TValue);
            NewValue = default(TValue);
        }

        public TValue OldValue {
            get {
                return _OldValue;
            }
            set {
                _OldValue = value;
            }
        }
        public TValue NewValue {
            get {
                return _NewValue;
            }
            set {
                _NewValue = value;
            }
        }
    }
}
