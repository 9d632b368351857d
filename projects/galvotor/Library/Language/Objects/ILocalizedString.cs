/*
 * A string read per language code; the keyed form also exposes its key.
 */
namespace galvotor.Library.Language.Objects
{
    public interface ILocalizedString
    {
        string GetString(string languageCode);
    }

    public interface ILocalizedStringWithKey : ILocalizedString
    {
        string GetKey();
    }
}
