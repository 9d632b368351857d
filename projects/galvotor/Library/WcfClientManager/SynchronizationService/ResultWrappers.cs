/*
 * Each class extends CommunicationBaseResultWrapper with exactly one Result data member of its
 * payload type. Its KnownType attribute registers the matching
 * CommunicationSynchronisationResultWrapperOf subclass, so the serializer accepts an instance of
 * that subclass, marked by xsi:type, wherever the base wrapper is declared. The DataContract Name
 * strings are matched against the service character for character, suffixes included, so renaming
 * a C# class is harmless while editing a Name breaks the match. On the wire the base members come
 * first and Result follows. Every class is partial, so members can be added in another
 * declaration.
 */
namespace galvotor.Library.WcfClientManager.SynchronizationService {

    // The result wrappers of ISynchronizationService that Reference.cs and Reference.2.cs do not
    // hold: the base classes of the synchronisation wrappers, each carrying its Result.

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfWorkflowWrapperdCRFBRiO", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO))]
    public partial class CommunicationResultWrapperOfWorkflowWrapperdCRFBRiO : CommunicationBaseResultWrapper {
        /// <summary>
        /// Result here carries the six flat workflow arrays; a null Result, which is what an absent
        /// element reads as, differs from a WorkflowWrapper whose arrays are all empty.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WorkflowWrapper Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfThemeSyncResult93HfOF9d", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfThemeSyncResult93HfOF9d))]
    public partial class CommunicationResultWrapperOfThemeSyncResult93HfOF9d : CommunicationBaseResultWrapper {
        /// <summary>
        /// Without the KnownType above, a
        /// CommunicationSynchronisationResultWrapperOfThemeSyncResult93HfOF9d arriving in place of
        /// this wrapper would fail to deserialize instead of reaching the caller.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThemeSyncResult Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfProductSynchronisationForContractyHC54eqf", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfProductSynchronisationForContractyHC54eqf))]
    public partial class CommunicationResultWrapperOfProductSynchronisationForContractyHC54eqf : CommunicationBaseResultWrapper {
        /// <summary>
        /// Result carries one ProductSynchronisationForContract, and the wrapper sits in the
        /// Communication namespace whatever namespace the payload's own contract uses.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProductSynchronisationForContract Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfNullableOfguid5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg))]
    public partial class CommunicationResultWrapperOfNullableOfguid5F2dSckg : CommunicationBaseResultWrapper {
        /// <summary>
        /// A Nullable&lt;Guid&gt; lets the service send no id at all: null is written as a nil
        /// element and reads back as null, so HasValue has to be checked before Value, which throws
        /// InvalidOperationException when there is none.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfNullableOfduration5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg))]
    public partial class CommunicationResultWrapperOfNullableOfduration5F2dSckg : CommunicationBaseResultWrapper {
        /// <summary>
        /// A TimeSpan is written as an XML Schema duration, so 90 seconds travels as PT1M30S; null
        /// is a nil element, distinct from TimeSpan.Zero, which travels as PT0S.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.TimeSpan> Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO))]
    public partial class CommunicationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO : CommunicationBaseResultWrapper {
        /// <summary>
        /// Result bundles the four flat custom-definition arrays, and an empty
        /// CustomTypeAndFieldDefinitionWrapper and a null Result are written and read back
        /// differently.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomTypeAndFieldDefinitionWrapper Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfContractThemeSyncResult93HfOF9d", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfContractThemeSyncResult93HfOF9d))]
    public partial class CommunicationResultWrapperOfContractThemeSyncResult93HfOF9d : CommunicationBaseResultWrapper {
        /// <summary>
        /// ContractThemeSyncResult is a separate payload from the ThemeSyncResult above, with its
        /// own wrapper and KnownType subclass, so the two cannot stand in for each other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ContractThemeSyncResult Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfConfigurationWrapperdCRFBRiO", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfConfigurationWrapperdCRFBRiO))]
    public partial class CommunicationResultWrapperOfConfigurationWrapperdCRFBRiO : CommunicationBaseResultWrapper {
        /// <summary>
        /// ConfigurationWrapper comes back as Result, which, as in the other wrappers, is written
        /// after the members inherited from CommunicationBaseResultWrapper.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ConfigurationWrapper Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOflonguHEDJ7Dj", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOflonguHEDJ7Dj))]
    public partial class CommunicationResultWrapperOfArrayOflonguHEDJ7Dj : CommunicationBaseResultWrapper {
        /// <summary>
        /// A long[] is written as a list of long elements in the serializer's arrays namespace; a
        /// nil element reads as null, and an element with no items reads as an empty array.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfguiduHEDJ7Dj", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfguiduHEDJ7Dj))]
    public partial class CommunicationResultWrapperOfArrayOfguiduHEDJ7Dj : CommunicationBaseResultWrapper {
        /// <summary>
        /// Each Guid in the array is written as its hyphenated text, and a malformed item makes the
        /// whole message fail to deserialize rather than being skipped.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5))]
    public partial class CommunicationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5 : CommunicationBaseResultWrapper {
        /// <summary>
        /// The Offline wrappers from here on follow one pattern: Result is an array of the named
        /// record, and a caller that iterates it must allow for null as well as empty.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OfflineAccount[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5))]
    public partial class CommunicationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5 : CommunicationBaseResultWrapper {
        /// <summary>
        /// OfflineCompany records come back in their own wrapper; the KnownType lets a reply typed
        /// as the synchronisation subclass still bind where this wrapper is expected.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OfflineCompany[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOfflineContract9Eu_PidF5", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineContract9Eu_PidF5))]
    public partial class CommunicationResultWrapperOfArrayOfOfflineContract9Eu_PidF5 : CommunicationBaseResultWrapper {
        /// <summary>
        /// Items of OfflineContract[] keep the order in which the service wrote them, since arrays
        /// are read back in document order.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OfflineContract[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5))]
    public partial class CommunicationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5 : CommunicationBaseResultWrapper {
        /// <summary>
        /// A null item inside this array is written as a nil element and reads back as null, so
        /// individual OfflineContractProduct entries can be null even when the array is not.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OfflineContractProduct[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOfflineRole9Eu_PidF5", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineRole9Eu_PidF5))]
    public partial class CommunicationResultWrapperOfArrayOfOfflineRole9Eu_PidF5 : CommunicationBaseResultWrapper {
        /// <summary>
        /// Role records arrive apart from users and from the user-contract-role items, so joining
        /// them is left to the code that reads these results.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OfflineRole[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOfflineUser9Eu_PidF5", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineUser9Eu_PidF5))]
    public partial class CommunicationResultWrapperOfArrayOfOfflineUser9Eu_PidF5 : CommunicationBaseResultWrapper {
        /// <summary>
        /// Users travel in this wrapper apart from their roles, and nothing here caps the number of
        /// items; a large reply is bounded only by the binding's message size quota.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OfflineUser[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5))]
    public partial class CommunicationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5 : CommunicationBaseResultWrapper {
        /// <summary>
        /// This wrapper only carries the OfflineUserContractRole items and checks none of them
        /// against the users, contracts or roles returned by the wrappers above.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OfflineUserContractRole[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho : CommunicationBaseResultWrapper {
        /// <summary>
        /// From here on, Result holds arrays of the OffSite records, here OffSiteContractTemplate,
        /// and each item brings its own IsDeleted flag and ServerTimeStamp.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteContractTemplate[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho : CommunicationBaseResultWrapper {
        /// <summary>
        /// Each OffSiteContractTemplateStyle carries its Logo bytes as base64, so this reply grows
        /// by about four characters for every three logo bytes.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteContractTemplateStyle[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho : CommunicationBaseResultWrapper {
        /// <summary>
        /// OffSiteDbDataQuery items come back in this wrapper, separately from the tabular queries
        /// further down, even though the two record types share six members.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteDbDataQuery[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho : CommunicationBaseResultWrapper {
        /// <summary>
        /// Key registrations come back as one flat array, so any lookup by Key, Hash or the three
        /// indexed fields is up to the receiving code.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteKeyRegistration[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho : CommunicationBaseResultWrapper {
        /// <summary>
        /// Items of all managed list types share this one array and are told apart by each item's
        /// ManagedListTypeName string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteManagedListItem[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp : CommunicationBaseResultWrapper {
        /// <summary>
        /// Each OffSiteMapping may already hold value expressions in MappingProcessors, while the
        /// value-expression wrapper below returns such expressions as a separate flat array.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteMapping[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho : CommunicationBaseResultWrapper {
        /// <summary>
        /// OffSiteNewsItem carries no ContractId, unlike the template, template style, query and
        /// managed-list records returned above.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteNewsItem[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S : CommunicationBaseResultWrapper {
        /// <summary>
        /// OffSiteTabularDataQuery belongs to the .TabularData contract namespace, yet its wrapper
        /// sits in the Communication namespace like every other wrapper here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteTabularDataQuery[] Result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp : CommunicationBaseResultWrapper {
        /// <summary>
        /// In this flat array each OffSiteValueExpression names its mapping through MappingId,
        /// because it is not nested inside an OffSiteMapping as in MappingProcessors.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteValueExpression[] Result { get; set; }
    }

}
