namespace galvotor.Library.WcfClientManager.SystemService {
    using System;

    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SystemService.ISystemService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISystemService
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetServerDateTimeUtc", ReplyAction="http://tempuri.org/ISystemService/GetServerDateTimeUtcResponse")]
        CommunicationResultWrapperOfDateTimeOffset5F2dSckg GetServerDateTimeUtc();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/Logon", ReplyAction="http://tempuri.org/ISystemService/LogonResponse")]
        CommunicationResultWrapperOfLogonUsern_SZ_PX08k Logon(string userName, string passWord);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/SetDatabaseId", ReplyAction="http://tempuri.org/ISystemService/SetDatabaseIdResponse")]
        CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg SetDatabaseId(System.Guid accountId, System.Guid databaseId, string databaseIdPath, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetVersionNumber", ReplyAction="http://tempuri.org/ISystemService/GetVersionNumberResponse")]
        string GetVersionNumber();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/IsVersionLatestForProduct", ReplyAction="http://tempuri.org/ISystemService/IsVersionLatestForProductResponse")]
        CommunicationResultWrapperOfboolean IsVersionLatestForProduct(string product, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch, long currentVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/CouldNotLoginWithoutUIOnPC", ReplyAction="http://tempuri.org/ISystemService/CouldNotLoginWithoutUIOnPCResponse")]
        CommunicationResultWrapperOfboolean CouldNotLoginWithoutUIOnPC(System.Guid userId, string pcName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/SendCollectorSchedulerReport", ReplyAction="http://tempuri.org/ISystemService/SendCollectorSchedulerReportResponse")]
        CommunicationResultWrapperOfboolean SendCollectorSchedulerReport(System.Guid userId, System.Guid accountId, string title, string data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/SendGenericMail", ReplyAction="http://tempuri.org/ISystemService/SendGenericMailResponse")]
        CommunicationResultWrapperOfboolean SendGenericMail(string to, string title, string data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/SendGenericMailWithAttachments", ReplyAction="http://tempuri.org/ISystemService/SendGenericMailWithAttachmentsResponse")]
        CommunicationResultWrapperOfboolean SendGenericMailWithAttachments(string to, string title, string data, System.Nullable<System.Guid> id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/UploadMailAttachment", ReplyAction="http://tempuri.org/ISystemService/UploadMailAttachmentResponse")]
        UploadMailAttachmentResponse UploadMailAttachment(UploadMailAttachment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetLatestVersionDefinitionForProduct", ReplyAction="http://tempuri.org/ISystemService/GetLatestVersionDefinitionForProductResponse")]
        CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF GetLatestVersionDefinitionForProduct(string product, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetAlternateDownloadLocations", ReplyAction="http://tempuri.org/ISystemService/GetAlternateDownloadLocationsResponse")]
        CommunicationResultWrapperOfArrayOfHostDefinitionLLUi80rF GetAlternateDownloadLocations(galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetSpecificFile", ReplyAction="http://tempuri.org/ISystemService/GetSpecificFileResponse")]
        System.IO.Stream GetSpecificFile(System.Guid buildFileId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetFileBlob", ReplyAction="http://tempuri.org/ISystemService/GetFileBlobResponse")]
        System.IO.Stream GetFileBlob(System.Guid fileBlobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/SynchronizeContexts", ReplyAction="http://tempuri.org/ISystemService/SynchronizeContextsResponse")]
        System.IO.Stream SynchronizeContexts(System.Nullable<System.DateTimeOffset> fromDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetLatestVersionDefinitionForContract", ReplyAction="http://tempuri.org/ISystemService/GetLatestVersionDefinitionForContractResponse")]
        CommunicationResultWrapperOfArrayOfOfflineProductVersion9Eu_PidF5 GetLatestVersionDefinitionForContract(System.Guid accountId, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch, System.DateTimeOffset localTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetUrlForgotPassword", ReplyAction="http://tempuri.org/ISystemService/GetUrlForgotPasswordResponse")]
        CommunicationResultWrapperOfstring GetUrlForgotPassword();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetUrlLicense", ReplyAction="http://tempuri.org/ISystemService/GetUrlLicenseResponse")]
        CommunicationResultWrapperOfstring GetUrlLicense();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetUrlPrivacyPolicy", ReplyAction="http://tempuri.org/ISystemService/GetUrlPrivacyPolicyResponse")]
        CommunicationResultWrapperOfstring GetUrlPrivacyPolicy();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/GetUrlCollectorNews", ReplyAction="http://tempuri.org/ISystemService/GetUrlCollectorNewsResponse")]
        CommunicationResultWrapperOfstring GetUrlCollectorNews();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/RequestSettingsUnlockForAccount", ReplyAction="http://tempuri.org/ISystemService/RequestSettingsUnlockForAccountResponse")]
        CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg RequestSettingsUnlockForAccount(System.Guid accountId, System.Guid UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISystemService/CreateDistributedDocumentMetaDataFromClient", ReplyAction="http://tempuri.org/ISystemService/CreateDistributedDocumentMetaDataFromClientResponse")]
        CommunicationResultWrapperOfboolean CreateDistributedDocumentMetaDataFromClient(string fileNameStored, string fileName, System.Guid storageKey, string location, DistributedDocumentTypeEnum distributedDocumentType, string description, string contractId);
    }
}
