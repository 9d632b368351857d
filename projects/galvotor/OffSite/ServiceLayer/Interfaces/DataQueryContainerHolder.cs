using System.Collections.Generic;
using galvotor.OffSite.Objects.DbDataQuery;

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// For use in IoC to define a query and the container to attach it to. The query is never executed unless remapped (abandon, remap).
    /// </summary>
    public class DataQueryContainerHolder
    {
        /// <summary>
        /// Every field starts null and has no default, because this class has no constructor logic.
        /// </summary>
        private string? _contractProductId;
        private string? _configItemContainerId;
        private string? _propertyName;
        /// <summary>
        /// Kept separate from PropertyName, so a holder may carry a name without a path or the
        /// reverse.
        /// </summary>
        private string? _propertyPath;
        /// <summary>
        /// Unlike the other fields this one has no access modifier, so it is private by C# default.
        /// </summary>
        IDataQueryContainer? _dataQueryContainer;
        /// <summary>
        /// The contractProductId of the active contract
        /// </summary>

        public string? ContractProductId { get => _contractProductId; set => _contractProductId = value; }
        /// <summary>
        /// ConfigItemContainerId
        /// </summary>
        public string? ConfigItemContainerId { get => _configItemContainerId; set => _configItemContainerId = value; }
        /// <summary>
        /// The LeftPropertyName of the Data Query Container
        /// </summary>
        public string? PropertyName { get => _propertyName; set => _propertyName = value; }
        /// <summary>
        /// The left PropertyPath of the DataQueryContainer
        /// </summary>
        public string? PropertyPath { get => _propertyPath; set => _propertyPath = value; }
        /// <summary>
        /// The object for the left hand side container to add to configItemContainer (tree)
        /// </summary>
        public IDataQueryContainer? DataQueryContainer { get => _dataQueryContainer; set => _dataQueryContainer = value; }
        /// <summary>
        /// The queries a plugin provides for its action (IPluginWithInputSources and
        /// IPluginWithoutInputSources.ProvideDataQuery); never null.
        /// </summary>
        public List<IDataQueryContainer> Queries { get => _queries; set => _queries = value ?? new List<IDataQueryContainer>(); }

        private List<IDataQueryContainer> _queries = new List<IDataQueryContainer>();
    }
}
