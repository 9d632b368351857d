/*
 * Lists the schemas of one database as child nodes, one SchemaModel each, created from the
 * database's Schemas when the node's children are first read and then kept by the base node.
 */
namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using Library.DataProviders;

    #endregion

    /// <summary>
    /// Groups the schemas of a database.
    /// </summary>
    public class RootSchemaModel : TreeNodeModel
    {
        private readonly IDataProviderDatabase database;

        public RootSchemaModel(IDataProviderDatabase database)
        {
            this.database = database;
        }

        protected override IEnumerable<TreeNodeModel> CreateChildren()
        {
            return this.database.Schemas.Select(x => new SchemaModel(x));
        }
    }
}
