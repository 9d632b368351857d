using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Language.Objects;
using System.IO;

namespace galvotor.Library.Language.Helpers
{
    /// <summary>
    /// <see cref="PostProcessor" />This class holds some methods to let a translated string do something.
    /// </summary>
    public static class PostProcessor
    {
        /// <summary>
        /// The mere presence of this file switches debug mode on.
        /// </summary>
        static readonly string DebugModeConfigFilePath = System.IO.Path.Combine(GalvotorFolders.LanguagesFolder.FullName, "languagePostprocessingDebugMode.txt");
        static bool? debugMode = null;
        /// <summary>Get or sets whether the post processor is in debug mode.</summary>
        public static bool DebugMode
        {
            get
            {
                // Checked once and then cached; a file created or removed later has no effect
                // unless DebugMode is set.
                if (debugMode == null)
                {
                    debugMode = File.Exists(DebugModeConfigFilePath);
                }
                return debugMode.Value;
            }
            set
            {
                debugMode = value;
            }
        }
        /// <summary>This is the second postprocessor cycle.</summary>
        /// <param name="translationType">The <see cref="LanguageAttributeTypeEnum"/> of the translation.</param>
        /// <param name="processingStep">The step in which this method call is done.</param>
        /// <param name="translatedString">The translation.</param>
        internal static string TranslationCycle2(LanguageAttributeTypeEnum translationType, string processingStep, string translatedString)
        {
            if (DebugMode) { return DebugModeProcess(translationType, processingStep, translatedString); }
            return translatedString;
        }
        /// <summary>Processes the debug mode: prefixes the <paramref name="translatedString"/> with the translation type and the processing step between square brackets.</summary>
        /// <param name="translationType">The <see cref="LanguageAttributeTypeEnum"/> of the translation.</param>
        /// <param name="processingStep">The step in which this method call is done.</param>
        /// <param name="translatedString">The translation.</param>
        private static string DebugModeProcess(LanguageAttributeTypeEnum translationType, string processingStep, string translatedString)
        {
            string stringWithDebugModeTypeInformation = TranslationCycle1DebugMode(processingStep, translationType);
            // Example: a display name "Name" from "nl" becomes "[_DIS/nl]Name".
            return TranslationCycle2(translatedString, stringWithDebugModeTypeInformation);
        }
        internal static string TranslationCycle2(LanguageAttributeTypeEnum translationType, string processingStep)
        {
            // Used for default texts: the step is shown as "default", for example
            // "[_LI/default]Save".
            if (DebugMode) { return DebugModeProcess(translationType, "default", processingStep); }
            return processingStep;
        }
        /// <summary>The second part of the second postprocessing cycle.</summary>
        /// <param name="translatedString">The translation.</param>
        /// <param name="stringWithDebugModeTypeInformation">The type annotation for debug mode.</param>
        private static string TranslationCycle2(string translatedString, string stringWithDebugModeTypeInformation)
        {
            return $"[{stringWithDebugModeTypeInformation}]{translatedString}";
        }
        private static string TranslationCycle1DebugMode(string completePath, LanguageAttributeTypeEnum translationType)
        {
            string translationTypebit;
            switch (translationType)
            {
                case LanguageAttributeTypeEnum.LanguageItem:
                    translationTypebit = "_LI";
                    break;
                case LanguageAttributeTypeEnum.DisplayName:
                    translationTypebit = "_DIS";
                    break;
                case LanguageAttributeTypeEnum.Description:
                    translationTypebit = "_DES";
                    break;
                default:
                    translationTypebit = "_UNK";
                    break;
            }
            return $"{translationTypebit}/{completePath}";
        }

        /// <summary>Only processes in debug mode, prefixes the string with the safe marker.(Safe mode: all postprocessors shouldn't do anything harmfull to good text.)</summary>
        /// <param name="processingStep">The string to process</param>
        internal static string PostProcessSafe(string processingStep)
        {
            // Example: "Name" becomes "[safe]Name" in debug mode.
            if (DebugMode) { return TranslationCycle2(processingStep, "safe"); }
            return processingStep;
        }
        /// <summary>Only processes in debug mode, prefixes the string with the unsafe marker. (Unsafe mode: postprocessors may do unwanted things to good text)</summary>
        /// <param name="str">the string to process</param>
        internal static string PostProcessUnsafe(string str)
        {
            if (DebugMode) { return TranslationCycle2(str, "unsafe"); }
            return str;
        }

        /// <summary>Makes a display text from a type name without a translation: the generic arity ("`1") is dropped and the words are split, so "CustomerAddress`1" becomes "Customer Address".</summary>
        /// <param name="className">The name of the type.</param>
        internal static string ProcessNameForClass(string className)
        {
            int arity = className.IndexOf('`');
            if (arity >= 0) { className = className.Substring(0, arity); }
            return PostProcessUnsafe(SplitWords(className));
        }

        /// <summary>Makes a display text from a member name without a translation: leading underscores are dropped and the words are split, so "_firstName" becomes "First Name".</summary>
        /// <param name="memberName">The name of the member.</param>
        internal static string ProcessNameForMemberName(string memberName)
        {
            string name = memberName.TrimStart('_');
            if (name.Length > 0) { name = char.ToUpperInvariant(name[0]) + name.Substring(1); }
            return PostProcessUnsafe(SplitWords(name));
        }

        /// <summary>Puts a space before each capital that follows a lower-case letter or digit, and between words joined with '_'.</summary>
        private static string SplitWords(string name)
        {
            var output = new System.Text.StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (c == '_') { if (output.Length > 0 && output[output.Length - 1] != ' ') { output.Append(' '); } continue; }
                if (char.IsUpper(c) && i > 0 && char.IsLetterOrDigit(name[i - 1]) && !char.IsUpper(name[i - 1]) && output.Length > 0 && output[output.Length - 1] != ' ')
                {
                    output.Append(' ');
                }
                output.Append(c);
            }
            return output.ToString().Trim();
        }
    }
}
