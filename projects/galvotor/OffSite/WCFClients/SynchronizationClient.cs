/*
 * Carries off-site data to and from the synchronization service and turns the replies back into
 * off-site objects inside a CommunicationSynchronisationResultWrapper. Outgoing items become
 * service DTOs by a JSON serialize-then-deserialize round trip, by JsonConverter.JsonCopy, or by
 * copying properties by hand, and replies come back the same way. Every public method gets the one
 * cached proxy from GetProxy, makes a single service call and closes the proxy straight after it,
 * before looking at the reply. Most methods then throw a plain Exception carrying the first server
 * error when IsSuccessful is false. CollectorUploadTable instead copies the errors into its
 * wrapper, and LockContract checks nothing. Missing time stamps are replaced by fixed year-2000
 * values, and several calls also send the branch read from the local version file.
 */
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.Communication.Theme;
using galvotor.Library.Converters;
using galvotor.Library.OffSiteEnvironment;
using SynchronizationService = galvotor.Library.WcfClientManager.SynchronizationService;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.Objects.OffSite.TabularData;
using galvotor.Library.Assemblies;
using galvotor.Library.SynchronizationObjects.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.OffSite.WCFClients
{
    /// <summary>
    /// Has no state except the cached proxy, so one instance can serve many calls in a row. Each
    /// call goes through GetProxy and then closes the proxy itself.
    /// </summary>
    public class SynchronizationClient
    {
        /// <summary>
        /// Filled on the first GetProxy call and kept for the life of this instance. Neither Close
        /// nor the per-call closes set it back to null, so every later GetProxy returns this same
        /// ProxyBase object.
        /// </summary>
        private Library.WcfClientManager.ProxyBase<SynchronizationService.ISynchronizationService> proxy;
        /// <summary>
        /// Opens nothing. No proxy exists until the first service method or GetProxy runs.
        /// </summary>
        public SynchronizationClient()
        {
        }

        /// <summary>
        /// Lazily creates the proxy through ProxyManager and caches it in the field, so all methods
        /// of one instance share one proxy object. The arguments are passed exactly as written.
        /// </summary>
        private Library.WcfClientManager.ProxyBase<SynchronizationService.ISynchronizationService> GetProxy()
        {
            if (proxy == null)
            {
                proxy = Library.WcfClientManager.ProxyManager.GetSynchronizationService(true, null, null, null);
            }
            return proxy;
        }

        /// <summary>
        /// Checks the field instead of calling GetProxy unconditionally. That way, closing a client
        /// that never made a call does not create a proxy only to close it.
        /// </summary>
        public void Close()
        {
            if (proxy != null)
            {
                GetProxy().Close();
            }
        }

        /// <summary>
        /// Fetches themes and their file metadata for a contract, restricted to the given theme ids
        /// and to changes after the time stamp. The conversion and the failure check happen in
        /// ProcessGetClientThemesByContractIdCreateResult.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<ContractThemeSyncResult> GetClientThemesByContractId(Guid contractId, List<Guid> themeIds, DateTimeOffset? timeStamp)
        {
            // The fallback when no time stamp is given is the year-2000 value at 01:01:01 UTC.
            // That is the same fallback the contract product, template and template style getters
            // use, while the Update methods and the news getter use midnight. For example, a null
            // timeStamp sends 01:01:01 UTC of that day.
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);
            if (timeStamp != null)
            {
                timeStampToUse = timeStamp.Value;
            }
            // The contract takes an array, so the list is copied with ToArray. A null themeIds
            // list fails here with a NullReferenceException before any service call is made.
            var result = GetProxy().InnerChannel.GetClientThemesByContractId(contractId, themeIds.ToArray(), timeStampToUse);
            // The reply is already fully received at this point, so closing before it is processed
            // loses nothing. If the service call throws, this Close is skipped.
            GetProxy().Close();
            return ProcessGetClientThemesByContractIdCreateResult(result);
        }
        /// <summary>
        /// Uploads one table's content of the given type and version for a contract. Unlike most
        /// methods here, it reports server errors through the returned wrapper rather than by
        /// throwing.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<bool> CollectorUploadTable(Guid id, Guid contractId, CollectorUploadTableTypeEnum uploadType, int version, string content)
        {
            // The local enum is converted to the service enum by its underlying numeric value, not
            // by name. Both enums must therefore keep the same numbers for the same members.
            SynchronizationService.CollectorUploadTableTypeEnum serviceUploadType = (SynchronizationService.CollectorUploadTableTypeEnum)uploadType;

            var result = GetProxy().InnerChannel.CollectorUploadTable(id, contractId, serviceUploadType, version, content);
            GetProxy().Close();
            // A fresh wrapper is built and its Result is never assigned. The only information
            // carried back to the caller is the error list.
            CommunicationSynchronisationResultWrapper<bool> r = new CommunicationSynchronisationResultWrapper<bool>();

            // IsSuccessful is not consulted. Every message in the server's ErrorList is copied
            // over, so the caller has to inspect the wrapper's errors to learn whether the upload
            // failed.
            foreach (string message in result.ErrorList)
            {
                r.AddErrorMessage(message);
            }
            return r;
        }

        /// <summary>
        /// Converts the service reply for GetClientThemesByContractId. It throws when the server
        /// reports failure; otherwise it builds OffSiteTheme and OffSiteThemeFile objects through
        /// their constructors. Null Themes or FileMetas arrays stay null instead of becoming empty
        /// lists because of the ?. operators. It copies only ServerSideMaxTimeStamp, not
        /// ServerSideCount. It writes into w.Result directly, so it relies on a new wrapper already
        /// holding a Result object.
        /// </summary>
        private static CommunicationSynchronisationResultWrapper<ContractThemeSyncResult> ProcessGetClientThemesByContractIdCreateResult(SynchronizationService.CommunicationSynchronisationResultWrapperOfContractThemeSyncResult93HfOF9d cr)
        {
            CommunicationSynchronisationResultWrapper<ContractThemeSyncResult> w = new CommunicationSynchronisationResultWrapper<ContractThemeSyncResult>();
            if (!cr.IsSuccessful)
            {
                // Only the first server message becomes the exception text. For example, an
                // ErrorList of two messages throws with the first one, and the second is dropped.
                throw new Exception(cr.ErrorList[0]);
            }
            else
            {
                w.Result.Themes = cr.Result.Themes?.Select(t => new OffSiteTheme(t)).ToList();
                w.Result.FileMetas = cr.Result.FileMetas?.Select(t => new OffSiteThemeFile(t)).ToList();
                // The server's highest time stamp is passed back unchanged for the caller to use.
                w.ServerSideMaxTimeStamp = cr.ServerSideMaxTimeStamp;
                return w;
            }
        }

        /// <summary>
        /// Sends the local configuration trees and items and returns the configuration the server
        /// sends back. The caller's localTimeStamp is passed through as it is, possibly null,
        /// rather than being replaced by a fallback.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<ConfigurationWrapper> UploadAndRetrieveConfiguration(Guid contractId, DateTimeOffset? localTimeStamp, ConfigurationWrapper configuration)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfConfigurationWrapperdCRFBRiO result;
            CommunicationSynchronisationResultWrapper<Objects.Collections.ConfigurationWrapper> r = new CommunicationSynchronisationResultWrapper<ConfigurationWrapper>();


            // The service wrapper and its two lists are built before the null check. A null
            // configuration therefore still sends a wrapper with two empty arrays, and the call
            // still retrieves the server's configuration.
            SynchronizationService.ConfigurationWrapper uploadConfiguration = new Library.WcfClientManager.SynchronizationService.ConfigurationWrapper();
            List<SynchronizationService.OffSiteConfigTree> uploadConfigTrees = new List<SynchronizationService.OffSiteConfigTree>();
            List<SynchronizationService.OffSiteConfigItem> uploadConfigItems = new List<SynchronizationService.OffSiteConfigItem>();

            if (configuration != null)
            {
                foreach (var tree in configuration.ConfigTrees)
                {
                    // Turns a local tree into the service type by serializing it to JSON and
                    // reading it back as the service type. The two types are matched by their
                    // serialized member names, not by inheritance.
                    var uploadTree = JsonConverter.DeserializeObject<SynchronizationService.OffSiteConfigTree>(JsonConverter.SerializeObject(tree));
                    uploadConfigTrees.Add(uploadTree);
                }

                foreach (var item in configuration.ConfigItems)
                {
                    var uploadItem = JsonConverter.DeserializeObject<SynchronizationService.OffSiteConfigItem>(JsonConverter.SerializeObject(item));
                    uploadConfigItems.Add(uploadItem);
                }
            }
            // The arrays are assigned even when empty, so the service receives empty arrays rather
            // than nulls.
            uploadConfiguration.ConfigTrees = uploadConfigTrees.ToArray();
            uploadConfiguration.ConfigItems = uploadConfigItems.ToArray();
            result = GetProxy().InnerChannel.UploadAndRetrieveConfiguration(contractId, localTimeStamp, uploadConfiguration);
            GetProxy().Close();
            // Checked only after the proxy is closed. On failure the exception carries the first
            // server error and nothing is converted back.
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // The downloaded trees and items are added into lists on r.Result. This relies on the
            // new wrapper's Result already holding those lists, and on the reply's arrays being
            // non-null.
            foreach (var item in result.Result.ConfigTrees)
            {
                var downloadTree = JsonConverter.DeserializeObject<OffSiteConfigTree>(JsonConverter.SerializeObject(item));
                r.Result.ConfigTrees.Add(downloadTree);
            }

            foreach (var item in result.Result.ConfigItems)
            {
                var downloadItem = JsonConverter.DeserializeObject<OffSiteConfigItem>(JsonConverter.SerializeObject(item));
                r.Result.ConfigItems.Add(downloadItem);
            }

            return r;
        }

        /// <summary>
        /// Performs the same upload-then-retrieve exchange for six workflow-related collections. It
        /// converts in both directions with JsonConverter.JsonCopy instead of an explicit serialize
        /// and deserialize, and passes localTimeStamp through unchanged.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<WorkflowWrapper> UploadAndRetrieveWorkflow(Guid contractId, DateTimeOffset? localTimeStamp, WorkflowWrapper workflowWrapper)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO result;
            CommunicationSynchronisationResultWrapper<Objects.Collections.WorkflowWrapper> r = new CommunicationSynchronisationResultWrapper<WorkflowWrapper>();

            // As in the configuration exchange, the service wrapper and its six lists exist before
            // the null check. A null workflowWrapper still sends six empty arrays.
            SynchronizationService.WorkflowWrapper uploadWorkflowWrapper = new Library.WcfClientManager.SynchronizationService.WorkflowWrapper();
            List<SynchronizationService.OffSiteWorkflow> uploadWorkflows = new List<SynchronizationService.OffSiteWorkflow>();
            List<SynchronizationService.OffSiteWorkflowActionSubTaskProfile> uploadWorkflowActionSubTaskProfiles = new List<SynchronizationService.OffSiteWorkflowActionSubTaskProfile>();
            List<SynchronizationService.OffSiteWorkflowActionSubTaskCapability> uploadWorkflowActionSubTaskCapabilities = new List<SynchronizationService.OffSiteWorkflowActionSubTaskCapability>();
            List<SynchronizationService.OffSiteProfile> uploadProfiles = new List<SynchronizationService.OffSiteProfile>();
            List<SynchronizationService.OffSiteWorkflowPostImportAction> uploadWorkflowPostImportActions = new List<SynchronizationService.OffSiteWorkflowPostImportAction>();
            List<SynchronizationService.OffSiteWorkflowPostImportActionConfigItem> uploadWorkflowPostImportActionConfigItems = new List<SynchronizationService.OffSiteWorkflowPostImportActionConfigItem>();

            if (workflowWrapper != null)
            {
                foreach (var workflow in workflowWrapper.Workflows)
                {
                    // JsonCopy produces an object of the type given as its type argument. Here it
                    // turns a local workflow into the service's OffSiteWorkflow.
                    var workflowToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteWorkflow>(workflow);
                    uploadWorkflows.Add(workflowToUpload);
                }

                foreach (var profile in workflowWrapper.WorkflowActionSubTaskProfiles)
                {
                    var profileToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteWorkflowActionSubTaskProfile>(profile);
                    uploadWorkflowActionSubTaskProfiles.Add(profileToUpload);
                }


                foreach (var skill in workflowWrapper.WorkflowActionSubTaskCapabilities)
                {
                    var skillToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteWorkflowActionSubTaskCapability>(skill);
                    uploadWorkflowActionSubTaskCapabilities.Add(skillToUpload);
                }

                foreach (var p in workflowWrapper.Profiles)
                {
                    var profileToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteProfile>(p);
                    uploadProfiles.Add(profileToUpload);
                }

                foreach (var postImport in workflowWrapper.WorkflowPostImportActions)
                {
                    var postImportToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteWorkflowPostImportAction>(postImport);
                    uploadWorkflowPostImportActions.Add(postImportToUpload);
                }

                foreach (var configItem in workflowWrapper.WorkflowPostImportActionConfigItems)
                {
                    var configItemToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteWorkflowPostImportActionConfigItem>(configItem);
                    uploadWorkflowPostImportActionConfigItems.Add(configItemToUpload);
                }
            }
            // All six arrays are set regardless of whether anything was added, so none of them
            // reaches the service as null.
            uploadWorkflowWrapper.Workflows = uploadWorkflows.ToArray();
            uploadWorkflowWrapper.WorkflowActionSubTaskProfiles = uploadWorkflowActionSubTaskProfiles.ToArray();
            uploadWorkflowWrapper.WorkflowActionSubTaskCapabilities = uploadWorkflowActionSubTaskCapabilities.ToArray();
            uploadWorkflowWrapper.Profiles = uploadProfiles.ToArray();
            uploadWorkflowWrapper.WorkflowPostImportActions = uploadWorkflowPostImportActions.ToArray();
            uploadWorkflowWrapper.WorkflowPostImportActionConfigItems = uploadWorkflowPostImportActionConfigItems.ToArray();
            // One call uploads everything and returns the server's full set of workflow data for
            // this contract and time stamp.
            result = GetProxy().InnerChannel.UploadAndRetrieveWorkflow(contractId, localTimeStamp, uploadWorkflowWrapper);
            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // The reply is copied back collection by collection into the lists already present on
            // r.Result, with the type argument naming the local OffSite type each time.
            foreach (var workflow in result.Result.Workflows)
            {
                var downloadWorkflow = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteWorkflow>(workflow);
                r.Result.Workflows.Add(downloadWorkflow);
            }

            foreach (var profile in result.Result.WorkflowActionSubTaskProfiles)
            {
                var downloadProfile = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteWorkflowActionSubTaskProfile>(profile);
                r.Result.WorkflowActionSubTaskProfiles.Add(downloadProfile);
            }

            foreach (var skill in result.Result.WorkflowActionSubTaskCapabilities)
            {
                var downloadSkill = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteWorkflowActionSubTaskCapability>(skill);
                r.Result.WorkflowActionSubTaskCapabilities.Add(downloadSkill);
            }

            foreach (var profile in result.Result.Profiles)
            {
                var downloadProfile = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteProfile>(profile);
                r.Result.Profiles.Add(downloadProfile);
            }

            foreach (var postImport in result.Result.WorkflowPostImportActions)
            {
                var downloadPostImport = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteWorkflowPostImportAction>(postImport);
                r.Result.WorkflowPostImportActions.Add(downloadPostImport);
            }

            foreach (var postImportConfigItem in result.Result.WorkflowPostImportActionConfigItems)
            {
                var downloadPostImportConfigItem = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteWorkflowPostImportActionConfigItem>(postImportConfigItem);
                r.Result.WorkflowPostImportActionConfigItems.Add(downloadPostImportConfigItem);
            }

            return r;
        }

        /// <summary>
        /// Sends and retrieves custom type, custom field, custom relation and relation field
        /// definitions. It follows the same pattern as the workflow exchange: JsonCopy in both
        /// directions and localTimeStamp passed through unchanged.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<CustomTypeAndFieldDefinitionWrapper> UploadAndRetrieveCustomTypeAndFieldDefinition(Guid contractId, DateTimeOffset? localTimeStamp, CustomTypeAndFieldDefinitionWrapper customTypeAndFieldDefinitionWrapper)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO result;
            CommunicationSynchronisationResultWrapper<Objects.Collections.CustomTypeAndFieldDefinitionWrapper> r = new CommunicationSynchronisationResultWrapper<CustomTypeAndFieldDefinitionWrapper>();


            SynchronizationService.CustomTypeAndFieldDefinitionWrapper uploadDefinitionWrapper = new Library.WcfClientManager.SynchronizationService.CustomTypeAndFieldDefinitionWrapper();
            List<SynchronizationService.OffSiteCustomTypeDefinition> uploadCustomtypes = new List<SynchronizationService.OffSiteCustomTypeDefinition>();
            List<SynchronizationService.OffSiteCustomFieldDefinition> uploadCustomFields = new List<SynchronizationService.OffSiteCustomFieldDefinition>();
            List<SynchronizationService.OffSiteCustomRelationDefinition> uploadCustomRelations = new List<SynchronizationService.OffSiteCustomRelationDefinition>();
            List<SynchronizationService.OffSiteCustomRelationField> uploadCustomRelationFields = new List<SynchronizationService.OffSiteCustomRelationField>();

            // A null wrapper is allowed and results in four empty arrays being uploaded, so the
            // server's definitions are still returned.
            if (customTypeAndFieldDefinitionWrapper != null)
            {
                foreach (var customtype in customTypeAndFieldDefinitionWrapper.CustomTypes)
                {
                    var customTypeToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteCustomTypeDefinition>(customtype);
                    uploadCustomtypes.Add(customTypeToUpload);
                }

                foreach (var customfield in customTypeAndFieldDefinitionWrapper.CustomFields)
                {
                    var customFieldToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteCustomFieldDefinition>(customfield);
                    uploadCustomFields.Add(customFieldToUpload);
                }

                foreach (var customrelation in customTypeAndFieldDefinitionWrapper.CustomRelations)
                {
                    var customRelationToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteCustomRelationDefinition>(customrelation);
                    uploadCustomRelations.Add(customRelationToUpload);
                }


                foreach (var customRelationField in customTypeAndFieldDefinitionWrapper.CustomRelationFields)
                {
                    var customRelationFieldToUpload = JsonConverter.JsonCopy<SynchronizationService.OffSiteCustomRelationField>(customRelationField);
                    uploadCustomRelationFields.Add(customRelationFieldToUpload);
                }             
            }
            // The four arrays are always assigned, empty or not, before the wrapper is sent.
            uploadDefinitionWrapper.CustomTypes = uploadCustomtypes.ToArray();
            uploadDefinitionWrapper.CustomFields = uploadCustomFields.ToArray();
            uploadDefinitionWrapper.CustomRelations = uploadCustomRelations.ToArray();
            uploadDefinitionWrapper.CustomRelationFields = uploadCustomRelationFields.ToArray();
            // The server's answer replaces nothing locally. It is only converted into the returned
            // wrapper, and storing it is left to the caller.
            result = GetProxy().InnerChannel.UploadAndRetrieveCustomTypeAndFieldDefinition(contractId, localTimeStamp, uploadDefinitionWrapper);
            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // Each downloaded definition is copied into the matching list of r.Result using
            // JsonCopy with the local type.
            foreach (var customtype in result.Result.CustomTypes)
            {
                var downloadCustomType = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteCustomTypeDefinition>(customtype);
                r.Result.CustomTypes.Add(downloadCustomType);
            }

            foreach (var customfield in result.Result.CustomFields)
            {
                var downloadCustomFields = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteCustomFieldDefinition>(customfield);
                r.Result.CustomFields.Add(downloadCustomFields);
            }

            foreach (var customrelation in result.Result.CustomRelations)
            {
                var downloadCustomRelation = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteCustomRelationDefinition>(customrelation);
                r.Result.CustomRelations.Add(downloadCustomRelation);
            }

            foreach (var customrelationfield in result.Result.CustomRelationFields)
            {
                var downloadCustomRelationField = JsonConverter.JsonCopy<OffSite.Objects.OffSite.OffSiteCustomRelationField>(customrelationfield);
                r.Result.CustomRelationFields.Add(downloadCustomRelationField);
            }

            return r;
        }

        /// <summary>
        /// Uploads changed mappings and returns the list of mappings the server sends back. The
        /// Update methods below repeat this shape for other item types. toUpdate must not be null,
        /// since the foreach would throw; an empty list still makes the call with an empty array.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteMapping>> UpdateMappings(Guid contractId, DateTimeOffset? localTimeStamp, List<OffSiteMapping> toUpdate)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp result;
            CommunicationSynchronisationResultWrapper<List<OffSiteMapping>> r = new CommunicationSynchronisationResultWrapper<List<OffSiteMapping>>();

            List<SynchronizationService.OffSiteMapping> uploadMappings = new List<SynchronizationService.OffSiteMapping>();
            foreach (var i in toUpdate)
            {
                // JSON round trip from the local OffSiteMapping to the service's OffSiteMapping,
                // matched by serialized member names.
                var uploadMapping = JsonConverter.DeserializeObject<SynchronizationService.OffSiteMapping>(JsonConverter.SerializeObject(i));
                uploadMappings.Add(uploadMapping);
            }

            // The fallback here is midnight UTC of the year-2000 date, one hour, one minute and
            // one second earlier than the fallback the GetClientThemesByContractId and contract
            // getters use. A null localTimeStamp sends this value; any other value is sent as
            // given.
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
            if (localTimeStamp != null)
            {
                timeStampToUse = localTimeStamp.Value; ;
            }
            // Unlike the UploadAndRetrieve methods, this contract takes a non-null time stamp,
            // which is why the fallback above is needed.
            result = GetProxy().InnerChannel.UpdateMappings(contractId, timeStampToUse, uploadMappings.ToArray());

            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // result.Result is the server's array of mappings. Each one goes through the reverse
            // JSON round trip into the local type and is added to the list on the new wrapper.
            foreach (var i in result.Result)
            {
                var downloadMapping = JsonConverter.DeserializeObject<OffSiteMapping>(JsonConverter.SerializeObject(i));
                r.Result.Add(downloadMapping);
            }

            return r;
        }

        /// <summary>
        /// Same exchange as UpdateMappings, for database data queries, with the same midnight
        /// fallback for a null time stamp.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteDbDataQuery>> UpdateDbDataQueries(Guid contractId, DateTimeOffset? localTimeStamp, List<OffSiteDbDataQuery> toUpdate)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho result;
            CommunicationSynchronisationResultWrapper<List<OffSiteDbDataQuery>> r = new CommunicationSynchronisationResultWrapper<List<OffSiteDbDataQuery>>();

            List<SynchronizationService.OffSiteDbDataQuery> uploadDbDataQueries = new List<SynchronizationService.OffSiteDbDataQuery>();
            foreach (var i in toUpdate)
            {
                var uploadMapping = JsonConverter.DeserializeObject<SynchronizationService.OffSiteDbDataQuery>(JsonConverter.SerializeObject(i));
                uploadDbDataQueries.Add(uploadMapping);
            }

            // A null localTimeStamp becomes midnight UTC of the year-2000 date before the call.
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
            if (localTimeStamp != null)
            {
                timeStampToUse = localTimeStamp.Value; ;
            }
            result = GetProxy().InnerChannel.UpdateDbDataQueries(contractId, timeStampToUse, uploadDbDataQueries.ToArray());

            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // The server's queries are converted back by the reverse JSON round trip and collected
            // on r.Result.
            foreach (var i in result.Result)
            {
                var downloadMapping = JsonConverter.DeserializeObject<OffSiteDbDataQuery>(JsonConverter.SerializeObject(i));
                r.Result.Add(downloadMapping);
            }

            return r;
        }

        /// <summary>
        /// Same exchange as UpdateMappings, for tabular data queries. Here the time stamp parameter
        /// cannot be null, so no fallback applies.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteTabularDataQuery>> UpdateTabularDataQueries(Guid contractId, DateTimeOffset localTimeStamp, List<OffSiteTabularDataQuery> toUpdate)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S result;
            CommunicationSynchronisationResultWrapper<List<OffSiteTabularDataQuery>> r = new CommunicationSynchronisationResultWrapper<List<OffSiteTabularDataQuery>>();

            List<SynchronizationService.OffSiteTabularDataQuery> uploadDbDataQueries = new List<SynchronizationService.OffSiteTabularDataQuery>();
            foreach (var i in toUpdate)
            {
                var uploadMapping = JsonConverter.DeserializeObject<SynchronizationService.OffSiteTabularDataQuery>(JsonConverter.SerializeObject(i));
                uploadDbDataQueries.Add(uploadMapping);
            }

            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
            // The caller's time stamp replaces the year-2000 value unconditionally, so that value
            // never reaches the service.
            timeStampToUse = localTimeStamp;
            // The queries are sent as an array even when toUpdate is empty.
            result = GetProxy().InnerChannel.UpdateTabularDataQueries(contractId, timeStampToUse, uploadDbDataQueries.ToArray());

            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // The returned queries are copied into the local OffSiteTabularDataQuery type through
            // JSON.
            foreach (var i in result.Result)
            {
                var downloadMapping = JsonConverter.DeserializeObject<OffSiteTabularDataQuery>(JsonConverter.SerializeObject(i));
                r.Result.Add(downloadMapping);
            }

            return r;
        }

        /// <summary>
        /// Uploads action dependencies and returns the server's list, following the UpdateMappings
        /// shape with the midnight fallback for a null time stamp.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteActionDependency>> UpdateActionDependencies(Guid contractId, DateTimeOffset? localTimeStamp, List<OffSiteActionDependency> toUpdate)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho result;
            CommunicationSynchronisationResultWrapper<List<OffSiteActionDependency>> r = new CommunicationSynchronisationResultWrapper<List<OffSiteActionDependency>>();

            List<SynchronizationService.OffSiteActionDependency> uploadActionDependencies = new List<SynchronizationService.OffSiteActionDependency>();
            foreach (var i in toUpdate)
            {
                var uploadActionDependency = JsonConverter.DeserializeObject<SynchronizationService.OffSiteActionDependency>(JsonConverter.SerializeObject(i));
                uploadActionDependencies.Add(uploadActionDependency);
            }

            // A null localTimeStamp is replaced by midnight UTC of the year-2000 date.
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
            if (localTimeStamp != null)
            {
                timeStampToUse = localTimeStamp.Value; ;
            }
            result = GetProxy().InnerChannel.UpdateActionDependencies(contractId, timeStampToUse, uploadActionDependencies.ToArray());

            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // The server's dependencies are converted back into OffSiteActionDependency objects
            // through the reverse JSON round trip.
            foreach (var i in result.Result)
            {
                var downloadActionDependency = JsonConverter.DeserializeObject<OffSiteActionDependency>(JsonConverter.SerializeObject(i));
                r.Result.Add(downloadActionDependency);
            }

            return r;
        }

        /// <summary>
        /// Uploads value expressions and returns the server's list, following the same shape and
        /// fallback as UpdateMappings.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteValueExpression>> UpdateValueExpressions(Guid contractId, DateTimeOffset? localTimeStamp, List<OffSiteValueExpression> toUpdate)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp result;
            CommunicationSynchronisationResultWrapper<List<OffSiteValueExpression>> r = new CommunicationSynchronisationResultWrapper<List<OffSiteValueExpression>>();

            List<SynchronizationService.OffSiteValueExpression> uploadValueExpressions = new List<SynchronizationService.OffSiteValueExpression>();
            foreach (var i in toUpdate)
            {
                var uploadValueExpression = JsonConverter.DeserializeObject<SynchronizationService.OffSiteValueExpression>(JsonConverter.SerializeObject(i));
                uploadValueExpressions.Add(uploadValueExpression);
            }

            // A null localTimeStamp is replaced by midnight UTC of the year-2000 date.
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
            if (localTimeStamp != null)
            {
                timeStampToUse = localTimeStamp.Value; ;
            }
            result = GetProxy().InnerChannel.UpdateValueExpressions(contractId, timeStampToUse, uploadValueExpressions.ToArray());

            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // The returned expressions are turned into local OffSiteValueExpression objects
            // through JSON.
            foreach (var i in result.Result)
            {
                var downloadValueExpression = JsonConverter.DeserializeObject<OffSiteValueExpression>(JsonConverter.SerializeObject(i));
                r.Result.Add(downloadValueExpression);
            }

            return r;
        }

        /// <summary>
        /// Uploads code mappings and returns the server's list, following the same shape and
        /// fallback as UpdateMappings.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteCodeMapping>> UpdateCodeMappings(Guid contractId, DateTimeOffset? localTimeStamp, List<OffSiteCodeMapping> toUpdate)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho result;
            CommunicationSynchronisationResultWrapper<List<OffSiteCodeMapping>> r = new CommunicationSynchronisationResultWrapper<List<OffSiteCodeMapping>>();

            List<SynchronizationService.OffSiteCodeMapping> uploadCodeMappings = new List<SynchronizationService.OffSiteCodeMapping>();
            foreach (var i in toUpdate)
            {
                var uploadCodeMapping = JsonConverter.DeserializeObject<SynchronizationService.OffSiteCodeMapping>(JsonConverter.SerializeObject(i));
                uploadCodeMappings.Add(uploadCodeMapping);
            }

            // A null localTimeStamp is replaced by midnight UTC of the year-2000 date.
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
            if (localTimeStamp != null)
            {
                timeStampToUse = localTimeStamp.Value; ;
            }
            result = GetProxy().InnerChannel.UpdateCodeMappings(contractId, timeStampToUse, uploadCodeMappings.ToArray());

            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // Each returned code mapping is converted into the local type through JSON and
            // appended to r.Result.
            foreach (var i in result.Result)
            {
                var downloadCodeMapping = JsonConverter.DeserializeObject<OffSiteCodeMapping>(JsonConverter.SerializeObject(i));
                r.Result.Add(downloadCodeMapping);
            }

            return r;
        }

        /// <summary>
        /// Uploads code lists and returns the server's list, following the same shape and fallback
        /// as UpdateMappings.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteCodeList>> UpdateCodeLists(Guid contractId, DateTimeOffset? localTimeStamp, List<OffSiteCodeList> toUpdate)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho result;
            CommunicationSynchronisationResultWrapper<List<OffSiteCodeList>> r = new CommunicationSynchronisationResultWrapper<List<OffSiteCodeList>>();

            List<SynchronizationService.OffSiteCodeList> uploadCodeLists = new List<SynchronizationService.OffSiteCodeList>();
            foreach (var i in toUpdate)
            {
                var uploadCodeList = JsonConverter.DeserializeObject<SynchronizationService.OffSiteCodeList>(JsonConverter.SerializeObject(i));
                uploadCodeLists.Add(uploadCodeList);
            }

            // A null localTimeStamp is replaced by midnight UTC of the year-2000 date.
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
            if (localTimeStamp != null)
            {
                timeStampToUse = localTimeStamp.Value; ;
            }
            result = GetProxy().InnerChannel.UpdateCodeLists(contractId, timeStampToUse, uploadCodeLists.ToArray());

            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // The server's code lists are copied into local OffSiteCodeList objects through JSON.
            foreach (var i in result.Result)
            {
                var downloadCodeList = JsonConverter.DeserializeObject<OffSiteCodeList>(JsonConverter.SerializeObject(i));
                r.Result.Add(downloadCodeList);
            }

            return r;
        }

        /// <summary>
        /// Uploads key registrations and returns the server's list, following the same shape and
        /// fallback as UpdateMappings.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteKeyRegistration>> UpdateKeyRegistrations(Guid contractId, DateTimeOffset? localTimeStamp, List<OffSiteKeyRegistration> toUpdate)
        {
            SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho result;
            CommunicationSynchronisationResultWrapper<List<OffSiteKeyRegistration>> r = new CommunicationSynchronisationResultWrapper<List<OffSiteKeyRegistration>>();

            List<SynchronizationService.OffSiteKeyRegistration> uploadKeyRegistrations = new List<SynchronizationService.OffSiteKeyRegistration>();
            foreach (var i in toUpdate)
            {
                var uploadKeyRegistration = JsonConverter.DeserializeObject<SynchronizationService.OffSiteKeyRegistration>(JsonConverter.SerializeObject(i));
                uploadKeyRegistrations.Add(uploadKeyRegistration);
            }

            // A null localTimeStamp is replaced by midnight UTC of the year-2000 date.
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
            if (localTimeStamp != null)
            {
                timeStampToUse = localTimeStamp.Value; ;
            }
            result = GetProxy().InnerChannel.UpdateKeyRegistrations(contractId, timeStampToUse, uploadKeyRegistrations.ToArray());

            GetProxy().Close();
            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // Each returned registration is converted into the local OffSiteKeyRegistration
            // through JSON.
            foreach (var i in result.Result)
            {
                var downloadKeyRegistration = JsonConverter.DeserializeObject<OffSiteKeyRegistration>(JsonConverter.SerializeObject(i));
                r.Result.Add(downloadKeyRegistration);
            }

            return r;
        }

        /// <summary>
        /// Downloads the contract's product items changed after the time stamp. The contract id
        /// arrives as a string and goes through Guid.Parse, so a malformed id throws
        /// FormatException before anything is sent.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteContractProductItem>> GetContractProductItemsByContractId(string contractId, DateTimeOffset? timeStamp)
        {
            OffSiteContractProductItem item;
            CommunicationSynchronisationResultWrapper<List<OffSiteContractProductItem>> result = new CommunicationSynchronisationResultWrapper<List<OffSiteContractProductItem>>();
            // The fallback for a null time stamp is 01:01:01 UTC of the year-2000 date, matching
            // the GetClientThemesByContractId fallback.
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);
            if (timeStamp != null)
            {
                timeStampToUse = timeStamp.Value;
            }
            // The version file is read from the directory of the executing assembly on every call,
            // and only its Branch is sent to the service.
            var version = VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory);
            var r = GetProxy().InnerChannel.GetContractProductItemsByContractId(Guid.Parse(contractId), timeStampToUse, version.Branch);
            GetProxy().Close();
            if (!r.IsSuccessful)
            {
                throw new Exception(r.ErrorList[0]);
            }

            // The reply is mapped property by property rather than through JSON, so a property
            // added to either type is not carried over unless it is added here.
            foreach (var i in r.Result)
            {
                item = new OffSiteContractProductItem();
                item.Id = i.Id;
                item.Amount = i.Amount;
                item.TypeName = i.TypeName;
                item.BuildPluginConfigItemKey = i.BuildPluginConfigItemKey;
                // The service's BuildPluginConfigItemId is stored twice: as a string in
                // BuildPluginConfigItemId and unchanged in ProductId.
                item.BuildPluginConfigItemId = i.BuildPluginConfigItemId.ToString();
                item.ContractId = i.ContractId;
                // ExpirationDate is set to null whatever the server holds, since no value is read
                // from the reply.
                item.ExpirationDate = null;
                item.IsDeleted = i.IsDeleted;
                item.IsEnabled = i.IsEnabled;
                item.ProductId = i.BuildPluginConfigItemId;
                item.ServerTimeStamp = i.ServerTimeStamp;
                result.Result.Add(item);
            }
            // The server's item count and highest time stamp are passed through unchanged
            // alongside the items.
            result.ServerSideCount = r.ServerSideCount;
            result.ServerSideMaxTimeStamp = r.ServerSideMaxTimeStamp;
            return result;
        }

        /// <summary>
        /// Downloads the contract's templates changed after the time stamp. It uses the same string
        /// id parsing, 01:01:01 fallback and version branch as the product item download.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteContractTemplate>> GetContractTemplatesByContractId(string contractId, DateTimeOffset? timeStamp)
        {
            OffSiteContractTemplate item;
            CommunicationSynchronisationResultWrapper<List<OffSiteContractTemplate>> result = new CommunicationSynchronisationResultWrapper<List<OffSiteContractTemplate>>();
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);
            if (timeStamp != null)
            {
                timeStampToUse = timeStamp.Value;
            }
            // Only the branch from the local version file is passed to the service.
            var version = VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory);
            var r = GetProxy().InnerChannel.GetContractTemplatesByContractId(Guid.Parse(contractId), timeStampToUse, version.Branch);
            GetProxy().Close();
            if (!r.IsSuccessful)
            {
                throw new Exception(r.ErrorList[0]);
            }

            // Templates are copied field by field into new OffSiteContractTemplate objects.
            foreach (var i in r.Result)
            {
                item = new OffSiteContractTemplate();
                item.Id = i.Id;
                item.ContractId = i.ContractId;
                item.DataType = i.DataType;
                item.Title = i.Title;
                item.Template = i.Template;
                item.IsDeleted = i.IsDeleted;
                item.ServerTimeStamp = i.ServerTimeStamp;
                result.Result.Add(item);
            }
            // Count and highest time stamp from the server are copied onto the returned wrapper.
            result.ServerSideCount = r.ServerSideCount;
            result.ServerSideMaxTimeStamp = r.ServerSideMaxTimeStamp;
            return result;
        }

        /// <summary>
        /// Downloads the contract's template styles changed after the time stamp, following the
        /// same steps as the template download.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteContractTemplateStyle>> GetContractTemplateStylesByContractId(string contractId, DateTimeOffset? timeStamp)
        {
            OffSiteContractTemplateStyle item;
            CommunicationSynchronisationResultWrapper<List<OffSiteContractTemplateStyle>> result = new CommunicationSynchronisationResultWrapper<List<OffSiteContractTemplateStyle>>();
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);
            if (timeStamp != null)
            {
                timeStampToUse = timeStamp.Value;
            }
            var version = VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory);
            var r = GetProxy().InnerChannel.GetContractTemplateStylesByContractId(Guid.Parse(contractId), timeStampToUse, version.Branch);
            GetProxy().Close();
            if (!r.IsSuccessful)
            {
                throw new Exception(r.ErrorList[0]);
            }

            // Each style is copied field by field, including its Logo, into a new
            // OffSiteContractTemplateStyle.
            foreach (var i in r.Result)
            {
                item = new OffSiteContractTemplateStyle();
                item.Id = i.Id;
                item.ContractId = i.ContractId;
                item.Title = i.Title;
                item.Description = i.Description;
                item.Content = i.Content;
                item.IsDeleted = i.IsDeleted;
                item.ServerTimeStamp = i.ServerTimeStamp;
                item.Logo = i.Logo;
                result.Result.Add(item);
            }
            // Count and highest time stamp from the server are copied onto the returned wrapper.
            result.ServerSideCount = r.ServerSideCount;
            result.ServerSideMaxTimeStamp = r.ServerSideMaxTimeStamp;
            return result;
        }

        /// <summary>
        /// Uploads local database sessions, each with its active session actions, and returns the
        /// server's bool result. String ids are parsed to Guid along the way, and the version
        /// branch is sent with the batch.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<bool> SynchronizeDatabaseSessions(string contractId, IQueryable<OffSiteDatabaseSession> databaseSessions, IQueryable<OffSiteSessionAction> sessionActions)
        {
            CommunicationSynchronisationResultWrapper<bool> result = new CommunicationSynchronisationResultWrapper<bool>();
            List<SynchronizationService.dtoSynchOnlineDatabaseSession> uploadList = new List<SynchronizationService.dtoSynchOnlineDatabaseSession>();
            SynchronizationService.dtoSynchOnlineDatabaseSession item;
            var version = VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory);
            // When there are no sessions, or the query is null, an empty array is still uploaded
            // and the service is still called.
            if (databaseSessions != null && databaseSessions.Any())
            {
                foreach (var d in databaseSessions)
                {
                    item = new SynchronizationService.dtoSynchOnlineDatabaseSession();
                    item.AutoExecuteTypes = d.AutoExecuteTypes;
                    // Optional ids are parsed only when present, so an empty CreatedBySessionId
                    // leaves the DTO's value at its default. The session Id below is parsed
                    // unconditionally, so a malformed Id throws FormatException and nothing is
                    // uploaded.
                    if (!string.IsNullOrEmpty(d.CreatedBySessionId))
                        item.CreatedBySessionId = Guid.Parse(d.CreatedBySessionId);
                    item.Id = Guid.Parse(d.Id);
                    item.IsActive = d.IsActive;
                    item.IsDeleted = d.IsDeleted;
                    item.LastActiveTime = d.LastActiveTime;
                    item.StartTime = d.StartTime;
                    item.DurationInTicks = d.DurationInTicks;
                    item.Status = d.Status;
                    item.Version = d.Version;
                    item.StatusDescription = d.StatusDescription;
                    // Starts as false and becomes true below only when the creating session ran in
                    // CollectorServer mode.
                    item.IsRanByScheduler = false;
                    // Without a creating session, the computer, user and domain names are sent as
                    // null through the ?. operator.
                    item.PCName = d.CreatedBySession?.ComputerName;
                    item.WindowsUserName = d.CreatedBySession?.WindowsUser;
                    item.DomainName = d.CreatedBySession?.DomainName;
                    item.OsVersion = d.OsVersion;
                    item.NetFrameworkVersion = d.NetFrameworkVersion;
                    item.DatabasePath = d.DatabasePath;
                    item.ApplicationPath = d.ApplicationPath;
                    Guid userId;
                    // Guid.TryParse returns false for a null or unparsable string. A missing
                    // creating session therefore leaves SessionCreatedByUserId unset instead of
                    // throwing.
                    if (Guid.TryParse(d.CreatedBySession?.UserId, out userId))
                    {
                        item.SessionCreatedByUserId = userId;
                    }
                    if (d.CreatedBySession?.SessionMode == SessionModeEnum.CollectorServer)
                    {
                        item.IsRanByScheduler = true;
                    }
                    // WorkflowId is parsed only when non-empty, while WorkflowName is copied
                    // either way.
                    if (!string.IsNullOrEmpty(d.WorkflowId))
                        item.WorkflowId = Guid.Parse(d.WorkflowId);
                    item.WorkflowName = d.WorkflowName;
                    List<SynchronizationService.dtoSynchOnlineSessionAction> uploadActions = new List<SynchronizationService.dtoSynchOnlineSessionAction>();
                    SynchronizationService.dtoSynchOnlineSessionAction uploadAction;
                    // Only actions belonging to this session and marked active are sent. Because
                    // sessionActions is an IQueryable, this filter is evaluated separately for
                    // each session.
                    foreach (var a in sessionActions.Where(t => t.DatabaseSessionId == d.Id && t.IsActive == true))
                    {
                        uploadAction = new SynchronizationService.dtoSynchOnlineSessionAction();
                        // The action Id is parsed unconditionally, so a malformed value throws
                        // FormatException. ActionId and SessionId below are parsed only when
                        // non-empty.
                        uploadAction.Id = Guid.Parse(a.Id);
                        uploadAction.ActionClassification = a.ActionClassification;
                        uploadAction.ActionExecutionContextContent = a.ActionExecutionContextContent;
                        if (!string.IsNullOrEmpty(a.ActionId))
                            uploadAction.ActionId = Guid.Parse(a.ActionId);
                        uploadAction.ActionState = a.ActionState;
                        uploadAction.ActionStateDescription = a.ActionStateDescription;
                        uploadAction.ActionType = a.ActionType;
                        uploadAction.IsActive = a.IsActive;
                        uploadAction.IsDeleted = a.IsDeleted;
                        uploadAction.LastActiveTime = a.LastActiveTime;
                        if (Guid.TryParse(a.Session?.UserId, out userId))
                        {
                            item.SessionCreatedByUserId = userId;
                        }
                        if (!string.IsNullOrEmpty(a.SessionId))
                            uploadAction.SessionId = Guid.Parse(a.SessionId);
                        uploadAction.StartTime = a.StartTime;
                        uploadAction.EndTime = a.EndTime;
                        uploadActions.Add(uploadAction);
                    }
                    // The action array is attached only when at least one action matched.
                    // Otherwise the DTO's property keeps its default.
                    if (uploadActions.Any())
                    {
                        item.dtoSynchOnlineSessionActions = uploadActions.ToArray();
                    }
                    uploadList.Add(item);
                }
            }
            // The contract id is parsed here, so a malformed contractId only fails after all the
            // sessions have been built.
            var r = GetProxy().InnerChannel.SynchronizeDatabaseSessions(Guid.Parse(contractId), uploadList.ToArray(), version.Branch);
            GetProxy().Close();
            if (!r.IsSuccessful)
            {
                throw new Exception(r.ErrorList[0]);
            }
            else
            {
                // On success, the server's bool is returned as the wrapper's Result. On failure,
                // the first server error is thrown instead.
                result.Result = r.Result;
                return result;
            }
        }

        /// <summary>
        /// Downloads news items changed after the time stamp. Unlike the other string-id getters,
        /// it falls back to midnight rather than 01:01:01 of the year-2000 date.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteNewsItem>> SynchronizeOffsiteNewsItems(string contractId, DateTimeOffset? timeStamp)
        {
            OffSiteNewsItem item;
            CommunicationSynchronisationResultWrapper<List<OffSiteNewsItem>> result = new CommunicationSynchronisationResultWrapper<List<OffSiteNewsItem>>();
            DateTimeOffset timeStampToUse = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
            if (timeStamp != null)
            {
                timeStampToUse = timeStamp.Value;
            }
            // Only the branch from the local version file is sent with the request.
            var version = VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory);
            var r = GetProxy().InnerChannel.SynchronizeOffsiteNewsItems(Guid.Parse(contractId), timeStampToUse, version.Branch);
            GetProxy().Close();
            if (!r.IsSuccessful)
            {
                throw new Exception(r.ErrorList[0]);
            }

            // Each news item is copied field by field into a new OffSiteNewsItem.
            foreach (var i in r.Result)
            {
                item = new OffSiteNewsItem();
                item.Id = i.Id;
                item.Title = i.Title;
                item.Summary = i.Summary;
                item.Content = i.Content;
                item.CreatedOn = i.CreatedOn;
                item.IsDeleted = i.IsDeleted;
                item.ServerTimeStamp = i.ServerTimeStamp;
                result.Result.Add(item);
            }
            // The server's count and highest time stamp are passed back unchanged.
            result.ServerSideCount = r.ServerSideCount;
            result.ServerSideMaxTimeStamp = r.ServerSideMaxTimeStamp;
            return result;
        }

        /// <summary>
        /// Asks the service to unlock settings for a contract on behalf of a user. Both ids go
        /// through Guid.Parse, so either one being malformed throws FormatException before the
        /// call.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<TimeSpan?> RequestSettingsUnlockForContract(string contractId, string userId)
        {
            CommunicationSynchronisationResultWrapper<TimeSpan?> result = new CommunicationSynchronisationResultWrapper<TimeSpan?>();

            var r = GetProxy().InnerChannel.RequestSettingsUnlockForContract(Guid.Parse(contractId), Guid.Parse(userId));
            GetProxy().Close();
            if (!r.IsSuccessful)
            {
                throw new Exception(r.ErrorList[0]);
            }

            // The server's TimeSpan?, possibly null, is returned as the wrapper's Result without
            // interpretation.
            result.Result = r.Result;

            return result;
        }

        /// <summary>
        /// Downloads managed list items of the given type name. Both time stamps are non-nullable
        /// and sent unchanged, so there is no fallback here.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<List<OffSiteManagedListItem>> GetManagedListItemsByContractId(string contractId, string typeName, DateTimeOffset timeStamp, DateTimeOffset timeStampExtra1)
        {
            OffSiteManagedListItem item;
            CommunicationSynchronisationResultWrapper<List<OffSiteManagedListItem>> result = new CommunicationSynchronisationResultWrapper<List<OffSiteManagedListItem>>();

            var version = VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory);
            var r = GetProxy().InnerChannel.GetManagedListItemsByContractId(Guid.Parse(contractId), typeName, timeStamp, timeStampExtra1, version.Branch);
            GetProxy().Close();
            if (!r.IsSuccessful)
            {
                throw new Exception(r.ErrorList[0]);
            }

            // Each item is copied field by field into a new OffSiteManagedListItem.
            foreach (var i in r.Result)
            {
                item = new OffSiteManagedListItem();
                item.Id = i.Id;
                item.ContractId = i.ContractId;
                item.Content = i.Content;
                item.IsDeleted = i.IsDeleted;
                item.ServerTimeStamp = i.ServerTimeStamp;
                result.Result.Add(item);
            }
            result.ServerSideCount = r.ServerSideCount;
            result.ServerSideMaxTimeStamp = r.ServerSideMaxTimeStamp;
            // This is the only method here that also returns the server's second highest time
            // stamp, matching its second time stamp parameter.
            result.ServerSideMaxTimeStampExtra1 = r.ServerSideMaxTimeStampExtra1;
            return result;
        }

        /// <summary>
        /// Sends a lock request for the contract and discards whatever the service returns. Only a
        /// malformed id or an exception from the call itself reaches the caller.
        /// </summary>
        public void LockContract(string contractId)
        {
            GetProxy().InnerChannel.LockContract(Guid.Parse(contractId));
            GetProxy().Close();
        }

        /// <summary>
        /// Uploads a migration backup stamped with the current UTC time and the local version
        /// branch. Unlike the other methods, it returns the server's bool directly instead of a
        /// wrapper, and throws with the first server error on failure.
        /// </summary>
        public bool UploadMigrationBackup(Guid userId, Guid contractId, string content, string schedule)
        {
            var version = VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory);
            // DateTimeOffset.UtcNow is taken at the moment of the call, so the stamp records when
            // the upload was sent rather than any time supplied by the caller.
            var r = GetProxy().InnerChannel.UploadMigrationBackup(userId, contractId, DateTimeOffset.UtcNow, content, schedule, version.Branch);
            GetProxy().Close();
            if (!r.IsSuccessful)
            {
                throw new Exception(r.ErrorList[0]);
            }

            return r.Result;
        }
    }
}
