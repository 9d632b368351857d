/*
 * Describes how ISystemService results and uploads cross the wire, for DataContractSerializer and
 * WCF message contracts. Every result type derives from CommunicationBaseResultWrapper and adds
 * one Result member of its own type. Two of them have synchronisation subclasses, announced
 * through KnownType so that an instance of the subclass can be read where the base is declared.
 * The serializer matches the Name and Namespace in each attribute, and each property name, against
 * the service's XML, so these have to stay as they are for messages to be read.
 */
namespace galvotor.Library.WcfClientManager.SystemService {
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    // The result wrappers, data contracts and message contracts of ISystemService. The wrappers
    // carry the same data contract names as those of the other services (every service reference
    // holds its own copy). Download hosts, product definitions and file hashes travel as the
    // program's own types (galvotor.Library.Wrappers, galvotor.Library.FileHandlers).

    [DataContract(Name="CommunicationBaseResultWrapper", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationBaseResultWrapper {
        /// <summary>
        /// Null when the service sends no list, because the serializer leaves a missing member at
        /// its default.
        /// </summary>
        [DataMember] public string[] ErrorList { get; set; }
        [DataMember] public string[] InformationList { get; set; }
        /// <summary>
        /// Sent as a member of its own rather than derived from ErrorList, so the client reads the
        /// service's verdict instead of counting errors.
        /// </summary>
        [DataMember] public bool IsSuccessful { get; set; }
        /// <summary>
        /// Null when the response carries no server time stamp.
        /// </summary>
        [DataMember] public DateTimeOffset? LastServerTimeStamp { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfDateTimeOffset5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfDateTimeOffset5F2dSckg : CommunicationBaseResultWrapper {
        /// <summary>
        /// Not nullable, so a response without this member leaves the default DateTimeOffset value;
        /// check IsSuccessful before using it.
        /// </summary>
        [DataMember] public DateTimeOffset Result { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfLogonUsern_SZ_PX08k", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfLogonUsern_SZ_PX08k : CommunicationBaseResultWrapper {
        [DataMember] public LogonUser Result { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfNullableOfguid5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [KnownType(typeof(CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg))]
    public partial class CommunicationResultWrapperOfNullableOfguid5F2dSckg : CommunicationBaseResultWrapper {
        /// <summary>
        /// Null here can be a result the service sent as well as the value left by an error
        /// response.
        /// </summary>
        [DataMember] public Guid? Result { get; set; }
    }

    [DataContract(Name="CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg : CommunicationResultWrapperOfNullableOfguid5F2dSckg {
        /// <summary>
        /// These members come only with the synchronisation subclass; a response that arrives as
        /// the base wrapper carries none of them.
        /// </summary>
        [DataMember] public long ServerSideCount { get; set; }
        [DataMember] public DateTimeOffset? ServerSideMaxTimeStamp { get; set; }
        [DataMember] public DateTimeOffset? ServerSideMaxTimeStampExtra1 { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfNullableOfduration5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [KnownType(typeof(CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg))]
    public partial class CommunicationResultWrapperOfNullableOfduration5F2dSckg : CommunicationBaseResultWrapper {
        /// <summary>
        /// The serializer writes a TimeSpan as an XML duration.
        /// </summary>
        [DataMember] public TimeSpan? Result { get; set; }
    }

    [DataContract(Name="CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg : CommunicationResultWrapperOfNullableOfduration5F2dSckg {
        /// <summary>
        /// Same three members as the Guid synchronisation wrapper; they are repeated because each
        /// subclass has to derive from the base that has its own Result type.
        /// </summary>
        [DataMember] public long ServerSideCount { get; set; }
        [DataMember] public DateTimeOffset? ServerSideMaxTimeStamp { get; set; }
        [DataMember] public DateTimeOffset? ServerSideMaxTimeStampExtra1 { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfboolean", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfboolean : CommunicationBaseResultWrapper {
        /// <summary>
        /// A missing or failed result reads as false, and only IsSuccessful tells that apart from a
        /// real false.
        /// </summary>
        [DataMember] public bool Result { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfstring", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfstring : CommunicationBaseResultWrapper {
        [DataMember] public string Result { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF : CommunicationBaseResultWrapper {
        /// <summary>
        /// DownloadProductDefinitionWrapper and HostDefinition carry no data contract attributes,
        /// so the serializer reads their public read-write properties by name; renaming one changes
        /// what is read.
        /// </summary>
        [DataMember] public galvotor.Library.Wrappers.DownloadProductDefinitionWrapper Result { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfArrayOfHostDefinitionLLUi80rF", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfArrayOfHostDefinitionLLUi80rF : CommunicationBaseResultWrapper {
        /// <summary>
        /// A missing array stays null rather than empty.
        /// </summary>
        [DataMember] public galvotor.Library.Wrappers.HostDefinition[] Result { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfArrayOfOfflineProductVersion9Eu_PidF5", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfArrayOfOfflineProductVersion9Eu_PidF5 : CommunicationBaseResultWrapper {
        [DataMember] public OfflineProductVersion[] Result { get; set; }
    }

    /// <summary>
    /// The user the portal logged on: its id, names and password hash (kept for offline logons)
    /// and the accounts it may open.
    /// </summary>
    [DataContract(Name="LogonUser", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class LogonUser {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string FullName { get; set; }
        [DataMember] public string PasswordHash { get; set; }
        /// <summary>
        /// The accounts arrive as ids only; the array is null when none are sent.
        /// </summary>
        [DataMember] public Guid[] AccountIds { get; set; }
    }

    [DataContract(Name="OfflineProductVersion", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineProductVersion {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public Guid ProductId { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string AssemblyFile { get; set; }
        [DataMember] public string AssemblyName { get; set; }
        [DataMember] public string ClassName { get; set; }
        /// <summary>
        /// ProductScope and ProductType travel as plain integers, so no enum limits the values read
        /// here.
        /// </summary>
        [DataMember] public int ProductScope { get; set; }
        [DataMember] public int ProductType { get; set; }
        [DataMember] public long Version { get; set; }
        [DataMember] public galvotor.Library.FileHandlers.FileHash[] Files { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        /// <summary>
        /// A version with IsDeleted set still arrives as an element of the array; nothing here
        /// filters it out.
        /// </summary>
        [DataMember] public bool IsDeleted { get; set; }
    }

    /// <summary>
    /// Each member travels by its name, not its number, so renaming a member changes the value
    /// exchanged with the service, while renumbering changes only the local value.
    /// </summary>
    [DataContract(Name="DistributedDocumentTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public enum DistributedDocumentTypeEnum : int {
        [EnumMember] Database = 0,
        [EnumMember] InteractiveErrorLogFiles = 1,
        [EnumMember] GalvotorAccontAndContractDatabase = 2,
    }

    /// <summary>
    /// A mail attachment: the file's content as the message body, its mail id and name as
    /// headers.
    /// </summary>
    [MessageContract(WrapperName="UploadMailAttachment", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadMailAttachment {
        /// <summary>
        /// Id and FileName go into SOAP headers because a streamed message contract may hold the
        /// stream as its only body member.
        /// </summary>
        [MessageHeader(Namespace="http://tempuri.org/")] public Guid Id;
        [MessageHeader(Namespace="http://tempuri.org/")] public string FileName;
        /// <summary>
        /// The single body member with Order 0; any further data to send has to become another
        /// header.
        /// </summary>
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)] public System.IO.Stream StreamHolder;
    }

    [MessageContract(WrapperName="UploadMailAttachmentResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadMailAttachmentResponse {
    }
}
