namespace galvotor.Library.UI.DataProviders.Model
{
    /// <summary>
    /// The model of the explorer view: the language its tree and query windows show their texts
    /// in.
    /// </summary>
    public class DataProviderExplorerModel
    {
        public DataProviderExplorerModel(string languageCode)
        {
            this.LanguageCode = languageCode;
        }

        public string LanguageCode { get; }
    }
}
