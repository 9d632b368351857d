namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// Used for RegisterDependency in IoC. Analyzes dependencies between ContractProductId.
    /// </summary>
    public class ActionDependencyHolder
    {
        /// <summary>
        /// Fixed at construction and read-only afterwards, so a holder never changes between System
        /// and User once registered.
        /// </summary>
        private ActionDependencyHolder.SourceTypeEnum _sourceType;
        /// <summary>
        /// Null until set, since the setters do not require a value at construction.
        /// </summary>
        private string? _configItemContainerId;
        private string? _dependsOnConfigItemContainerId;

        /// <summary>
        /// Used to get correct LoadedAssembly later in plugin array and do not mix configitemcontainerIds
        /// </summary>
        public ActionDependencyHolder(SourceTypeEnum sourceType)
        {
            // Only the source type is taken here; both container ids are left null and must be set
            // through the properties.
            _sourceType = sourceType;
        }
        /// <summary>
        /// System - created by galvotor. User - created by customer.
        /// </summary>
        public ActionDependencyHolder.SourceTypeEnum SourceType { get => _sourceType; }

        /// <summary>
        /// The current product defining a dependency
        /// </summary>
        public string? ConfigItemContainerId { get => _configItemContainerId; set => _configItemContainerId = value; }
        /// <summary>
        /// the current product is dependent on another configItemContainer
        /// </summary>
        public string? DependsOnConfigItemContainerId { get => _dependsOnConfigItemContainerId; set => _dependsOnConfigItemContainerId = value; }
        /// <summary>
        /// System = galvotor created. User = created by the customer, in extending the existing behaviour.
        /// </summary>
        public enum SourceTypeEnum
        {
            /// <summary>
            /// System = galvotor created
            /// </summary>
            System,
            /// <summary>
            /// Customer created
            /// </summary>
            User,
            /// <summary>
            /// Registered by an action of a plugin (RegisterActionDependency)
            /// </summary>
            Action,
            /// <summary>
            /// Loaded from the contract database (OffSiteActionDependency)
            /// </summary>
            Database
        }

    }
}
