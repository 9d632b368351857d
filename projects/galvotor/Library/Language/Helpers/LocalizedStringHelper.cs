/*
 * Builds a localized label for a chain of properties and compares localized strings in one
 * language. The label begins with the display name of the first property's reflected type. Each
 * property's display name is then joined on through the translated PathFormat item.
 */
using galvotor.Library.Language;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Linq.Expressions;
using galvotor.Library.Language.Objects;
using System.Media;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Generics;
using galvotor.Library.Reflection;
using galvotor.Library.Language.Helpers;

namespace galvotor.Library.Language.Helpers
{
    public static class LocalizedStringHelper
    {

        public static ILocalizedString GetPropertyPathWithRootType(List<PropertyInfo> path)
        {

            ILocalizedString localizedString = null;
            // For the path [Customer.Address, Address.City] the result is Format(PathFormat,
            // Format(PathFormat, Customer, Address), City), so "Customer.Address.City" under the
            // default format. An empty list returns null.
            foreach (PropertyInfo pathElement in path)
            {
                if (localizedString == null)
                {
                    localizedString = LanguageManager.GetDisplayName(pathElement.ReflectedType);
                }
                // The lambda is built by hand so that the join format is read from LanguageItems
                // and translated per language.
                var parm = Expression.Parameter(typeof(LanguageItems), "l");
                localizedString = LocalizedString.Format(Expression.Lambda<Func<LanguageItems, string>>(
            Expression.Property(
                parm,
                typeof(LanguageItems).GetMethod("get_PathFormat", new Type[] { })),
               parm
            ), localizedString, LanguageManager.GetDisplayName(pathElement));
            }
            return localizedString;

        }
        public static int Compare(ILocalizedString string1, ILocalizedString string2, string languageCode)
        {
            string sortString1 = string1?.GetString(languageCode);
            string sortString2 = string2?.GetString(languageCode);
            // String.Compare puts null before any string and compares with the current culture.
            return String.Compare(sortString1, sortString2);
        }
    }
}
