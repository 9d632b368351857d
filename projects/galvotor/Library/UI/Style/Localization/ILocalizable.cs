namespace galvotor.Library.UI.Style.Localization
{
    /// <summary>
    /// A control whose texts follow a language code; LanguageSetter sets it on every such control
    /// under a window.
    /// </summary>
    public interface ILocalizable
    {
        /// <summary>
        /// Setting the code re-reads the control's texts in that language.
        /// </summary>
        string SelectedLanguage { get; set; }
    }
}
