using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.OffSite.Objects.OffSite.Enums;
using System;

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// RequestedDocumentTypeUseDescriptor
    /// </summary>
    public class RequestedDocumentTypeUseDescriptor
    {
        /// <summary>
        /// All reference fields start null and DocumentType starts at the enum default, since there
        /// is no constructor.
        /// </summary>
        private string? _contractProductId;
        private string? _configItemContainerId;
        /// <summary>
        /// A property rather than an attribute value, so it can change at runtime for the same
        /// source type.
        /// </summary>
        private OffSiteDocumentTypeEnum _documentType;
        /// <summary>
        /// Holds the Type, so callers can compare it without creating an instance.
        /// </summary>
        private Type? _sourceType;
        /// <summary>
        /// /Key for cashed info
        /// </summary>
        public string? ContractProductId { get => _contractProductId; set => _contractProductId = value; }

        /// <summary>
        /// Key for cashed info
        /// </summary>
        public string? ConfigItemContainerId { get => _configItemContainerId; set => _configItemContainerId = value; }

        /// <summary>
        /// Type of document. Attribute can't be used for this, as we may need to vary it run-time (i.e. CreateSystem document 4511020)
        /// </summary>
        public OffSiteDocumentTypeEnum DocumentType { get => _documentType; set => _documentType = value; }
        /// <summary>
        /// Type for used provider. Speed improvement in FileCreationHandler
        /// </summary>
        public Type? SourceType { get => _sourceType; set => _sourceType = value; }
    }
}
