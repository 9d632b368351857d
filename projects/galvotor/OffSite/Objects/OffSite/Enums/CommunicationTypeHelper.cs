/*
 * Maps a CLR type to the CommunicationTypeEnum member of one of the offsite entity classes.
 * TryGetCommunicationTypeFromType tests the classes in a fixed order and returns the first match,
 * or null if none match. GetCommunicationTypeFromType turns a null result into a
 * CommunicationTypeEnumConversionException. The generic overload passes typeof(T) to it. The class
 * holds no state.
 */
using System;
using galvotor.Common.Objects.Account;
using galvotor.OffSite.Objects.OffSite.TabularData;
using galvotor.OffSite.Objects.OffSite.Mapping;

namespace galvotor.OffSite.Objects.OffSite.Enums
{
    public static class CommunicationTypeHelper
    {
       
        /// <summary>
        /// The result depends only on the type argument T, and item itself is never read. Example:
        /// an OffSiteValueExpression held in a variable typed as object resolves typeof(object).
        /// That matches the first test, so the result is OffSiteMapping.
        /// </summary>
        public static CommunicationTypeEnum GetCommunicationTypeFromType<T>(T item)
        {
            return GetCommunicationTypeFromType(typeof(T));
        }

        /// <summary>
        /// Each test asks whether a listed class can be assigned to type. So type may be the class
        /// itself, or any base type or interface of it. A type derived from a listed class does not
        /// pass that class's test. The first match wins, so order decides broad inputs. Example:
        /// typeof(IOfflineBaseChangeableSynchronizedTable) is implemented by OffSiteMapping and
        /// returns OffSiteMapping, never OffSiteCodeList. A null type throws NullReferenceException
        /// at the first test.
        /// </summary>
        public static CommunicationTypeEnum? TryGetCommunicationTypeFromType(Type type)
        {
            if(type.IsAssignableFrom(typeof(OffSiteMapping)))
            {
                return CommunicationTypeEnum.OffSiteMapping;
            }

            if(type.IsAssignableFrom(typeof(OffSiteValueExpression)))
            {
                return CommunicationTypeEnum.OffSiteValueExpression;
            }

            if(type.IsAssignableFrom(typeof(OffSiteCodeMapping)))
            {
                return CommunicationTypeEnum.OffSiteCodeMapping;
            }

            if(type.IsAssignableFrom(typeof(OffSiteKeyRegistration)))
            {
                return CommunicationTypeEnum.OffSiteKeyRegistration;
            }

            if(type.IsAssignableFrom(typeof(OffSiteCustomTypeDefinition)))
            {
                return CommunicationTypeEnum.OffSiteCustomTypeDefinition;
            }

            if(type.IsAssignableFrom(typeof(OffSiteCustomFieldDefinition)))
            {
                return CommunicationTypeEnum.OffSiteCustomFieldDefinition;
            }

            if(type.IsAssignableFrom(typeof(OffSiteCustomRelationDefinition)))
            {
                return CommunicationTypeEnum.OffSiteCustomRelationDefinition;
            }

            if(type.IsAssignableFrom(typeof(OffSiteCustomRelationField)))
            {
                return CommunicationTypeEnum.OffSiteCustomRelationField;
            }

            if(type.IsAssignableFrom(typeof(OffSiteDbDataQuery)))
            {
                return CommunicationTypeEnum.OffSiteDbDataQuery;
            }

            if(type.IsAssignableFrom(typeof(OffSiteTabularDataQuery)))
            {
                return CommunicationTypeEnum.OffSiteTabularDataQuery;
            }

            if(type.IsAssignableFrom(typeof(OffSiteActionDependency)))
            {
                return CommunicationTypeEnum.OffSiteActionDependency;
            }

            if (type.IsAssignableFrom(typeof(OffSiteConfigTree)))
            {
                return CommunicationTypeEnum.OffSiteConfigTree;
            }

            if (type.IsAssignableFrom(typeof(OffSiteConfigItem)))
            {
                return CommunicationTypeEnum.OffSiteConfigItem;
            }

            if (type.IsAssignableFrom(typeof(OffSiteWorkflow)))
            {
                return CommunicationTypeEnum.OffSiteWorkflow;
            }

            if (type.IsAssignableFrom(typeof(OffSiteWorkflowActionSubTaskProfile)))
            {
                return CommunicationTypeEnum.OffSiteWorkflowActionSubTaskProfile;
            }

            if (type.IsAssignableFrom(typeof(OffSiteWorkflowActionSubTaskCapability)))
            {
                return CommunicationTypeEnum.OffSiteWorkflowActionSubTaskCapability;
            }

            if (type.IsAssignableFrom(typeof(OffSiteWorkflowPostImportAction)))
            {
                return CommunicationTypeEnum.OffSiteWorkflowPostImportAction;
            }

            if (type.IsAssignableFrom(typeof(OffSiteWorkflowPostImportActionConfigItem)))
            {
                return CommunicationTypeEnum.OffSiteWorkflowPostImportActionConfigItem;
            }

            if (type.IsAssignableFrom(typeof(OffSiteProfile)))
            {
                return CommunicationTypeEnum.OffSiteProfile;
            }     

            if(type.IsAssignableFrom(typeof(OffSiteCodeList)))
            {
                return CommunicationTypeEnum.OffSiteCodeList;
            }
            
            // Reached only when no listed class is assignable to type.
            return null;
        }

        public static CommunicationTypeEnum GetCommunicationTypeFromType(Type type)
        {
            var comtype = TryGetCommunicationTypeFromType(type);
            if (comtype != null) return (CommunicationTypeEnum)comtype;
            // FullName is put into the message so the failing type can be named. For a generic
            // type parameter, FullName is null, which leaves only the prefix.
            throw new CommunicationTypeEnumConversionException("Cannot find communication type for: " + type.FullName);
        }
    }
}
