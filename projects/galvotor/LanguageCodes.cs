namespace galvotor
{
    /// <summary>
    /// Language codes used as language pack names; English is also the fallback language (<see cref="galvotor.Library.Language.LanguageManager.FallbackLanguageCode"/>).
    /// </summary>
    public static class LanguageCodes
    {
        public const string English = galvotor.Library.Language.LanguageManager.FallbackLanguageCode;
    }
}
