/*
 * Hold the outcome of validating a profile object: a validity flag, a message, an icon and
 * per-property errors. When no message or icon was set, both are derived from the property errors.
 * Profile managers add localized messages with Add, and any such message makes the result invalid.
 * ValidationDelegate is the shape of a validator returning such a result. Combine merges several
 * results into one that is valid only if all inputs are, joins their messages, and prefers the
 * Warning icon over Ok.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using galvotor.Library.Language.Objects;

namespace galvotor.Common.Objects.Profile
{
    public delegate ProfileValidationResult ValidationDelegate(object profileObject);

    public class ProfileValidationResult
    {
        public string Message
        {
            get
            {
                // A null or whitespace-only stored text falls back to GetDefaultMessage, so with
                // no message set, a single property error becomes the message.
                return !string.IsNullOrWhiteSpace(_message) ? _message : GetDefaultMessage();
            }
            set
            {
                _message = value;
            }
        }
        private string _message;

        public Image Icon
        {
            get
            {
                return _icon ?? GetDefaultIcon();
            }
            set
            {
                _icon = value;
            }
        }
        private Image _icon;

        public Dictionary<string, string> PropertyErrors { get; private set; }

        public bool IsValid
        {
            get
            {
                // The result is invalid while any ProfileValidationMessage exists. Otherwise,
                // unless validity was set explicitly, it is computed once on first read from the
                // raw stored message and the property errors, then cached. Errors added after that
                // first read no longer change it, so add property errors before reading IsValid. A
                // stored message, even a blank one, counts against validity.
                return ProfileValidationMessages.Count == 0 && (_isValid ?? (_isValid = _message == null && (PropertyErrors == null || PropertyErrors.Count == 0)) == true);
            }
            set
            {
                _isValid = value;
            }
        }
        private bool? _isValid;

        /// <summary>
        /// Ranks used by Combine, where the lower number wins, so Warning (1) takes precedence over
        /// Ok (2).
        /// </summary>
        private const int WarningInt32Value = 1;
        private const int OkInt32Value = 2;

        /// <summary>
        /// The messages the profile managers add; the result is invalid while it holds any.
        /// </summary>
        public List<ProfileValidationMessage> ProfileValidationMessages { get; } = new List<ProfileValidationMessage>();

        /// <summary>
        /// A valid result without messages, to which the profile managers add theirs.
        /// </summary>
        public ProfileValidationResult()
        {
        }

        /// <summary>
        /// Any message added here makes IsValid false, whatever was set through the setter.
        /// </summary>
        public void Add(ILocalizedString message, PropertyInfo property = null)
        {
            ProfileValidationMessages.Add(new ProfileValidationMessage(message, property));
        }

        public ProfileValidationResult(bool isValid, Image icon, string message)
        {
            // Sets the flag explicitly, so the first-read computation in IsValid is bypassed.
            IsValid = isValid;
            // When no icon is given, the icon follows the flag: Ok when valid, Warning otherwise.
            Icon = icon ?? (isValid ? galvotor.Common.Objects.Profile.IconTypeEnum.Ok.GetImage() : galvotor.Common.Objects.Profile.IconTypeEnum.Warning.GetImage());
            Message = message;
        }

        public string GetPropertyError(string property)
        {
            if (PropertyErrors == null)
            {
                return null;
            }

            string message;

            // TryGetValue leaves message null when the property has no error.
            PropertyErrors.TryGetValue(property, out message);

            return message;
        }

        public void AddPropertyError(string property, string message)
        {
            if (PropertyErrors == null)
            {
                PropertyErrors = new Dictionary<string, string>();
            }

            // The dictionary is created on first use, which is why readers check it for null. The
            // first message for a property is kept and later ones for the same property are
            // dropped.
            if (!PropertyErrors.ContainsKey(property))
            {
                PropertyErrors.Add(property, message);
            }
        }

        public static ProfileValidationResult Combine(params ProfileValidationResult[] validationResults)
        {
            if (validationResults == null || validationResults.Length == 0)
            {
                throw new ArgumentException("At least one validation result expected.");
            }

            // A single result is returned as it is, not copied into a new one.
            if (validationResults.Length == 1)
            {
                return validationResults[0];
            }

            bool isValid = true;
            string message = null;
            Image icon = null;
            for (int i = 0; i < validationResults.Length; i++)
            {
                ProfileValidationResult validationResult = validationResults[i];

                if (!validationResult.IsValid)
                {
                    isValid = false;
                }

                if (!string.IsNullOrWhiteSpace(validationResult.Message))
                {
                    // Blank messages are skipped and the rest are joined with Environment.NewLine;
                    // for example, 'A', a blank, then 'B' gives 'A', a newline, 'B'.
                    message += (message != null ? Environment.NewLine : "") + validationResult.Message;
                }

                // Keeps the icon with the lowest rank. For Ok, Warning, Ok: the first Ok is taken,
                // Warning replaces it because 2 > 1, and the last Ok leaves it unchanged.
                if (validationResult.Icon != null && (icon == null || GetInt32Value(icon) > GetInt32Value(validationResult.Icon)))
                {
                    icon = validationResult.Icon;
                }
            }

            // Only validity, message and icon carry over; the inputs' property errors and message
            // lists are not copied, though they already count through each input's IsValid and
            // Message.
            return new ProfileValidationResult(isValid, icon, message);
        }

        public static int GetInt32Value(Image icon)
        {
            // Matches by reference against the images that GetImage returns. An icon that is
            // neither throws NotSupportedException, which Combine reaches when it compares such an
            // icon.
            if (icon == IconTypeEnum.Warning.GetImage())
            {
                return WarningInt32Value;
            }

            if (icon == IconTypeEnum.Ok.GetImage())
            {
                return OkInt32Value;
            }

            throw new NotSupportedException();
        }

        private string GetDefaultMessage()
        {
            // Two or more errors give a generic text, exactly one gives that error's own text, and
            // none gives null.
            if (PropertyErrors != null && PropertyErrors.Count > 1)
            {
                return "Some of the profile properties values are invalid.";
            }

            if (PropertyErrors != null && PropertyErrors.Count == 1)
            {
                foreach (string value in PropertyErrors.Values)
                {
                    return value;
                }
            }

            return null;
        }

        private Image GetDefaultIcon()
        {
            // Returns Warning when there is at least one property error, otherwise Ok.
            if (PropertyErrors != null && PropertyErrors.Count >= 1)
            {
                return IconTypeEnum.Warning.GetImage();
            }

            return IconTypeEnum.Ok.GetImage();
        }
    }
}
