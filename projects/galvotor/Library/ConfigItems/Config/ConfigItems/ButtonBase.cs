/*
 * Abstract base for clickable buttons. Derived classes supply the caption and the click action.
 * The base class holds a stored language string and enabled and visible flags, and reports flag
 * changes to bindings through INotifyPropertyChanged.
 */
using System.Linq.Expressions;
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public abstract class ButtonBase : IButton, System.ComponentModel.INotifyPropertyChanged
    {
        private string _SelectedLanguage;
        /// <summary>
        /// Buttons start enabled and visible.
        /// </summary>
        private bool _Enabled = true;
        private bool _Visible = true;

        protected ButtonBase()
        {
        }

        /// <summary>
        /// Only stored; setting it raises no PropertyChanged.
        /// </summary>
        public virtual string SelectedLanguage
        {
            get
            {
                return _SelectedLanguage;
            }
            set
            {
                _SelectedLanguage = value;
            }
        }

        public abstract ILocalizedString Caption { get; set; }

        public abstract void Click();
        public virtual bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                // Unlike ConfigItemBase, this raises PropertyChanged on every assignment, even
                // when the value is unchanged. Visible below does the same.
                _Enabled = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(ReflectionHelper.PropertyNameFromExpr<bool>(() => Enabled)));
            }
        }

        public virtual bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(ReflectionHelper.PropertyNameFromExpr<bool>(() => Visible)));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    }
}
