using System.Collections.Generic;
using galvotor.OffSite.Objects.DbDataQuery;

namespace galvotor.OffSite.ServiceLayer.Interfaces.PluginLoader
{
    /// <summary>
    /// How the data queries of the loaded plugins depend on each other: queries of other actions
    /// an action's query refers to (OuterDependencies, by OuterId), and per outer action the fields
    /// referred to ahead (PostfixFragments). Both lists start empty.
    /// </summary>
    public class PluginWorkflow
    {
        private List<IDataQueryContainer> _outerDependencies = new List<IDataQueryContainer>();
        private List<PostfixFragment> _postfixFragments = new List<PostfixFragment>();

        public List<IDataQueryContainer> OuterDependencies { get => _outerDependencies; set => _outerDependencies = value; }

        public List<PostfixFragment> PostfixFragments { get => _postfixFragments; set => _postfixFragments = value; }
    }
}
