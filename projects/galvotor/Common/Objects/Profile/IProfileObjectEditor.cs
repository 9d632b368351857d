/*
 * Declare an editor that holds a profile object, a selected language and a validation callback.
 */
namespace galvotor.Common.Objects.Profile
{
    public interface IProfileObjectEditor
    {
        object ProfileObject { get; set; }
        string SelectedLanguage { get; set; }
        ValidationDelegate ValidationCallback { get; set; }
    }
}
