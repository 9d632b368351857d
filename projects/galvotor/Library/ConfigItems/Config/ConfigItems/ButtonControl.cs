/*
 * Concrete button whose click runs the action given at construction, plus any handlers added to
 * Clicked later.
 */
using System;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config.ConfigItems {
    public class ButtonControl : ButtonBase {
        private ILocalizedString _Caption;
        public ButtonControl(Action clicked, ILocalizedString caption) {
            Clicked += clicked;
            Caption = caption;
        }

        public event Action Clicked;

        public override ILocalizedString Caption {
            get {
                return this._Caption;
            }
            set {
                this._Caption = value;
            }
        }

        /// <summary>
        /// With no subscribers, for example when a null action was passed and none were added,
        /// Click does nothing.
        /// </summary>
        public override void Click() {
            this.Clicked?.Invoke();
        }
    }
}
