using System.Collections.Generic;
using galvotor.Library.Mapping;
using galvotor.OffSite.Objects.OffSite.Mapping;

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// A holder class, containing info on a container holding mapping objects, used in  IoC.RegisterMappingContainer and IoC.GetMappingContainer.
    /// </summary>
    public class MappingContainerHolder
    {
        /// <summary>
        /// Every field starts null and the enum starts at its default member, since this class has
        /// no constructor.
        /// </summary>
        private string? _contractProductId;
        private string? _configItemContainerId;
        /// <summary>
        /// The linked ids stay separate from the primary ids, so a holder can describe a join
        /// between two contract and container pairs.
        /// </summary>
        private string? _linkedContractProductId;
        private string? _linkedConfigItemContainerId;
        /// <summary>
        /// A value type, so it is never null and falls back to the enum's default member when not
        /// set.
        /// </summary>
        private OffSiteMappingTypeEnum _mappingType;
        private string? _name;
        /// <summary>
        /// The container object itself is held here, while MappingContainerUseDescriptor keeps the
        /// same keys without it.
        /// </summary>
        private MappingContainer? _mappingContainer;
        /// <summary>
        /// For use in find
        /// </summary>
        public string? ContractProductId { get => _contractProductId; set => _contractProductId = value; }
        /// <summary>
        /// ConfigItemIt
        /// </summary>
        public string? ConfigItemContainerId { get => _configItemContainerId; set => _configItemContainerId = value; }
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
        /// Internal identifier for the left hand side container, equal to name of class of container (in general)
        /// </summary>
        public string? Name { get => _name; set => _name = value; }

        /// <summary>
        /// The object for the left hand side container to add to configItemContainer (tree)
        /// </summary>
        public MappingContainer? MappingContainer { get => _mappingContainer; set => _mappingContainer = value; }

        /// <summary>
        /// The technical name the container is registered under (its Name).
        /// </summary>
        public string? TechnicalName => Name;

        /// <summary>
        /// A holder is active while it holds a mapping container.
        /// </summary>
        public bool IsActive => MappingContainer != null;

        /// <summary>
        /// The mappings of the held container; empty when it holds none.
        /// </summary>
        public List<Mappings> Mappings => MappingContainer?.Mappings ?? new List<Mappings>();
    }
}
