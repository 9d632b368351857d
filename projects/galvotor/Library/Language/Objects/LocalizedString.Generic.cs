using System;
using System.Linq.Expressions;
using System.Reflection;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Reflection;

namespace galvotor.Library.Language.Objects
{
    /// <summary>
    /// Implementation of the ILocalizedString interface used to create localized strings using LINQ.
    /// </summary>
    /// <typeparam name="T">The type containing the property to be localized.</typeparam>
    public class LocalizedString<T> : ILocalizedStringWithKey
           where T : LanguageItemsBase, new()
    {
        private PropertyInfo pi;

        private LanguageItemAttribute attribute;

        public LocalizedString(Expression<Func<T, string>> property)
        {
            // make sure this is a property
            if (property.Body is MemberExpression me)
            {
                // Fields and methods are rejected; only a property expression such as x => x.Title
                // qualifies.
                if (me.Member.MemberType == MemberTypes.Property)
                {
                    // we need at least the translation item attribute
                    PropertyInfo propertyInfo = (PropertyInfo)me.Member;
                    // The attribute is read through CachedReflectionFunctions for typeof(T), not
                    // directly from the expression's member.
                    this.attribute =
                        CachedReflectionFunctions.GetProperty(typeof(T), propertyInfo)
                            .GetAttributeTOfPropertyClass<LanguageItemAttribute>();

                    if (this.attribute != null)
                    {
                        this.pi = propertyInfo;
                    }
                }
            }

            // pi stays null unless both checks pass. A non-property expression, or one without
            // LanguageItemAttribute, therefore throws here. A null expression fails earlier, on
            // property.Body.
            if (this.pi == null)
            {
                throw new ArgumentException("property: Invalid property value");
            }
        }

        public string GetKey()
        {
            return LanguageManager.GetPathForMember(this.pi, this.attribute);
        }

        #region ILocalizedString Members

        public string GetString(string languageCode)
        {
            // The text is read from the T instance loaded for that language, not from the
            // attribute's default text.
            T obj = LanguageManager.Language<T>(languageCode);

            return (string)this.pi.GetValue(obj, null);
        }

        #endregion
    }
}
