/*
 * A config item of button type that holds an ordered list of ButtonBase instances shown together,
 * plus a flag marking it as a system button. Its typed value is left at default(T).
 */
using System.Collections.Generic;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config.ConfigItems {
    public class ButtonConfigItem<T> : ConfigItemBase<T>, IButtonConfigItemBase
    {
        private IList<ButtonBase> _Buttons;
        private bool _IsSystemButton;

        public ButtonConfigItem()
        {
            this._Buttons = new List<ButtonBase>();
            this.Type = ConfigItemTypeEnum.Button;
            // This runs the Value setter, but no handler can be subscribed yet, so no event
            // reaches anyone.
            this.Value = default(T);
        }

        /// <summary>
        /// The label is used as both the display name and the help text.
        /// </summary>
        public ButtonConfigItem(IGroup group, ILocalizedString label, int sortOrder)
        {
            this._Buttons = new List<ButtonBase>();
            this.DisplayName = label;
            this.Group = group;
            this.HelpText = label;
            this.SortOrder = sortOrder;
            this.Type = ConfigItemTypeEnum.Button;
            this.Value = default(T);
        }

        public bool IsSystemButton
        {
            get
            {
                return _IsSystemButton;
            }
            set
            {
                _IsSystemButton = value;
            }
        }

        /// <summary>
        /// There is no null or duplicate check, so the same button can be added twice.
        /// </summary>
        public void Add(ButtonBase button)
        {
            this._Buttons.Add(button);
        }

        /// <summary>
        /// Returns the live list typed as IEnumerable, so later Add or Clear calls are visible
        /// through an earlier reference.
        /// </summary>
        public IEnumerable<ButtonBase> Buttons
        {
            get
            {
                return this._Buttons;
            }
        }

       
        public void Clear()
        {
            this._Buttons.Clear();
        }
    }
}
