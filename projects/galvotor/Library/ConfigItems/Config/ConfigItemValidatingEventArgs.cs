/*
 * Carries a validation verdict and an optional localized message that Validating handlers fill in
 * and the raising item then reads back.
 */
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config {
    public class ConfigItemValidatingEventArgs : ConfigItemEventArgs {
        private bool _IsValid;
        private ILocalizedString _ValidationMessage;

        /// <summary>
        /// Starts valid with no message, so the result is valid unless some handler sets IsValid to
        /// false.
        /// </summary>
        public ConfigItemValidatingEventArgs() {
            IsValid = true;
            ValidationMessage = null;
        }

        public bool IsValid {
            get {
                return _IsValid;
            }
            set {
                _IsValid = value;
            }
        }
        public ILocalizedString ValidationMessage {
            get {
                return _ValidationMessage;
            }
            set {
                _ValidationMessage = value;
            }
        }
    }
}
