/*
 * A typed configuration item for file transfer settings whose kind and validation are chosen from
 * the runtime type of the initial value. The constructor fills the base properties, always as
 * read-write, and records that type. IsValid later dispatches on the recorded type, not on
 * whatever Value holds at the time.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language.Objects;
using System.Globalization;

namespace galvotor.Plugins.Base.FileTransfer.Configuration
{
    public class ConfigItem<T> : ConfigItemBase<T>
    {
        private System.Type _typeOfInitialValue;
        private bool _required;

        public ConfigItem(IGroup group,
                        ILocalizedString displayName,
                        ILocalizedString helpText,
                        int sortOrder,
                        bool required,
                        T initialValue)
        {
            this.Group = group;
            this.DisplayName = displayName;
            this.HelpText = helpText;
            this.Permission = PermissionEnum.ReadWrite;
            this.SortOrder = sortOrder;
            this.Value = initialValue;
            // initialValue must not be null, because GetType on null throws; a value of a derived
            // type is recorded as that derived type.
            this._typeOfInitialValue = initialValue.GetType();
            this.Type = GetConfigItemType();
            this._required = required;
        }

        /// <summary>
        /// Only string, bool and int get their own kinds; any other type, e.g. a double, is shown
        /// as String.
        /// </summary>
        private ConfigItemTypeEnum GetConfigItemType()
        {
            var type = this._typeOfInitialValue;

            if (type == typeof(string)) return ConfigItemTypeEnum.String;
            else if (type == typeof(bool)) return ConfigItemTypeEnum.Bool;
            else if (type == typeof(int)) return ConfigItemTypeEnum.Int;
            else return ConfigItemTypeEnum.String;
        }

        /// <summary>
        /// Types other than string, int and bool fall through to the base validation unchanged.
        /// </summary>
        public override bool IsValid(out ILocalizedString validationMessage)
        {
            var type = this._typeOfInitialValue;

            if (type == typeof(string)) return isValidString( out validationMessage);
            else if (type == typeof(int)) return isValidInt(out validationMessage);
            else if (type == typeof(bool)) return isValidBool(out validationMessage);
            else
                return base.IsValid(out validationMessage);
        }

        private bool isValidBool(out ILocalizedString validationMessage)
        {
            // Fails for anything not boxed as bool, including null.
            if (!(Value is bool))
            {
                validationMessage = new LocalizedString<LanguageItems>(l => l.FileTransferConfigItemValidateAsBoolValidationMessage);
                return false;
            }

            validationMessage = null;
            return true;
        }

        private bool isValidInt(out ILocalizedString validationMessage)
        {
            
            // An int item may hold its value as text. The text passes if it parses as an int in
            // the current culture with only surrounding spaces allowed, so " 42 " passes while
            // "-5" and "4.2" fail, because neither a sign nor a decimal point is permitted.
            if (Value is string)
            {
                const NumberStyles style = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;
                var stringValue = Value as string;
                int intValue;
                if (!int.TryParse(stringValue, style, CultureInfo.CurrentCulture, out intValue))
                {
                    validationMessage = new LocalizedString<LanguageItems>(l => l.FileTransferConfigItemValidateAsIntValidationMessageNotAPositiveInteger);
                    return false;
                }
            }
            else if (!(Value is int))
            {
                validationMessage = new LocalizedString<LanguageItems>(l => l.FileTransferConfigItemValidateAsIntValidationMessageNotAnInteger);
                return false;
            }

            // Valid int values return true without calling the base validation.
            validationMessage = null;
            return true;
        }

        private bool isValidString(out ILocalizedString validationMessage)
        {
            if (!(Value is string))
            {
                validationMessage = new LocalizedString<LanguageItems>(l => l.FileTransferConfigItemValidateAsStringValidationMessageNotAString);
                return false;
            }

            var stringValue = Value as string;
            // The required flag is checked only for strings: null, empty or whitespace text fails,
            // and optional empty text goes on to the base validation.
            if (_required && string.IsNullOrWhiteSpace(stringValue))
            {
                validationMessage = new LocalizedString<LanguageItems>(l => l.FileTransferConfigItemValidateAsStringValidationMessageStringValueIsRequired);
                return false;
            }
            return base.IsValid(out validationMessage);

        }
    }
}
