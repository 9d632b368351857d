using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Attributes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using galvotor.Library.Reflection;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.FileHandlers;
using galvotor.Library.Language.Helpers;
using galvotor.Library.Generics;

namespace galvotor.Library.Language
{
    /// <summary>Use this class to customize method names, method parameter names, return types, and all the other data associated to an item which can have languages applied to its properties.</summary>
    public static partial class LanguageManager
    {
        /// <summary>Contains the language code used for example when translation to a specified to a default language pack fails.</summary>
        public const string FallbackLanguageCode = "en";

        /// <summary>
        /// Holds the list of known languages, separate from the per-language pack files.
        /// </summary>
        static string LanguagesFile = System.IO.Path.Combine(GalvotorFolders.LanguagesFolder.FullName, "languages.json");

        sealed partial class LanguagePackForManager
        {
            /// <summary>
            /// Translations are keyed by type name, then item name, then translation type.
            /// </summary>
            private Dictionary<string, Dictionary<string, Dictionary<LanguageAttributeTypeEnum, string>>> completePack;
            private LanguagePack pack;
            internal LanguagePackForManager(LanguagePack pack)
            {
                this.pack = pack;
                this.completePack = new Dictionary<string, Dictionary<string, Dictionary<LanguageAttributeTypeEnum, string>>>();
                this.generate();
            }
        }

        /// <summary>
        /// Packs are loaded once per language code and kept until SaveLanguagePack evicts them; the
        /// dictionary has no locking.
        /// </summary>
        static Dictionary<string, LanguagePackForManager> LanguagePacks = new Dictionary<string, LanguagePackForManager>();
        private static List<Objects.Language> loadLanguagesListFile()
        {
            return JsonObjectHandler.DeserializeFromJsonFile<List<Objects.Language>>(LanguagesFile);
        }

        public static List<Objects.Language> GetAvailableLanguagesFromStorage()
        {
            return loadLanguagesListFile();
        }
        public static void UpdateLocalLanguageListFile(List<Objects.Language> languagesToUpdate)
        {
            var currentLanguageList = loadLanguagesListFile();
            foreach (var languageToUpdate in languagesToUpdate)
            {
                // A missing or empty list file becomes a new list, but only when at least one
                // language is given, so an empty input writes back what was read.
                if (currentLanguageList == null) { currentLanguageList = new List<Objects.Language>(); }
                var existingLanguage = currentLanguageList.Where(c => c.LanguageCode == languageToUpdate.LanguageCode).FirstOrDefault();
                if (existingLanguage == null)
                {
                    currentLanguageList.Add(languageToUpdate);
                }
                else
                {
                    // Only description and flag are updated; the language code stays the match
                    // key.
                    existingLanguage.LanguageDescription = languageToUpdate.LanguageDescription;
                    existingLanguage.CountryFlag = languageToUpdate.CountryFlag;
                }
            }
            JsonObjectHandler.SerializeToJson(currentLanguageList, LanguagesFile);
        }
        /// <summary>Gets the translation of a method or member in the given language, falling back to the fallback language and the default text.</summary>
        /// <param name="memberInfo">The <see cref="MemberInfo"/>Of the member.</param>
        /// <param name="languageAttributeTypeEnum">The <see cref="LanguageAttributeTypeEnum"/>Of the translation.</param>
        /// <param name="languageCode">The language code of the translation.</param>
        /// <param name="defaultText">The text to use when no translation exists.</param>
        internal static string GetPathForMember(MemberInfo memberInfo, LanguageAttributeTypeEnum languageAttributeTypeEnum, string languageCode, string defaultText)
        {
            string typename = GetItemTypeInLocalizedObject(memberInfo);
            string methodName = GetItemNameInLocalizedObject(memberInfo);
            return ValueForLanguageAttribute(languageAttributeTypeEnum, languageCode, typename, methodName, defaultText);
        }

        /// <summary> Generate the path in which the enum translation will be placed. </summary>
        /// <param name="selectedEnum">The type on which this method is called.</param>
        /// <returns>The language item path in which the information is located about this method or member, which looks like this: "Member.MethodName.TranslationType". </returns>
        private static string GetItemNameInLocalizedObject(MemberInfo selectedEnum)
        {
            if (selectedEnum is MethodInfo)
            {
                // Methods get "()" appended so that a method and a property with the same name
                // keep separate translations.
                return selectedEnum.Name + "()";
            }
            return selectedEnum.Name;
        }

        /// <summary> Gives the type on which the item is placed. </summary>
        /// <param name="selectedEnum">The type on which this method is called.</param>
        /// <returns>The language item path in which the information is located about this method or member, which looks like this: "Member.MethodName.TranslationType". </returns>
        private static string GetItemTypeInLocalizedObject(MemberInfo selectedEnum)
        {
            string typename;
            // A top-level type has no reflected type and is keyed by its own full name; a nested
            // type has one and is keyed by its container's full name.
            if (selectedEnum.ReflectedType == null && selectedEnum is Type)
            {
                typename = ((Type)selectedEnum).FullName;
            }
            else
            {
                typename = selectedEnum.ReflectedType.FullName;
            }
            return typename;
        }
        internal static string GetPathForMember(MemberInfo enumeration, DefaultTextAttribute attr)
        {
            return GetPathForMember(enumeration, AttributeHelper.TranslationTypeFromAttribute(attr));
        }

        /// <summary> Generate the path in which the enum translation will be placed. </summary>
        /// <param name="enumeration">The enum on which this method is called.</param>
        /// <param name="languageAttributeTypeEnum">The type of language to retrieve.</param>
        /// <returns>The language item path in which the information is located about this method or member, which looks like this: "Member.MethodName.TranslationType". </returns>
        internal static string GetPathForMember(MemberInfo enumeration, LanguageAttributeTypeEnum languageAttributeTypeEnum)
        {
            string typename = GetItemTypeInLocalizedObject(enumeration);
            string item = GetItemNameInLocalizedObject(enumeration);
            // Example: property Name on Shop.Item with DisplayName gives "Shop.Item.Name."
            // followed by the enum's integer value.
            return $"{typename}.{item}.{(int)languageAttributeTypeEnum}";
        }

        /// <summary>Gets an item from a function defined in <see cref="LanguageItems"/>, sets the path from a <see cref="Language.Objects.Language"/> and a <see cref="GalvotorFolders.LanguagesFolder"/>.</summary>
        /// <typeparam name="T">The type of the class containing the languageCode property, serves intellisense to give the indicated type.</typeparam>
        /// <param name="languageCode">The language code of the language in which to show the item.</param>
        public static T Language<T>(string languageCode) where T : LanguageItemsBase, new()
        {
            // Loads the pack first so the loop below reads from the cache.
            GetLanguagePackForLanguageCodeInitialiseIfNeeded(languageCode);
            T languageItems = new T();
            languageItems.LanguageCode = languageCode;
            Type type = typeof(T);
            var items = CachedReflectionFunctions.GetProperties(type);
            foreach (var propertyInfo in items)
            {
                var attr = CachedReflectionFunctions.GetAttributeTOfPropertyClass<LanguageItemAttribute>(propertyInfo);
                // Properties without LanguageItemAttribute keep whatever value the new instance
                // already had.
                if (attr != null)
                {
                    var langItemTranslation = ValueForLanguageAttribute(attr, languageCode, type.FullName, propertyInfo.Property.Name);
                    propertyInfo.Property.SetValue(languageItems, langItemTranslation, null);
                }
            }
            return languageItems;
        }

        /// <summary>Gets a translated item from a <see cref="LanguageItemsBase"/>.</summary>
        /// <param name="attr">The attribute of the property on class T.</param>
        /// <param name="languageCode">The language code of the language in which to show the item.</param>
        /// <param name="typeName">The full name of the type on which this function is called.</param>
        /// <param name="itemName">The item name of the item on which this method is called.</param>
        private static string ValueForLanguageAttribute(DefaultTextAttribute attr, string languageCode, string typeName, string itemName)
        {
            return ValueForLanguageAttribute(AttributeHelper.TranslationTypeFromAttribute(attr), languageCode, typeName, itemName, attr.DefaultText);
        }

        /// <summary>Method for Language<T>, there is a seperate method for performance.</summary>
        /// <param name="translationType">The type of attribute which is used to give the property the translation a <see cref="LanguageItemAttribute"/>.</param>
        /// <param name="languageCode">The language code of the language in which to show the item.</param>
        /// <param name="typeName">The full name of the type on which this function is called.</param>
        /// <param name="itemName">The item name of the item on which this method is called.</param>
        /// <param name="defaultText">The text to use when no translation exists.</param>
        private static string ValueForLanguageAttribute(LanguageAttributeTypeEnum translationType, string languageCode, string typeName, string itemName, string defaultText)
        {
            var languagePackForLanguageCodePath = GetLanguagePackForLanguageCodeInitialiseIfNeeded(languageCode);
            var returnValue = languagePackForLanguageCodePath.Get(typeName, itemName, translationType);
            // A missing entry retries in the fallback language; only in the fallback language is
            // the default text used, so the recursion stops after one step.
            if (returnValue == null)
            {
                if (languageCode == LanguageManager.FallbackLanguageCode)
                {
                    return PostProcessor.TranslationCycle2(translationType, defaultText);
                }
                return ValueForLanguageAttribute(translationType, LanguageManager.FallbackLanguageCode, typeName, itemName, defaultText);
            }
            return PostProcessor.TranslationCycle2(translationType, languageCode, returnValue);
        }


        #region language pack getting and initialisation
        /// <summary>Gets a <see cref="LanguagePack"/> for a specific language code. <See cref="LanguagePack.LanguageCode"/></summary>
        /// <param name="languageCode">The language code for which a <see cref="LanguagePack"/> needs to be extracted.</param>
        public static LanguagePack GetLanguagePack(string languageCode)
        {
            var languagePackForLanguageCode = GetLanguagePackForLanguageCodeInitialiseIfNeeded(languageCode);
            return languagePackForLanguageCode.GetLanguagePack();
        }
        private static LanguagePackForManager GetLanguagePackForLanguageCodeInitialiseIfNeeded(string languageCode)
        {
            LanguagePackForManager languagePackForLanguageCode;
            // A missing pack file yields an empty pack, which is also cached, so every lookup
            // falls back until the pack is saved.
            if (!LanguagePacks.TryGetValue(languageCode, out languagePackForLanguageCode))
            {
                var getLanguagePack = FileSearchHelper.GetExistingFileContentFromLocation<LanguagePack>(GalvotorFolders.LanguagesFolder.FullName, languageCode);
                if (getLanguagePack == null) { getLanguagePack = new LanguagePack() { LanguageCode = languageCode, TranslationItems = new List<TranslationItem>() }; }
                languagePackForLanguageCode = new LanguagePackForManager(getLanguagePack);
                LanguagePacks.Add(languageCode, languagePackForLanguageCode);
            }

            return languagePackForLanguageCode;
        }

        /// <summary>Saves (overrides) a <see cref="LanguagePack"/> at <see cref="GalvotorFolders.LanguagesFolder"/>, can be retrieved with <see cref="LanguagePack.LanguageCode"/>.</summary>
        /// <param name="languageCode">The language code with which the <see cref="LanguagePack"/> should be retrieved later.</param>
        /// <param name="packToSave">The pack which needs to be saved.</param>
        /// <remarks>The pack will be saved in <see cref="GalvotorFolders.LanguagesFolder.FullName"/> as a json file with name <paramref name="languageCode"/>.json .</remarks>
        public static void SaveLanguagePack(string languageCode, LanguagePack packToSave)
        {
            if (packToSave != null)
            {
                FileSearchHelper.PutFileContentToLocation(GalvotorFolders.LanguagesFolder.FullName, languageCode, packToSave);
            }
            // The cached pack is evicted so the next lookup reloads from disk; this happens even
            // when packToSave is null.
            if (LanguagePacks.ContainsKey(languageCode))
            {
                LanguagePacks.Remove(languageCode);
            }
        }
        #endregion

        #region method translations
        #region language items
        /// <summary>Gets the translation of a item from a <see cref="LanguageItems"/> class. Use this if use want to resolve everything on one point (use with <see cref="Language{T}(string)"/>.</summary>
        /// <param name="memberInfo">The <see cref="MemberInfo"/> on wich the language attribute is placed.</param>
        public static ILocalizedString GetLanguageItemTranslation(MemberInfo memberInfo)
        {
            return AttributeHelper.GetLanguageItemStringFromAttribute<LanguageItemAttribute>(memberInfo);
        }

        /// <summary>Gets the translation of a item from a <see cref="LanguageItems"/> class. Use this if use want to resolve everything on one point (use with <see cref="Language{T}(string)"/>.</summary>
        /// <param name="expr">The linq expression for a class (T), example of expression: x =>X.Item.LanguageItemName. This can also be a method from a class,
        /// for example: x=>{X.MethodY();} will yield access to the language item defined on MethodY (its name will be methodY()).</param>
        public static ILocalizedString GetLanguageItemTranslation<T>(Expression<Func<T, string>> expr)
        {
            return GetLanguageItemTranslation(ReflectionHelper.PropertyInfoFromExpr(expr));
        }
        public static string GetTranslatedItem(MemberInfo memberInfo, string langCode)
        {
            return AttributeHelper.GetLanguageItemStringFromAttribute<LanguageItemAttribute>(memberInfo).GetString(langCode);
        }

        /// <summary>Gets the translation of a item from a <see cref="LanguageItems"/> class. Use this if use want to resolve everything on one point (use with <see cref="Language{T}(string)"/>.</summary>
        /// <param name="expr">The linq expression for a class (T), example of expression: x =>X.Item.LanguageItemName. This can also be a method from a class,
        /// for example: x=>{X.MethodY();} will yield access to the language item defined on MethodY (its name will be methodY()).</param>
        /// <param name="langCode">The language code</param>
        public static string GetTranslatedItem<T>(Expression<Func<T, string>> expr, string langCode)
        {

            return GetTranslatedItem(ReflectionHelper.PropertyInfoFromExpr(expr), langCode);
        }
        #endregion

        internal static string GetTranslatedItem(string typename, string itemName, LanguageAttributeTypeEnum translationType, string LanguageCode)
        {
            var languagePackForLanguageCodePath = GetLanguagePackForLanguageCodeInitialiseIfNeeded(LanguageCode);
            var returnValue = languagePackForLanguageCodePath.Get(typename, itemName, translationType);
            if (returnValue == null)
            {
                if (LanguageCode == LanguageManager.FallbackLanguageCode)
                {
                    // Without any translation the item name itself is returned, only marked as
                    // safe in debug mode.
                    return PostProcessor.PostProcessSafe(itemName);
                }
                return GetTranslatedItem(typename, itemName, translationType, LanguageManager.FallbackLanguageCode);
            }
            return PostProcessor.TranslationCycle2(translationType, LanguageCode, returnValue);
        }
        #region enum translations
        /// <summary>Retrieve translation for one enum item. This method gets all information from the <see cref="MemberInfo"/>Of the selected member.</summary>
        /// <param name="memberInfo"> This is the MemberInfo of the member on wich the <see cref="LanguageDisplayNameAttribute"/> is placed.</param>
        public static ILocalizedString GetDisplayName(MemberInfo memberInfo)
        {
            return AttributeHelper.GetLanguageItemStringFromAttribute<LanguageDisplayNameAttribute>(memberInfo);
        }
        public static ILocalizedString GetDisplayName(Enum value)
        {
            var type = value.GetType();
            // GetEnumName gives null for a value outside the enum's members, and the field lookup
            // then fails.
            return AttributeHelper.GetLanguageItemStringFromAttribute<LanguageDisplayNameAttribute>(type.GetField(type.GetEnumName(value)));
        }
        /// <summary>Retrieve translation for one enum item. This method gets all information from the <see cref="LambdaExpression"/>Of the selected member.</summary>
        /// <typeparam name="T">The type from the <paramref name="expr"/>.</typeparam>
        /// <param name="expr">The expression for which the translation should be returned.</param>
        public static ILocalizedString GetDisplayName<T>(Expression<Func<T, object>> expr)
        {
            return GetDisplayName(ReflectionHelper.PropertyInfoFromExpr(expr));
        }
        public static ILocalizedString GetDisplayName(Delegate expr)
        {
            return GetDisplayName(ReflectionHelper.GetMethodInfo(expr));
        }
        public static ILocalizedString GetMethodDisplayName<T, TResult>(Expression<Func<T, TResult>> expr)
        {
            return GetDisplayName(ReflectionHelper.GetMethodInfo(expr));
        }
        public static ILocalizedString GetMethodDisplayName<T, TParam1, TResult>(Expression<Func<T, Func<TParam1, TResult>>> expr)
        {
            return GetDisplayName(ReflectionHelper.GetMethodInfo(expr));
        }
        /// <summary>Return the description attribute of an element.</summary>
        /// <param name="memberInfo">The <see cref="MemberInfo"/>Of the element to return the description.</param>
        /// <returns>A localized string</returns>
        public static ILocalizedString GetDescription(MemberInfo memberInfo)
        {
            return AttributeHelper.GetLanguageItemStringFromAttribute<LanguageDescriptionAttribute>(memberInfo);
        }
        public static ILocalizedString GetDescription<T>(Expression<Func<T, object>> expr)
        {
            return GetDescription(ReflectionHelper.PropertyInfoFromExpr(expr));
        }
        public static ILocalizedString GetDisplayName(Type type)
        {
            return AttributeHelper.GetLanguageItemStringFromAttribute<LanguageDisplayNameAttribute>(type);
        }
        public static ILocalizedString GetDescription(Type type)
        {
            return AttributeHelper.GetLanguageItemStringFromAttribute<LanguageDescriptionAttribute>(type);
        }
        #endregion
        #endregion
    }
}
