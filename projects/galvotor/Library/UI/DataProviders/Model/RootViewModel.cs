/*
 * Lists the views of one schema as child nodes. A view becomes a plain TableOrViewModel rather
 * than a TableModel, so tables and views differ by node type.
 */
namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using Library.DataProviders;

    #endregion

    /// <summary>
    /// Groups the views of a schema.
    /// </summary>
    public class RootViewModel : TreeNodeModel
    {
        private readonly IDataProviderSchema schema;

        public RootViewModel(IDataProviderSchema schema)
        {
            this.schema = schema;
        }

        protected override IEnumerable<TreeNodeModel> CreateChildren()
        {
            return this.schema.Views.Select(x => new TableOrViewModel(x));
        }
    }
}
