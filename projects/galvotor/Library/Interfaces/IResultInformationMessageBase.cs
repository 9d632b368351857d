/*
 * An information message as a string key and its text.
 */
namespace galvotor.Library.Interfaces
{
    public interface IResultInformationMessageBase
    {
        string Key { get; set; }

        string Text { get; set; }
    }
}
