/*
 * Runs a validation attribute against one property chosen by a lambda, and supplies event handlers
 * that mark string config items invalid when empty. The lambda is resolved to a PropertyInfo, then
 * wrapped with the given value in a source field description. The ref overload appends the
 * resulting infos to an existing wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using galvotor.Library.Attributes;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.BaseObjects;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using ConfigLanguageItems = galvotor.Library.ConfigItems.Config.LanguageItems;

namespace galvotor.Plugins.Base.Helpers
{
    public static class ValidationHelper
    {
        /// <summary>
        /// The lambda must select a property of T. The attribute gets only that property and the
        /// given value, never an object to read it from.
        /// </summary>
        public static BaseResultInfoWrapper ExecuteValidation<T>(IValidationAttribute validation, Expression<Func<T, object>> field, object value)
        {
            PropertyInfo propertyInfo = ReflectionHelper.GetPropertyInfoFromExpression<T>(field);
            return validation.Execute(new SourceFieldDescription { PropertyList = new List<PropertyInfo> { propertyInfo }, Value = value });
        }

        /// <summary>
        /// retValue and its ListOfResultInfo must be non-null, since results are added to them.
        /// </summary>
        public static void ExecuteValidation<T>(ref BaseResultInfoWrapper retValue, IValidationAttribute validation, Expression<Func<T, object>> field, object value)
        {
            var result = ExecuteValidation<T>(validation, field, value);
            retValue.ListOfResultInfo.AddRange(result.ListOfResultInfo);
        }

        public static void ValidateConfigItemIsNotNullOrWhiteSpace(object sender, ConfigItemValidatingEventArgs e)
        {
            // Whitespace-only text also fails. The args change only on failure, so a valid value
            // leaves IsValid as it was. The sender must be a string config item, or the cast
            // throws.
            if (string.IsNullOrWhiteSpace(((ConfigItemBase<string>)sender).Value))
            {
                e.ValidationMessage = LanguageManager.GetLanguageItemTranslation<ConfigLanguageItems>(x => x.ConfigItemValidateIsRequiredValidationMessage);
                e.IsValid = false;
            }
        }

        public static void ValidateEncrytedConfigItemIsNotNullOrWhiteSpace(object sender, ConfigItemValidatingEventArgs e)
        {
            // Checks the decrypted text, so non-empty encrypted data with an empty plain value
            // still fails.
            if (string.IsNullOrWhiteSpace(((EncryptedStringConfigItem)sender).DecryptedValue))
            {
                e.ValidationMessage = LanguageManager.GetLanguageItemTranslation<ConfigLanguageItems>(x => x.ConfigItemValidateIsRequiredValidationMessage);
                e.IsValid = false;
            }
        }
    }
}
