/*
 * Three kinds of language attribute, with LanguageItem as zero; marked serializable.
 */
using System;

namespace galvotor.Library.Language.Objects
{
    [Serializable]
    public enum LanguageAttributeTypeEnum
    {
        LanguageItem = 0,
        DisplayName,
        Description
    }
}
