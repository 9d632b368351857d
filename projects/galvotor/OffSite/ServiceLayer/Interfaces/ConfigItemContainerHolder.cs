using galvotor.Library.ConfigItems.Config; 

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// A holder class, containing info on a container holding mapping objects, used in  IoC.RegisterConfigItemContainer and IoC.GetConfigItemContainer.
    /// </summary>
    public class ConfigItemContainerHolder
    {
        /// <summary>
        /// Null until set, since the empty constructor assigns nothing.
        /// </summary>
        private string? _contractProductId;
        /// <summary>
        /// Held as the interface, so any IPluginConfigItemContainer implementation can be stored
        /// without conversion.
        /// </summary>
        private IPluginConfigItemContainer? _configItemContainer;

        /// <summary>
        /// Build an instance of this class.
        /// </summary>
        public ConfigItemContainerHolder()
        { }
        /// <summary>
        /// For use in find
        /// </summary>
        public string? ContractProductId { get => _contractProductId; set => _contractProductId = value; }

        /// <summary>
        /// The root, to registrer in IoC
        /// </summary>
        public IPluginConfigItemContainer? ConfigItemContainer { get => _configItemContainer; set => _configItemContainer = value; }
    }
}
