/*
 * Holds one typed configuration value plus what a UI needs to show it: item type, group,
 * permission, list choices, labels, sort order, enabled and visible flags, and the reflected
 * property it was created from. The base Value setter raises ValueChanging with the old and new
 * value, stores the value, then raises ValueChanged. Enabled and Visible raise their events only
 * when the value actually changes. Validation is left to Validating subscribers, which fill in a
 * shared event-args object. The untyped GetValue and SetValue pair lets code that knows the item
 * only through a non-generic interface read and write the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config {
    public class ConfigItemBase<TValue> : IConfigItem<TValue>, IConfigItemList {
        private string _Id;
        private ConfigItemTypeEnum _Type;
        private IGroup _Group;
        private PermissionEnum _Permission;
        private TValue _Value;
        /// <summary>
        /// Null until assigned; the constructor creates no list.
        /// </summary>
        private IList<ILocalizedListItem> _ListItems;
        private ILocalizedString _DisplayName;
        private ILocalizedString _HelpText;
        private int _SortOrder;
        /// <summary>
        /// Only stored here; this class never reads it.
        /// </summary>
        private PropertyInfo _OriginalProperty;
        private bool _Enabled = true;
        /// <summary>
        /// Defaults to false, unlike Enabled, so a new item reports itself hidden until Visible is
        /// set.
        /// </summary>
        private bool _Visible;
        private bool _UseLocking;


        /// <summary>
        /// New items start with WriteUser permission; Enabled starts true and Visible false through
        /// the field initialisers.
        /// </summary>
        public ConfigItemBase() {
            Permission = PermissionEnum.WriteUser;
        }

        public string Id {
            get {
                return _Id;
            }
            set {
                _Id = value;
            }
        }
        public virtual ConfigItemTypeEnum Type {
            get {
                return _Type;
            }
            set {
                _Type = value;
            }
        }
        public virtual IGroup Group {
            get {
                return _Group;
            }
            set {
                _Group = value;
            }
        }
        public virtual PermissionEnum Permission {
            get {
                return _Permission;
            }
            set {
                _Permission = value;
            }
        }
        public virtual TValue Value {
            get {
                return _Value;
            }
            // Handlers see the old and new value before the store. If a ValueChanging handler
            // throws, the old value stays in place. ValueChanged fires even when the new value
            // equals the old one.
            set {
                OnValueChanging(_Value, value);
                _Value = value;
                OnValueChanged();
            }
        }
        /// <summary>
        /// Reports the type argument, not the runtime type of the stored value; for example, a
        /// ConfigItemBase&lt;object&gt; holding a string returns object.
        /// </summary>
        public Type GetValueType() {
            return typeof(TValue);
        }
        public virtual IList<ILocalizedListItem> ListItems {
            get {
                return _ListItems;
            }
            set {
                _ListItems = value;
            }
        }
        public virtual ILocalizedString DisplayName {
            get {
                return _DisplayName;
            }
            set {
                _DisplayName = value;
            }
        }
        public virtual ILocalizedString HelpText {
            get {
                return _HelpText;
            }
            set {
                _HelpText = value;
            }
        }
        public virtual int SortOrder {
            get {
                return _SortOrder;
            }
            set {
                _SortOrder = value;
            }
        }

        /// <summary>
        /// The args start valid with no message, and every Validating handler sees the same object,
        /// so the last handler to set IsValid decides the result. With no subscribers, the item is
        /// valid and the message is null.
        /// </summary>
        public virtual bool IsValid(out ILocalizedString validationMessage) {
            OnValidating(out ConfigItemValidatingEventArgs e);

            validationMessage = e.ValidationMessage;
            return e.IsValid;
        }

        public virtual bool Enabled {
            get {
                return _Enabled;
            }
            set {
                // Assigning the current value again raises no EnabledChanged; Visible below
                // follows the same rule.
                if (_Enabled != value) {
                    _Enabled = value;
                    OnEnabledChanged();
                }
            }
        }

        public PropertyInfo OriginalProperty {
            get {
                return _OriginalProperty;
            }
            set {
                _OriginalProperty = value;
            }
        }

        public virtual bool Visible {
            get {
                return _Visible;
            }
            set {
                if (_Visible != value) {
                    _Visible = value;
                    OnVisibleChanged();
                }
            }
        }

        public virtual bool UseLocking {
            get {
                return _UseLocking;
            }
            set {
                _UseLocking = value;
            }
        }

        #region Events

        /// <summary>
        /// Backing delegates for the five events below. Each custom add accessor ignores a handler
        /// already in the invocation list, so subscribing twice does not make it run twice; remove
        /// uses ordinary delegate removal.
        /// </summary>
        private EventHandler<ConfigItemValidatingEventArgs> _Validating;
        private EventHandler<ConfigItemValueChangingEventArgs<TValue>> _ValueChanging;
        private EventHandler<ConfigItemEventArgs> _ValueChanged;
        private EventHandler<ConfigItemEventArgs> _EnabledChanged;
        private EventHandler<ConfigItemEventArgs> _VisibleChanged;

        public event EventHandler<ConfigItemValidatingEventArgs> Validating {
            add {
                if (_Validating == null || !_Validating.GetInvocationList().Contains(value)) {
                    _Validating += value;
                }
            }
            remove {
                _Validating -= value;
            }
        }
        public event EventHandler<ConfigItemValueChangingEventArgs<TValue>> ValueChanging {
            add {
                if (_ValueChanging == null || !_ValueChanging.GetInvocationList().Contains(value)) {
                    _ValueChanging += value;
                }
            }
            remove {
                _ValueChanging -= value;
            }
        }
        public event EventHandler<ConfigItemEventArgs> ValueChanged {
            add {
                if (_ValueChanged == null || !_ValueChanged.GetInvocationList().Contains(value)) {
                    _ValueChanged += value;
                }
            }
            remove {
                _ValueChanged -= value;
            }
        }
        public event EventHandler<ConfigItemEventArgs> EnabledChanged {
            add {
                if (_EnabledChanged == null || !_EnabledChanged.GetInvocationList().Contains(value)) {
                    _EnabledChanged += value;
                }
            }
            remove {
                _EnabledChanged -= value;
            }
        }
        public event EventHandler<ConfigItemEventArgs> VisibleChanged {
            add {
                if (_VisibleChanged == null || !_VisibleChanged.GetInvocationList().Contains(value)) {
                    _VisibleChanged += value;
                }
            }
            remove {
                _VisibleChanged -= value;
            }
        }

        /// <summary>
        /// Virtual, with an out parameter, so a derived item can change how the validation args are
        /// created or raised; IsValid reads its verdict from e.
        /// </summary>
        protected virtual void OnValidating(out ConfigItemValidatingEventArgs e) {
            e = new ConfigItemValidatingEventArgs();

            _Validating?.Invoke(this, e);
        }

        /// <summary>
        /// With no subscribers, the null-conditional call skips building the args object.
        /// </summary>
        private void OnValueChanging(TValue oldValue, TValue newValue) {
            _ValueChanging?.Invoke(this,
                new ConfigItemValueChangingEventArgs<TValue> {
                    OldValue = oldValue, NewValue = newValue
                });
        }

        protected virtual void OnValueChanged() {
            _ValueChanged?.Invoke(this, new ConfigItemEventArgs());
        }

        protected virtual void OnEnabledChanged() {
            _EnabledChanged?.Invoke(this, new ConfigItemEventArgs());
        }

        protected virtual void OnVisibleChanged() {
            _VisibleChanged?.Invoke(this, new ConfigItemEventArgs());
        }

        #endregion

        /// <summary>
        /// Reads through the virtual Value property, so an overridden getter is honoured; value
        /// types are boxed.
        /// </summary>
        public virtual object GetValue() {
            return Value;
        }

        /// <summary>
        /// A direct cast: for example, a boxed int passed to a ConfigItemBase&lt;long&gt; throws
        /// InvalidCastException, and null for a non-nullable value type throws, in both cases
        /// before any event fires.
        /// </summary>
        public virtual void SetValue(object value) {
            Value = (TValue)value;
        }

        /// <summary>
        /// Identical to SetValue in this class; because it is virtual, a derived item can map a
        /// selected entry differently.
        /// </summary>
        public virtual void SetValueThroughSelection(object selectedValue) {
            Value = (TValue)selectedValue;
        }
    }
}
