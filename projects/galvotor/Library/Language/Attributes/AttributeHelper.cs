/*
 * Finds which language attribute on a member supplies the default text and translation type, and
 * wraps them with the member in a localized string. When the requested attribute is missing, a
 * related language attribute on the same member stands in for it. The remaining methods map
 * between translation enum values, attribute types and attribute type names.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Linq;
using System.Reflection;

namespace galvotor.Library.Language.Attributes
{
    public static class AttributeHelper
    {
        private static Type DefaultTextAttributeType = typeof(DefaultTextAttribute);
        /// <summary>
        /// Fallback order when TAttribute itself is absent: a display name request uses a
        /// LanguageItemAttribute, a language item request uses a LanguageDisplayNameAttribute, and
        /// a description request tries LanguageItemAttribute, then LanguageDisplayNameAttribute;
        /// any other TAttribute gets no fallback.
        /// </summary>
        internal static ILocalizedString GetLanguageItemStringFromAttribute<TAttribute>(MemberInfo memberInfo) where TAttribute : DefaultTextAttribute
        {
            DefaultTextAttribute attribute = GetAttribute<TAttribute>(memberInfo);
            if (attribute == null)
            {
                // Inherited attributes are included, and only those assignable to
                // DefaultTextAttribute count.
                var allAttributes = memberInfo.GetCustomAttributes(true).Where(c => AttributeHelper.DefaultTextAttributeType.IsAssignableFrom(c.GetType()));
                if (allAttributes.Any())
                {
                    if (typeof(TAttribute) == typeof(LanguageDisplayNameAttribute))
                    {
                        attribute = allAttributes.OfType<LanguageItemAttribute>().FirstOrDefault();
                    }
                    else if (typeof(TAttribute) == typeof(LanguageItemAttribute))
                    {
                        attribute = allAttributes.OfType<LanguageDisplayNameAttribute>().FirstOrDefault();
                    }
                    else if (typeof(TAttribute) == typeof(LanguageDescriptionAttribute))
                    {
                        attribute = allAttributes.OfType<LanguageItemAttribute>().FirstOrDefault();
                        if (attribute == null)
                        {
                            attribute = allAttributes.OfType<LanguageDisplayNameAttribute>().FirstOrDefault();
                        }
                    }
                }
            }
            string defaultText = attribute?.DefaultText;
            // The type starts from the requested attribute, so a member with no attribute still
            // gets a type but a null default text.
            LanguageAttributeTypeEnum typeOfAttribute = TranslationTypeFromString(typeof(TAttribute).Name);
            // The type of the attribute actually found wins, so a display name request answered by
            // a LanguageItemAttribute is looked up as LanguageItem.
            if (attribute != null) { typeOfAttribute = TranslationTypeFromString(attribute.GetType().Name); }
            return new LocalizedStringForLanguageAttributeType(memberInfo, typeOfAttribute, defaultText);
        }
        private static TAttribute GetAttribute<TAttribute>(MemberInfo value) where TAttribute : Attribute
        {
            // The search includes inherited attributes, and more than one match of TAttribute
            // makes the framework throw AmbiguousMatchException.
            return (TAttribute)Attribute.GetCustomAttribute(value,
            typeof(TAttribute), true);
        }
        /// <summary>
        /// Only the three enum values map to attribute types; any other value throws
        /// NotImplementedException.
        /// </summary>
        public static Type TranslationTypeEnumMapping(LanguageAttributeTypeEnum enumValue)
        {
            if (enumValue == LanguageAttributeTypeEnum.Description)
            {
                return typeof(LanguageDescriptionAttribute);
            }
            else if (enumValue == LanguageAttributeTypeEnum.DisplayName)
            {
                return typeof(LanguageDisplayNameAttribute);
            }
            else if (enumValue == LanguageAttributeTypeEnum.LanguageItem)
            {
                return typeof(LanguageItemAttribute);
            }
            throw new NotImplementedException();
        }
        public static LanguageAttributeTypeEnum TranslationTypeFromAttribute(DefaultTextAttribute attribute)
        {
            // A null attribute passes a null name on, which matches none of the three names and
            // throws.
            return TranslationTypeFromString(attribute?.GetType().Name);
        }
        /// <summary>
        /// Matching uses the simple type name only, so a name other than these three, such as that
        /// of a derived attribute, throws NotImplementedException.
        /// </summary>
        public static LanguageAttributeTypeEnum TranslationTypeFromString(string stringValue)
        {
            if (stringValue == typeof(LanguageItemAttribute).Name) { return LanguageAttributeTypeEnum.LanguageItem; }
            if (stringValue == typeof(LanguageDisplayNameAttribute).Name) { return LanguageAttributeTypeEnum.DisplayName; }
            if (stringValue == typeof(LanguageDescriptionAttribute).Name) { return LanguageAttributeTypeEnum.Description; }
            throw new NotImplementedException();
        }
    }
}
