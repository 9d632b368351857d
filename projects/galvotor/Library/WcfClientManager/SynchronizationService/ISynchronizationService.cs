namespace galvotor.Library.WcfClientManager.SynchronizationService {
    using System;

    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SynchronizationService.ISynchronizationService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISynchronizationService
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UpdateContractProducts", ReplyAction="http://tempuri.org/ISynchronizationService/UpdateContractProductsResponse")]
        CommunicationSynchronisationResultWrapperOfProductSynchronisationForContractyHC54eqf UpdateContractProducts(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch, ProductSynchronisationForContract productSynchronisationForContract);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetAccountByAccountId", ReplyAction="http://tempuri.org/ISynchronizationService/GetAccountByAccountIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5 GetAccountByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetContractProductsByContractId", ReplyAction="http://tempuri.org/ISynchronizationService/GetContractProductsByContractIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5 GetContractProductsByContractId(System.Guid contractId, System.DateTimeOffset timeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetContractsToDeleteByAccountId", ReplyAction="http://tempuri.org/ISynchronizationService/GetContractsToDeleteByAccountIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfguiduHEDJ7Dj GetContractsToDeleteByAccountId(System.Guid accountId, System.Guid[] currentContractIds, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetContractsByAccountId", ReplyAction="http://tempuri.org/ISynchronizationService/GetContractsByAccountIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOfflineContract9Eu_PidF5 GetContractsByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetCompaniesByAccountId", ReplyAction="http://tempuri.org/ISynchronizationService/GetCompaniesByAccountIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5 GetCompaniesByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp, System.DateTimeOffset timeStampExtra1);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetRoles", ReplyAction="http://tempuri.org/ISynchronizationService/GetRolesResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOfflineRole9Eu_PidF5 GetRoles(System.DateTimeOffset timeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/SetDatabaseId", ReplyAction="http://tempuri.org/ISynchronizationService/SetDatabaseIdResponse")]
        CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg SetDatabaseId(System.Guid contractId, System.Guid databaseId, string databaseIdPath, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetUserContractRolesByAccountId", ReplyAction="http://tempuri.org/ISynchronizationService/GetUserContractRolesByAccountIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5 GetUserContractRolesByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetUsersByAccountId", ReplyAction="http://tempuri.org/ISynchronizationService/GetUsersByAccountIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOfflineUser9Eu_PidF5 GetUsersByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetDefaultTheme", ReplyAction="http://tempuri.org/ISynchronizationService/GetDefaultThemeResponse")]
        CommunicationSynchronisationResultWrapperOfThemeSyncResult93HfOF9d GetDefaultTheme(System.Guid themeId, System.DateTimeOffset timeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetAllContractVersionsBasedOnUserIds", ReplyAction="http://tempuri.org/ISynchronizationService/GetAllContractVersionsBasedOnUserIdsResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOflonguHEDJ7Dj GetAllContractVersionsBasedOnUserIds(System.Guid[] userIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/SetPrivateKeyHash", ReplyAction="http://tempuri.org/ISynchronizationService/SetPrivateKeyHashResponse")]
        CommunicationSynchronisationResultWrapperOfstring SetPrivateKeyHash(System.Guid contractId, string privateKeyHash, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetClientThemesByContractId", ReplyAction="http://tempuri.org/ISynchronizationService/GetClientThemesByContractIdResponse")]
        CommunicationSynchronisationResultWrapperOfContractThemeSyncResult93HfOF9d GetClientThemesByContractId(System.Guid contractId, System.Guid[] themeIds, System.DateTimeOffset timeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/CollectorUploadTable", ReplyAction="http://tempuri.org/ISynchronizationService/CollectorUploadTableResponse")]
        CommunicationSynchronisationResultWrapperOfboolean CollectorUploadTable(System.Guid id, System.Guid contractId, CollectorUploadTableTypeEnum uploadType, int version, string content);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UploadAndRetrieveConfiguration", ReplyAction="http://tempuri.org/ISynchronizationService/UploadAndRetrieveConfigurationResponse")]
        CommunicationSynchronisationResultWrapperOfConfigurationWrapperdCRFBRiO UploadAndRetrieveConfiguration(System.Guid contractId, System.Nullable<System.DateTimeOffset> localTimeStamp, ConfigurationWrapper configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UploadAndRetrieveWorkflow", ReplyAction="http://tempuri.org/ISynchronizationService/UploadAndRetrieveWorkflowResponse")]
        CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO UploadAndRetrieveWorkflow(System.Guid contractId, System.Nullable<System.DateTimeOffset> localTimeStamp, WorkflowWrapper workflowWrapper);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UploadAndRetrieveCustomTypeAndFieldDefinition", ReplyAction="http://tempuri.org/ISynchronizationService/UploadAndRetrieveCustomTypeAndFieldDefinitionResponse")]
        CommunicationSynchronisationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO UploadAndRetrieveCustomTypeAndFieldDefinition(System.Guid contractId, System.Nullable<System.DateTimeOffset> localTimeStamp, CustomTypeAndFieldDefinitionWrapper customTypeAndFieldDefinitionWrapper);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UpdateMappings", ReplyAction="http://tempuri.org/ISynchronizationService/UpdateMappingsResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp UpdateMappings(System.Guid contractId, System.DateTimeOffset localTimeStamp, OffSiteMapping[] toUpdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UpdateDbDataQueries", ReplyAction="http://tempuri.org/ISynchronizationService/UpdateDbDataQueriesResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho UpdateDbDataQueries(System.Guid contractId, System.DateTimeOffset localTimeStamp, OffSiteDbDataQuery[] toUpdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UpdateTabularDataQueries", ReplyAction="http://tempuri.org/ISynchronizationService/UpdateTabularDataQueriesResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S UpdateTabularDataQueries(System.Guid contractId, System.DateTimeOffset localTimeStamp, OffSiteTabularDataQuery[] toUpdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UpdateActionDependencies", ReplyAction="http://tempuri.org/ISynchronizationService/UpdateActionDependenciesResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho UpdateActionDependencies(System.Guid contractId, System.DateTimeOffset localTimeStamp, OffSiteActionDependency[] toUpdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UpdateValueExpressions", ReplyAction="http://tempuri.org/ISynchronizationService/UpdateValueExpressionsResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp UpdateValueExpressions(System.Guid contractId, System.DateTimeOffset localTimeStamp, OffSiteValueExpression[] toUpdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UpdateCodeMappings", ReplyAction="http://tempuri.org/ISynchronizationService/UpdateCodeMappingsResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho UpdateCodeMappings(System.Guid contractId, System.DateTimeOffset localTimeStamp, OffSiteCodeMapping[] toUpdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UpdateCodeLists", ReplyAction="http://tempuri.org/ISynchronizationService/UpdateCodeListsResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho UpdateCodeLists(System.Guid contractId, System.DateTimeOffset localTimeStamp, OffSiteCodeList[] toUpdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UpdateKeyRegistrations", ReplyAction="http://tempuri.org/ISynchronizationService/UpdateKeyRegistrationsResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho UpdateKeyRegistrations(System.Guid contractId, System.DateTimeOffset localTimeStamp, OffSiteKeyRegistration[] toUpdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetContractProductItemsByContractId", ReplyAction="http://tempuri.org/ISynchronizationService/GetContractProductItemsByContractIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho GetContractProductItemsByContractId(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetContractTemplatesByContractId", ReplyAction="http://tempuri.org/ISynchronizationService/GetContractTemplatesByContractIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho GetContractTemplatesByContractId(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetContractTemplateStylesByContractId", ReplyAction="http://tempuri.org/ISynchronizationService/GetContractTemplateStylesByContractIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho GetContractTemplateStylesByContractId(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/SynchronizeDatabaseSessions", ReplyAction="http://tempuri.org/ISynchronizationService/SynchronizeDatabaseSessionsResponse")]
        CommunicationSynchronisationResultWrapperOfboolean SynchronizeDatabaseSessions(System.Guid contractId, dtoSynchOnlineDatabaseSession[] databaseSessions, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/SynchronizeOffsiteNewsItems", ReplyAction="http://tempuri.org/ISynchronizationService/SynchronizeOffsiteNewsItemsResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho SynchronizeOffsiteNewsItems(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/RequestSettingsUnlockForContract", ReplyAction="http://tempuri.org/ISynchronizationService/RequestSettingsUnlockForContractResponse")]
        CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg RequestSettingsUnlockForContract(System.Guid contractId, System.Guid userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/GetManagedListItemsByContractId", ReplyAction="http://tempuri.org/ISynchronizationService/GetManagedListItemsByContractIdResponse")]
        CommunicationSynchronisationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho GetManagedListItemsByContractId(System.Guid contractId, string typeName, System.DateTimeOffset timeStamp, System.DateTimeOffset timeStampExtra1, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/LockContract", ReplyAction="http://tempuri.org/ISynchronizationService/LockContractResponse")]
        CommunicationSynchronisationResultWrapperOfboolean LockContract(System.Guid contractId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISynchronizationService/UploadMigrationBackup", ReplyAction="http://tempuri.org/ISynchronizationService/UploadMigrationBackupResponse")]
        CommunicationSynchronisationResultWrapperOfboolean UploadMigrationBackup(System.Guid userId, System.Guid contractId, System.DateTimeOffset timeStamp, string content, string schedule, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);
    }
}
