/*
 * A localized string tied to one reflected member and one attribute kind. Its key comes from
 * LanguageManager.GetPathForMember, and so does its text when a default text is set. Without a
 * default text, the member's own name is post-processed instead.
 */
using System.Reflection;

namespace galvotor.Library.Language.Objects
{
    /// <summary>
    /// Provides a localized string using an integer based key.
    /// </summary>
    public class LocalizedStringForLanguageAttributeType : ILocalizedStringWithKey
    {
        private MemberInfo mMemberInfo;

        private LanguageAttributeTypeEnum mLanguageAttributeType;

        private string mDefaultText;

        public LocalizedStringForLanguageAttributeType(MemberInfo memberInfo,
            LanguageAttributeTypeEnum languageAttributeType, string defaultText)
        {
            this.mMemberInfo = memberInfo;
            this.mLanguageAttributeType = languageAttributeType;
            this.mDefaultText = defaultText;
        }

        public string GetKey()
        {
            return LanguageManager.GetPathForMember(this.mMemberInfo, this.mLanguageAttributeType);
        }

        public string GetString(string languageCode)
        {
            // A null default text skips the language lookup, so languageCode is ignored. A Type
            // goes through class-name processing and any other member through member-name
            // processing.
            if (this.mDefaultText == null)
            {
                if (this.mMemberInfo is System.Type)
                {
                    return Helpers.PostProcessor.ProcessNameForClass(this.mMemberInfo.Name);
                }

                return Helpers.PostProcessor.ProcessNameForMemberName(this.mMemberInfo.Name);
            }

            return LanguageManager.GetPathForMember(this.mMemberInfo, this.mLanguageAttributeType, languageCode, this.mDefaultText);
        }
    }
}
