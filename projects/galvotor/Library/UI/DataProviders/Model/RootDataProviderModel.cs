namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// The top node of the tree; its children are the data providers. It holds the language of the
    /// texts of the nodes below it.
    /// </summary>
    public class RootDataProviderModel : TreeNodeModel
    {
        private readonly string languageCode;

        public RootDataProviderModel(string languageCode)
        {
            this.languageCode = languageCode;
        }

        public override string LanguageCode => this.languageCode;

        public IEnumerable<DataProviderModel> DataProviders => this.Children.OfType<DataProviderModel>();
    }
}
