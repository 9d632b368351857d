/*
 * Declares plain property bags that WCF's DataContractSerializer reads and writes for the
 * synchronisation service. Each class's Name and Namespace pair picks the XML type it matches, and
 * each [DataMember] without a Name is written under its property name. With no Order set, members
 * go out alphabetically, base-class members first, so reordering properties changes nothing on the
 * wire while renaming one does. Records refer to each other only through string or Guid id
 * properties, and two wrapper classes gather related records into flat arrays. Every
 * OffSite-prefixed record carries IsDeleted and ServerTimeStamp, and every class is partial so
 * members can be added in another declaration.
 */
namespace galvotor.Library.WcfClientManager.SynchronizationService {
    using System;
    using System.Runtime.Serialization;

    // The contract-level data contracts of ISynchronizationService (what a contract's
    // configuration, workflows, custom types, mappings, queries, code lists, key registrations,
    // templates, news, managed lists, themes and sessions look like on the wire). The
    // contract-level client maps them onto the contract entities (galvotor.OffSite.Objects) by a
    // JSON round trip or member by member, so each member carries the entity's name and type; an
    // entity enum travels as its number.

    [DataContract(Name="OffSiteConfigTree", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteConfigTree {
        /// <summary>
        /// Id and the link members below (ParentId, ContractId, ProductId, ContractProductId) are
        /// plain strings rather than Guids, so the serializer passes any text through unparsed and
        /// an absent element leaves null.
        /// </summary>
        [DataMember] public string Id { get; set; }
        [DataMember] public string ObjectName { get; set; }
        [DataMember] public string PropertyName { get; set; }
        /// <summary>
        /// Nothing in this class checks that ParentId matches the Id of another tree record; the
        /// link holds only what the service sends.
        /// </summary>
        [DataMember] public string ParentId { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string ProductId { get; set; }
        [DataMember] public string ContractProductId { get; set; }
        [DataMember] public string ConfigItemContainerName { get; set; }
        [DataMember] public string PropertyPath { get; set; }
        /// <summary>
        /// DateTimeOffset is serialized as a UTC DateTime plus an OffsetMinutes count, so 10:00 at
        /// +02:00 travels as 08:00 UTC with 120 and comes back with the same offset; being
        /// non-nullable it is always written, as DateTimeOffset.MinValue when never set.
        /// </summary>
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        /// <summary>
        /// LocalTimeStamp sits beside ServerTimeStamp here, but the contract product item,
        /// template, template style, news, managed list, theme and theme file records further down
        /// carry only ServerTimeStamp.
        /// </summary>
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        /// <summary>
        /// A bool defaults to false, so a record whose IsDeleted element is absent reads as not
        /// deleted; only an explicit true marks it.
        /// </summary>
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteConfigItem", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteConfigItem {
        [DataMember] public string Id { get; set; }
        [DataMember] public string PropertyName { get; set; }
        [DataMember] public string PropertyPath { get; set; }
        /// <summary>
        /// Unlike the int-typed kinds elsewhere in this file, ConfigItemType uses the
        /// ConfigItemTypeEnum type, shared with OffSiteWorkflowPostImportActionConfigItem, so the
        /// value is written through that enum's contract instead of as a bare number.
        /// </summary>
        [DataMember] public ConfigItemTypeEnum ConfigItemType { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string ContractProductId { get; set; }
        /// <summary>
        /// OffSiteConfigTreeId is a string link to an OffSiteConfigTree.Id; the two classes travel
        /// as separate records and nothing here joins them.
        /// </summary>
        [DataMember] public string OffSiteConfigTreeId { get; set; }
        /// <summary>
        /// Content is a free string; the serializer escapes XML characters in it, so markup or JSON
        /// inside needs no extra encoding.
        /// </summary>
        [DataMember] public string Content { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteWorkflow", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteWorkflow {
        /// <summary>
        /// This Id is what the string WorkflowId members of the sub-task profile, capability and
        /// post-import action records hold, all of which travel beside it in WorkflowWrapper.
        /// </summary>
        [DataMember] public string Id { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public bool IsDefault { get; set; }
        [DataMember] public bool SendPartnerUploadNoSuccessNotification { get; set; }
        [DataMember] public bool SendPartnerUploadSuccessNotification { get; set; }
        /// <summary>
        /// WorkflowType and AutoExecuteTypes travel as plain ints, so any number passes through
        /// unchecked, and 0 is what an absent element yields.
        /// </summary>
        [DataMember] public int WorkflowType { get; set; }
        /// <summary>
        /// The session contract further down types AutoExecuteTypes as AutoExecuteTypesEnum, so
        /// copying between the two needs a cast in one direction or the other.
        /// </summary>
        [DataMember] public int AutoExecuteTypes { get; set; }
        /// <summary>
        /// An absent NumberOfSessionsToKeep deserializes as 0, the same as an explicit zero; the
        /// type cannot tell the two apart.
        /// </summary>
        [DataMember] public int NumberOfSessionsToKeep { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteWorkflowActionSubTaskProfile", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteWorkflowActionSubTaskProfile {
        [DataMember] public string Id { get; set; }
        /// <summary>
        /// This record holds only string keys plus ProfileObjectType, which OffSiteProfile also
        /// carries; ProfileId has the same string form as OffSiteProfile.Id, but nothing here
        /// checks that they match.
        /// </summary>
        [DataMember] public string WorkflowId { get; set; }
        [DataMember] public string ConfigItemContainerId { get; set; }
        [DataMember] public string ActionSubTaskId { get; set; }
        [DataMember] public string ProfileObjectType { get; set; }
        [DataMember] public string ProfileId { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteWorkflowActionSubTaskCapability", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteWorkflowActionSubTaskCapability {
        [DataMember] public string Id { get; set; }
        [DataMember] public string WorkflowId { get; set; }
        [DataMember] public string ConfigItemContainerId { get; set; }
        [DataMember] public string ActionSubTaskId { get; set; }
        /// <summary>
        /// CreateAndRegisterHistory is the one setting this record adds to the same WorkflowId,
        /// ConfigItemContainerId and ActionSubTaskId triple that the profile record uses.
        /// </summary>
        [DataMember] public bool CreateAndRegisterHistory { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteProfile", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteProfile {
        [DataMember] public string Id { get; set; }
        /// <summary>
        /// Profiles carry ContractProductId but no ContractId, unlike the post-import action
        /// records that follow.
        /// </summary>
        [DataMember] public string ContractProductId { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string ProfileObjectType { get; set; }
        [DataMember] public string Content { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteWorkflowPostImportAction", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteWorkflowPostImportAction {
        [DataMember] public string Id { get; set; }
        [DataMember] public string ObjectName { get; set; }
        [DataMember] public string WorkflowId { get; set; }
        [DataMember] public string ContractId { get; set; }
        /// <summary>
        /// Ordinal is a bare int; nothing in this class sorts by it or keeps it unique within a
        /// workflow, so any ordering is left to the code that reads these records.
        /// </summary>
        [DataMember] public int Ordinal { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteWorkflowPostImportActionConfigItem", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteWorkflowPostImportActionConfigItem {
        [DataMember] public string Id { get; set; }
        [DataMember] public string PropertyName { get; set; }
        [DataMember] public ConfigItemTypeEnum ConfigItemType { get; set; }
        [DataMember] public string ContractId { get; set; }
        /// <summary>
        /// OffSiteWorkflowPostImportActionId links this config item to an
        /// OffSiteWorkflowPostImportAction.Id; both lists arrive side by side in WorkflowWrapper.
        /// </summary>
        [DataMember] public string OffSiteWorkflowPostImportActionId { get; set; }
        [DataMember] public string Content { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="CustomTypeDefinition", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Library.Orm.CustomFields.Objects")]
    public partial class CustomTypeDefinition {
        /// <summary>
        /// CustomTypeDefinition has its own Namespace, so when it serves as the base of
        /// OffSiteCustomTypeDefinition its seven members are written first, in that namespace,
        /// before the derived members.
        /// </summary>
        [DataMember] public string OrmTypeName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public bool IsConfigurable { get; set; }
        [DataMember] public bool IsEntity { get; set; }
        [DataMember] public string TableName { get; set; }
        [DataMember] public bool IsPersistent { get; set; }
    }

    [DataContract(Name="OffSiteCustomTypeDefinition", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteCustomTypeDefinition : CustomTypeDefinition {
        /// <summary>
        /// These five members follow the base members on the wire, ordered alphabetically among
        /// themselves: ContractId, Id, IsDeleted, LocalTimeStamp, ServerTimeStamp.
        /// </summary>
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteCustomFieldDefinition", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteCustomFieldDefinition : CustomFieldDefinition {
        /// <summary>
        /// The same five-member block is added on top of CustomFieldDefinition, whose own members
        /// are written before it.
        /// </summary>
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteCustomRelationDefinition", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteCustomRelationDefinition : CustomRelationDefinition {
        /// <summary>
        /// CustomRelationDefinition supplies the members serialized ahead of this block, and
        /// OffSiteCustomRelationField records point back to this Id through
        /// CustomRelationDefinitionId.
        /// </summary>
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteCustomRelationField", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteCustomRelationField : CustomRelationField {
        [DataMember] public string Id { get; set; }
        /// <summary>
        /// This class adds no ContractId of its own, unlike its sibling definition classes; it
        /// points to its relation definition instead.
        /// </summary>
        [DataMember] public string CustomRelationDefinitionId { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteMapping", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite.Mapping")]
    public partial class OffSiteMapping {
        /// <summary>
        /// OffSiteMapping and OffSiteValueExpression use a Namespace ending in .Mapping, unlike the
        /// other records here, and each Name and Namespace pair must equal the service's exactly
        /// for the type to match.
        /// </summary>
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractProductId { get; set; }
        [DataMember] public string ConfigItemContainerId { get; set; }
        /// <summary>
        /// MappingType and Trigger are plain ints, so their numbers pass through without any check
        /// against an enum.
        /// </summary>
        [DataMember] public int MappingType { get; set; }
        /// <summary>
        /// LinkedContractProductId and LinkedConfigItemContainerId mirror the ContractProductId and
        /// ConfigItemContainerId pair above, giving the mapping a second product and container by
        /// string.
        /// </summary>
        [DataMember] public string LinkedContractProductId { get; set; }
        [DataMember] public string LinkedConfigItemContainerId { get; set; }
        [DataMember] public string TechnicalName { get; set; }
        [DataMember] public int Trigger { get; set; }
        [DataMember] public string SourceId { get; set; }
        [DataMember] public string DestinationId { get; set; }
        /// <summary>
        /// MappingProcessors nests the value expressions inside the mapping; an absent or nil
        /// element gives null rather than an empty array, so a reader has to test for null before
        /// iterating.
        /// </summary>
        [DataMember] public OffSiteValueExpression[] MappingProcessors { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteValueExpression", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite.Mapping")]
    public partial class OffSiteValueExpression {
        [DataMember] public string Id { get; set; }
        /// <summary>
        /// MappingId repeats the owning mapping's Id inside each nested expression; nothing here
        /// checks it against the array that holds the expression.
        /// </summary>
        [DataMember] public string MappingId { get; set; }
        [DataMember] public string ContractProductId { get; set; }
        [DataMember] public int ObjectType { get; set; }
        [DataMember] public string ObjectId { get; set; }
        [DataMember] public string ObjectValue { get; set; }
        /// <summary>
        /// OrderNumber and the array order as received are independent, as is ParentId, so any sort
        /// or parent lookup is left to the reader.
        /// </summary>
        [DataMember] public int OrderNumber { get; set; }
        [DataMember] public string ParentId { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteDbDataQuery", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteDbDataQuery {
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string ContractProductId { get; set; }
        [DataMember] public string PropertyName { get; set; }
        [DataMember] public string PropertyPath { get; set; }
        [DataMember] public string OffSiteConfigTreeId { get; set; }
        [DataMember] public string DataType { get; set; }
        /// <summary>
        /// DbDataQueryType is the one enum-typed member of this query, whereas
        /// OffSiteTabularDataQuery carries DefinitionType as a free string.
        /// </summary>
        [DataMember] public DbDataQueryTypeEnum DbDataQueryType { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteTabularDataQuery", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite.TabularData")]
    public partial class OffSiteTabularDataQuery {
        /// <summary>
        /// OffSiteTabularDataQuery has a Namespace ending in .TabularData, yet its first six
        /// members match those of OffSiteDbDataQuery by name and type.
        /// </summary>
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string ContractProductId { get; set; }
        [DataMember] public string PropertyName { get; set; }
        [DataMember] public string PropertyPath { get; set; }
        [DataMember] public string OffSiteConfigTreeId { get; set; }
        [DataMember] public string DefinitionType { get; set; }
        /// <summary>
        /// DefinitionType and DefinitionContent are both plain strings that this class neither
        /// parses nor validates.
        /// </summary>
        [DataMember] public string DefinitionContent { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteActionDependency", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteActionDependency {
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string ConfigItemContainerId { get; set; }
        /// <summary>
        /// ConfigItemContainerId and DependsOnConfigItemContainerId form one directed pair of
        /// string keys per record; nothing here looks across records.
        /// </summary>
        [DataMember] public string DependsOnConfigItemContainerId { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteCodeMapping", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteCodeMapping {
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string MappedTableRecordId { get; set; }
        [DataMember] public string MappedTableDefinition { get; set; }
        [DataMember] public string MappedValue { get; set; }
        [DataMember] public string MappedDescription { get; set; }
        /// <summary>
        /// IsNotMapped is a separate flag, so a record can carry MappedValue text and still be
        /// marked not mapped; the class holds both without reconciling them.
        /// </summary>
        [DataMember] public bool IsNotMapped { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteCodeList", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteCodeList {
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string MappedTableDefinition { get; set; }
        /// <summary>
        /// AutoMapSettings is a plain string, so any structure inside it is invisible to the
        /// serializer.
        /// </summary>
        [DataMember] public string AutoMapSettings { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteKeyRegistration", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteKeyRegistration {
        [DataMember] public string Id { get; set; }
        [DataMember] public string Key { get; set; }
        /// <summary>
        /// Key, Hash and Content are independent strings; nothing here computes or checks Hash from
        /// the other two.
        /// </summary>
        [DataMember] public string Hash { get; set; }
        [DataMember] public string TypeDescription { get; set; }
        [DataMember] public string Context { get; set; }
        /// <summary>
        /// IndexedField1 to IndexedField3 are three fixed string slots, so a fourth value would
        /// need a new member on both ends.
        /// </summary>
        [DataMember] public string IndexedField1 { get; set; }
        [DataMember] public string IndexedField2 { get; set; }
        [DataMember] public string IndexedField3 { get; set; }
        [DataMember] public string Content { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public DateTimeOffset LocalTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OffSiteContractProductItem", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteContractProductItem {
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string TypeName { get; set; }
        [DataMember] public string BuildPluginConfigItemKey { get; set; }
        [DataMember] public string BuildPluginConfigItemId { get; set; }
        /// <summary>
        /// Amount and ExpirationDate are nullable, so null is written as a nil element and comes
        /// back as null, distinct from 0 or DateTimeOffset.MinValue, the defaults of the
        /// non-nullable members elsewhere.
        /// </summary>
        [DataMember] public int? Amount { get; set; }
        [DataMember] public DateTimeOffset? ExpirationDate { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        /// <summary>
        /// This record has ServerTimeStamp but no LocalTimeStamp, and IsDeleted is declared before
        /// it; declaration order does not affect the wire, since members go out alphabetically.
        /// </summary>
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="OffSiteContractTemplate", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteContractTemplate {
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string DataType { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public string Template { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="OffSiteContractTemplateStyle", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteContractTemplateStyle {
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string Content { get; set; }
        /// <summary>
        /// Logo is a byte array written as base64 text, where every 3 bytes become 4 characters, so
        /// a 3,000-byte image takes 4,000 characters; null stays null rather than becoming an empty
        /// array.
        /// </summary>
        [DataMember] public byte[] Logo { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="OffSiteNewsItem", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteNewsItem {
        [DataMember] public string Id { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public string Summary { get; set; }
        [DataMember] public string Content { get; set; }
        /// <summary>
        /// CreatedOn is non-nullable, so a news item sent without it reads as
        /// DateTimeOffset.MinValue.
        /// </summary>
        [DataMember] public DateTimeOffset CreatedOn { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="OffSiteManagedListItem", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteManagedListItem {
        [DataMember] public string Id { get; set; }
        [DataMember] public string ContractId { get; set; }
        /// <summary>
        /// Items of different managed lists share this one record shape and are told apart by the
        /// ManagedListTypeName string, with the item itself in Content.
        /// </summary>
        [DataMember] public string ManagedListTypeName { get; set; }
        [DataMember] public string Content { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="OffSiteTheme", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteTheme {
        [DataMember] public string Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Content { get; set; }
        [DataMember] public string SmallLogoFileId { get; set; }
        /// <summary>
        /// Each logo has both an Id string and a nested OffSiteThemeFile, and nothing here keeps
        /// the two in step, so either may be set without the other.
        /// </summary>
        [DataMember] public OffSiteThemeFile SmallLogoFile { get; set; }
        [DataMember] public string LargeLogoFileId { get; set; }
        [DataMember] public OffSiteThemeFile LargeLogoFile { get; set; }
        [DataMember] public string PrintLogoFileId { get; set; }
        [DataMember] public OffSiteThemeFile PrintLogoFile { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="OffSiteThemeFile", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.OffSite")]
    public partial class OffSiteThemeFile {
        [DataMember] public string Id { get; set; }
        [DataMember] public string FileName { get; set; }
        [DataMember] public string MimeType { get; set; }
        [DataMember] public string Hash { get; set; }
        /// <summary>
        /// Content holds the file bytes as base64 text on the wire, beside Hash, which this class
        /// neither computes nor verifies.
        /// </summary>
        [DataMember] public byte[] Content { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="WorkflowWrapper", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.Collections")]
    public partial class WorkflowWrapper {
        /// <summary>
        /// WorkflowWrapper sends the six workflow-related lists flat and unjoined: records point at
        /// each other through WorkflowId, ProfileId and OffSiteWorkflowPostImportActionId strings,
        /// and each array may arrive as null.
        /// </summary>
        [DataMember] public OffSiteWorkflow[] Workflows { get; set; }
        [DataMember] public OffSiteProfile[] Profiles { get; set; }
        [DataMember] public OffSiteWorkflowActionSubTaskProfile[] WorkflowActionSubTaskProfiles { get; set; }
        [DataMember] public OffSiteWorkflowActionSubTaskCapability[] WorkflowActionSubTaskCapabilities { get; set; }
        [DataMember] public OffSiteWorkflowPostImportAction[] WorkflowPostImportActions { get; set; }
        [DataMember] public OffSiteWorkflowPostImportActionConfigItem[] WorkflowPostImportActionConfigItems { get; set; }
    }

    [DataContract(Name="CustomTypeAndFieldDefinitionWrapper", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.Collections")]
    public partial class CustomTypeAndFieldDefinitionWrapper {
        /// <summary>
        /// The four lists are likewise flat: relation fields point to their relation definitions
        /// through CustomRelationDefinitionId rather than being nested inside them.
        /// </summary>
        [DataMember] public OffSiteCustomTypeDefinition[] CustomTypes { get; set; }
        [DataMember] public OffSiteCustomFieldDefinition[] CustomFields { get; set; }
        [DataMember] public OffSiteCustomRelationDefinition[] CustomRelations { get; set; }
        [DataMember] public OffSiteCustomRelationField[] CustomRelationFields { get; set; }
    }

    [DataContract(Name="dtoSynchOnlineDatabaseSession", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Library.SynchronizationObjects")]
    public partial class dtoSynchOnlineDatabaseSession {
        /// <summary>
        /// Session and action ids are Guids, unlike the string ids of the OffSite records, so the
        /// serializer fails on text that is not a Guid, and an absent element reads as Guid.Empty.
        /// </summary>
        [DataMember] public Guid Id { get; set; }
        [DataMember] public Guid WorkflowId { get; set; }
        [DataMember] public string WorkflowName { get; set; }
        /// <summary>
        /// AutoExecuteTypes and Status use enum types from galvotor.OffSite.Objects directly, not
        /// proxy copies, so no numeric cast is needed to hand them to the entity code.
        /// </summary>
        [DataMember] public galvotor.OffSite.Objects.OffSite.Enums.AutoExecuteTypesEnum AutoExecuteTypes { get; set; }
        [DataMember] public galvotor.OffSite.Objects.OffSite.Enums.OffSiteDatabaseSessionStatusEnum Status { get; set; }
        [DataMember] public string StatusDescription { get; set; }
        [DataMember] public DateTimeOffset StartTime { get; set; }
        /// <summary>
        /// DurationInTicks is a long, not a TimeSpan; TimeSpan.FromTicks reads 10,000,000 ticks as
        /// one second, so 90 seconds would travel as 900,000,000.
        /// </summary>
        [DataMember] public long DurationInTicks { get; set; }
        [DataMember] public DateTimeOffset LastActiveTime { get; set; }
        [DataMember] public bool IsActive { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        [DataMember] public Guid CreatedBySessionId { get; set; }
        /// <summary>
        /// Version is a bare long that nothing in this class compares or increments.
        /// </summary>
        [DataMember] public long Version { get; set; }
        [DataMember] public bool IsRanByScheduler { get; set; }
        [DataMember] public Guid SessionCreatedByUserId { get; set; }
        [DataMember] public string PCName { get; set; }
        [DataMember] public string WindowsUserName { get; set; }
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string OsVersion { get; set; }
        [DataMember] public string NetFrameworkVersion { get; set; }
        [DataMember] public string DatabasePath { get; set; }
        [DataMember] public string ApplicationPath { get; set; }
        /// <summary>
        /// The session's actions travel nested in this array, and each action also carries its own
        /// SessionId; nothing here checks that it equals the enclosing session's Id.
        /// </summary>
        [DataMember] public dtoSynchOnlineSessionAction[] dtoSynchOnlineSessionActions { get; set; }
    }

    [DataContract(Name="dtoSynchOnlineSessionAction", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Library.SynchronizationObjects")]
    public partial class dtoSynchOnlineSessionAction {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public Guid SessionId { get; set; }
        [DataMember] public Guid ActionId { get; set; }
        /// <summary>
        /// ActionClassification comes from the OffSite enums, while ActionState comes from
        /// galvotor.Common.Objects.Account.Enums, so the two are typed from different namespaces.
        /// </summary>
        [DataMember] public galvotor.OffSite.Objects.OffSite.Enums.OffSiteSessionActionClassificationEnum ActionClassification { get; set; }
        [DataMember] public string ActionType { get; set; }
        [DataMember] public galvotor.Common.Objects.Account.Enums.SessionActionStateEnum ActionState { get; set; }
        [DataMember] public string ActionStateDescription { get; set; }
        [DataMember] public DateTimeOffset StartTime { get; set; }
        /// <summary>
        /// EndTime is non-nullable, so every action carries a value here, DateTimeOffset.MinValue
        /// if the sender left it unset.
        /// </summary>
        [DataMember] public DateTimeOffset EndTime { get; set; }
        [DataMember] public DateTimeOffset LastActiveTime { get; set; }
        [DataMember] public bool IsActive { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        /// <summary>
        /// ActionExecutionContextContent travels as one opaque string that the serializer does not
        /// look inside.
        /// </summary>
        [DataMember] public string ActionExecutionContextContent { get; set; }
    }

    /// <summary>
    /// The kind of a collector upload; its members are those of the shared
    /// galvotor.Library.SynchronizationObjects.Enums.CollectorUploadTableTypeEnum, whose numbers
    /// the client casts to this type.
    /// </summary>
    [DataContract(Name="CollectorUploadTableTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Library.SynchronizationObjects.Enums")]
    public enum CollectorUploadTableTypeEnum : int {
        /// <summary>
        /// As a data-contract enum, only members marked EnumMember can be serialized, and Undefined
        /// (0) and Data (1) are the whole set, so casting any other number to this type yields a
        /// value the serializer rejects when writing; 0 is also what an unset field of this type
        /// holds.
        /// </summary>
        [EnumMember] Undefined = 0,
        /// <summary>
        /// Data is the only non-default member, so a field initialised by default holds Undefined,
        /// never Data.
        /// </summary>
        [EnumMember] Data = 1,
    }
}
