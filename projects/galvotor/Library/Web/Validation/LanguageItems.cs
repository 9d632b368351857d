/*
 * Holds validation and refresh messages as string properties. Each property carries its English
 * default text in a LanguageDisplayName attribute, and each stays null until it is assigned.
 */
using galvotor.Library.Language.Objects.Attributes;
namespace galvotor.Library.Web.Validation
{
    public class LanguageItems
    {
        [LanguageDisplayName("The given text is not a valid email address")]
        public string InvalidEmail { get; set; }
        [LanguageDisplayName("The given text did not pass the requirements.")]
        public string InvalidStrongPassword { get; set; }
        [LanguageDisplayName("The given text is not an ip.")]
        public string InvalidIp { get; set; }

        [LanguageDisplayName("Required")]
        public string InvalidRequired { get; set; }
        [LanguageDisplayName("Validation messages that could not be matched to an input field:")]
        public string ValidationMessageGeneralUnmatchedInputFields { get; set; }

        /// <summary>
        /// The default text embeds line breaks as \n escapes, so it appears as several paragraphs
        /// when shown.
        /// </summary>
        [LanguageDisplayName("There is a new version of the Portal, and the site needs refreshing.\n\nIf you click [OK], the site will be refreshed automatically within a few seconds.\n\nIf you click [Cancel], you can refresh later (by clicking on the logo).\n\n")]
        public string RefreshMessage { get; set; }
    }
}
