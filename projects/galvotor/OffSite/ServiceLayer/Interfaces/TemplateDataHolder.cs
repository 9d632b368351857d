using galvotor.OffSite.Objects.OffSite.Enums;

using System;
using System.Collections;
using System.Collections.Generic;

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// A holder for sending data for templating in the ViewData.
    /// </summary>
    public class TemplateDataHolder
    {
        /// <summary>
        /// Every field starts null and DocumentType starts at the enum default, since there is no
        /// constructor.
        /// </summary>
        private string? _contractProductId;
        private string? _actionId;
        private string? _propertyDescriptor;
        /// <summary>
        /// Describes the element type of Data, because the non-generic IEnumerable loses it;
        /// nothing checks that the two match.
        /// </summary>
        private Type? _type;
        /// <summary>
        /// May stay null when no source type exists.
        /// </summary>
        private IEnumerable? _data;
        private OffSiteDocumentTypeEnum _documentType;
        /// <summary>
        /// Null and an empty array both mean no source types, so consumers should handle both.
        /// </summary>
        private Type[]? _sourceTypes;
        /// <summary>
        /// For use in find
        /// </summary>
        public string? ContractProductId { get => _contractProductId; set => _contractProductId = value; }
        /// <summary>
        /// Which ActionId to use.
        /// </summary>
        public string? ActionId { get => _actionId; set => _actionId = value; }
        /// <summary>
        /// The name of the property holding data, that will be used within a razor template, i.e. @Model.@PropertyDescriptor to set the Model for the data to send.
        /// </summary>
        public string? PropertyDescriptor { get => _propertyDescriptor; set => _propertyDescriptor = value;}
        /// <summary>
        /// The type of T in the containing IEnumerable(T).
        /// </summary>
        public Type? Type { get => _type; set => _type = value; }
        /// <summary>
        /// Data(list) to return from model(of T). May be left empty if no source type exists (i.e. for empty controller documents).
        /// </summary>
        public IEnumerable? Data { get => _data; set => _data = value; }
        /// <summary>
        /// Type of document. Attribute can't be used for this, as we may need to vary it run-time (i.e. CreateSystem document 4511020)
        /// </summary>
        public OffSiteDocumentTypeEnum DocumentType {get => _documentType; set => _documentType = value; }

        /// <summary>
        /// Define multiple sourceTypes which are used by the view to resolve a given field for templating for a given resource.
        /// </summary>
        public Type[]? SourceTypes { get => _sourceTypes; set => _sourceTypes = value; }
    }
}
