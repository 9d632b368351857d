using galvotor.OffSite.Objects.DbDataQuery;
using galvotor.OffSite.Objects.OffSite.Mapping;

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// Mappingcontainers uses are defined here
    /// </summary>
    public class MappingContainerUseDescriptor
    {
        /// <summary>
        /// Has the same keys as MappingContainerHolder but no MappingContainer object, so it
        /// describes a use without holding the container.
        /// </summary>
        private string? _contractProductId;
        private string? _configItemContainerId;
        private string? _name;
        private string? _linkedContractProductId;
        private string? _linkedConfigItemContainerId;
        /// <summary>
        /// Never null; unset instances take the enum's default member.
        /// </summary>
        private OffSiteMappingTypeEnum _mappingType;
        /// <summary>
        /// For use in find
        /// </summary>
        public string? ContractProductId { get => _contractProductId; set => _contractProductId = value; }
        /// <summary>
        /// ConfigItemContainerId
        /// </summary>
        public string? ConfigItemContainerId { get => _configItemContainerId; set => _configItemContainerId = value; }
        /// <summary>
        /// Name of mappingContainer
        /// </summary>
        public string? Name { get => _name; set => _name = value; }
        /// <summary>
        /// Id for the right joined table
        /// </summary>
        public string? LinkedContractProductId { get => _linkedContractProductId; set => _linkedContractProductId = value; }
        /// <summary>
        /// Configitemid for the right table
        /// </summary>
        public string? LinkedConfigItemContainerId { get => _linkedConfigItemContainerId; set => _linkedConfigItemContainerId = value; }
        /// <summary>
        /// CodeList or ManagedConfigItem type.
        /// </summary>
        public OffSiteMappingTypeEnum MappingType { get => _mappingType; set => _mappingType = value; }
        /// <summary>
        /// Name of the used mapping container (Name).
        /// </summary>
        public string? MappingContainerName => Name;
        /// <summary>
        /// The action that uses the container: the linked config item container.
        /// </summary>
        public string? ActionId => LinkedConfigItemContainerId;
    }
}
