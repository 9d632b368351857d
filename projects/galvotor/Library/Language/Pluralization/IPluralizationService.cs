namespace galvotor.Library.Language.Pluralization
{
    /// <summary>
    /// Converts nouns of one language between singular and plural.
    /// </summary>
    public interface IPluralizationService
    {
        string Pluralize(string singularNoun);

        string Singularize(string pluralNoun);
    }
}
