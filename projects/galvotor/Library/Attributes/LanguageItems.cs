/*
 * Declares localizable message templates for field checks as string properties, each with its
 * default English text in a LanguageItem attribute. The numbered placeholders are filled by
 * position, as MustBeUnique.GetResult does with FieldMustBeUnique by passing the property path and
 * then the value.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Attributes
{
    public class LanguageItems :LanguageItemsBase
    {
        [LanguageItem("Length of field '{0}' should not exceed {1} characters. (Value: '{2}')")]
        public string FieldLengthMaxFailed { get; set; }

        [LanguageItem("Length of field '{0}' should be at least {1} characters. (Value: '{2}')")]
        public string FieldLengthMinFailed { get; set; }

        [LanguageItem("Length of field '{0}' should be exactly {1} characters. (Value: '{2}')")]
        public string FieldLengthExactFailed { get; set; }

        [LanguageItem("Date in field '{0}' should not exceed {1}. (Value: '{2}')")]
        public string DateMaxFailed { get; set; }

        [LanguageItem("Date in field '{0}' should be at least {1}. (Value: '{2}')")]
        public string DateMinFailed { get; set; }

        /// <summary>
        /// Here {1} takes the offending character and {2} the allowed list, so callers pass four
        /// arguments with the raw value last.
        /// </summary>
        [LanguageItem("Data in field '{0}' has char {1} which is not present in inclusion list: {2}. (Value: '{3}')")]
        public string LimitCharSetIncludeFailed { get; set; }

        [LanguageItem("Data in field '{0}' has char {1} which is present in exclusion list: {2}. (Value: '{3}')")]
        public string LimitCharSetExclusionFailed { get; set; }

        [LanguageItem("Data in field '{0}' should be unique across all records. (Value: '{1}')")]
        public string FieldMustBeUnique { get; set; }
    }
}
