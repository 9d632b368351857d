/*
 * Defines validation attributes that check field values. MustBeUnique remembers each value passed
 * to Execute. When a value repeats, it returns a wrapper holding one ResultInfo with its severity,
 * the offending source field, its own type and a pointer to its static GetResult, which later
 * turns that ResultInfo into a localized message. ValidEmailAddress carries address-count bounds
 * whose setters report changes through OnPropertyChanged, plus a format check built on MailAddress
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Helpers;
using System.Runtime.CompilerServices;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.BaseObjects;
using galvotor.Library.Generics;
using System.Net.Mail;

namespace galvotor.Library.Attributes.Validation
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    [LanguageDisplayName("Must be unique")]
    public class MustBeUnique : BaseValidationAttribute
    {
        /// <summary>
        /// The list lives on the attribute instance, so uniqueness spans every Execute call on the
        /// same instance; nothing in this class clears it.
        /// </summary>
        private List<string> _previousValues = new List<string>();

        public MustBeUnique([CallerLineNumber] int order = 0)
        {
            Order = order;
        }

        public MustBeUnique(SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            Severity = severity;
            Order = order;
        }

        public override BaseResultInfoWrapper Execute(SourceFieldDescription source)
        {
            var baseResultInfoWrapper = new BaseResultInfoWrapper();

            // Values are compared as strings, and a null Value becomes a null entry, so two null
            // values also count as duplicates. For example, the inputs "A", "B", "A" make the
            // third call report a duplicate.
            if (_previousValues.Contains(source.Value?.ToString()))
            {
                var resultInfo = new ResultInfo
                {
                    Severity = Severity,
                    SourceDescriptionList = new List<List<SourceFieldDescription>>
                    {
                        new List<SourceFieldDescription>
                        {
                            source,
                        },
                    },
                    ResultType = GetType(),
                    ResultMethod = ReflectionHelper.GetMethodInfo(
                        (Func<ResultInfo, ILocalizedString>) GetResult),
                };
                baseResultInfoWrapper.ListOfResultInfo.Add(resultInfo);
            }

            // The value is added only after the check, so it is never matched against itself.
            // Repeats are appended too, so the list grows by one on every call.
            _previousValues.Add(source.Value?.ToString());

            return baseResultInfoWrapper;
        }

        /// <summary>
        /// Builds the expression t =&gt; t.FieldMustBeUnique from the property getter and formats
        /// it with the property path as {0} and the value as {1}. It reads the first field of the
        /// first list, which Execute fills with exactly one entry.
        /// </summary>
        public static ILocalizedString GetResult(ResultInfo result)
        {
            var sourceInformation = result?.SourceDescriptionList?.FirstOrDefault()?.FirstOrDefault();

            // Create a parameter expression for the LanguageItems
            var param = Expression.Parameter(typeof(LanguageItems), "t");
            return LocalizedString.Format(
                // Create expression to point to class member
                Expression.Lambda<Func<LanguageItems, string>>(Expression.Property(param,
                    typeof(LanguageItems).GetMethod("get_" + nameof(LanguageItems.FieldMustBeUnique))), param),
                LocalizedStringHelper.GetPropertyPathWithRootType(sourceInformation.PropertyList),
                sourceInformation.Value);
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    [LanguageDisplayName(
        "Email address must be in a valid format and the number of addresses must be less or equal to NumberOfAllowedAddresses and larger or equal to MinimalNumberOfEmailAddresses")]
    public class ValidEmailAddress : BaseValidationAttribute
    {
        private int _numberOfAllowedAddresses;
        private int _minimalNumberOfEmailAddresses;


        public ValidEmailAddress([CallerLineNumber] int order = 0)
        {
            Order = order;
        }

        public ValidEmailAddress(SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            Severity = severity;
            Order = order;
        }

        public int NumberOfAllowedAddresses
        {
            get => _numberOfAllowedAddresses;
            set
            {
                // Passes the property, the old value, whether it equals the new one, and the new
                // value before the field is overwritten, so the callee still sees the previous
                // state.
                OnPropertyChanged(() => NumberOfAllowedAddresses, _numberOfAllowedAddresses,
                    _numberOfAllowedAddresses == value,
                    value);
                _numberOfAllowedAddresses = value;
            }
        }

        public int MinimalNumberOfEmailAddresses
        {
            get => _minimalNumberOfEmailAddresses;
            set
            {
                OnPropertyChanged(() => MinimalNumberOfEmailAddresses, _minimalNumberOfEmailAddresses,
                    _minimalNumberOfEmailAddresses == value,
                    value);
                _minimalNumberOfEmailAddresses = value;
            }
        }


        public static ILocalizedString GetResult(ResultInfo result)
        {
            return null;
        }

        private bool IsValidEmail(string input)
        {
            try
            {
                var mail = new MailAddress(input);

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
