/*
 * Lists the tables of one schema as TableModel child nodes. The Select is lazy; the base node
 * enumerates it once, on the first read of the children, and keeps the nodes.
 */
namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using Library.DataProviders;

    #endregion

    /// <summary>
    /// Groups the tables of a schema.
    /// </summary>
    public class RootTableModel : TreeNodeModel
    {
        private readonly IDataProviderSchema schema;

        public RootTableModel(IDataProviderSchema schema)
        {
            this.schema = schema;
        }

        protected override IEnumerable<TreeNodeModel> CreateChildren()
        {
            return this.schema.Tables.Select(x => new TableModel(x));
        }
    }
}
