/*
 * Names twenty-one OffSite item kinds, such as mappings, config items, workflows and code lists.
 * Values run from zero in declaration order, so inserting or reordering members shifts the numbers
 * of later ones wherever they are stored.
 */
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.OffSite.Enums
{
    [PublicAPI]
    public enum CommunicationTypeEnum
    {
        OffSiteMapping,
        OffSiteValueExpression,
        OffSiteConfigItem,
        OffSiteCodeMapping,
        OffSiteKeyRegistration,
        OffSiteCustomTypeDefinition,
        OffSiteCustomFieldDefinition,
        OffSiteDbDataQuery,
        OffSiteActionDependency,
        OffSiteConfigTree,
        OffSiteWorkflow,
        OffSiteWorkflowActionSubTaskProfile,
        OffSiteWorkflowActionSubTaskCapability,
        OffSiteProfile,
        OffSiteContractProductItem,
        OffSiteCodeList,
        OffSiteTabularDataQuery,
        OffSiteCustomRelationDefinition,
        OffSiteCustomRelationField,
        OffSiteWorkflowPostImportAction,
        OffSiteWorkflowPostImportActionConfigItem
    }
}
