/*
 * Compiles the contract's custom types, cleans up stored mappings and uploads a database dump
 * file. CompileCustomTypes reads the contract's non-deleted custom type, field and relation
 * definitions and passes them to the environment handler to build assemblies. CleanMappings
 * soft-deletes stored mappings that are in the registration service's invalid list or fail
 * HasNoRegisteredConfigContainer, along with their value expressions, inside one storage
 * transaction. It returns how many mappings it newly marked. UploadDatabaseDumpFile sends a file
 * through the system client, then records document metadata under the same reference id.
 */
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.ContextInterfaces;
using galvotor.Library.Mapping;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Orm;
using galvotor.OffSite.Objects;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Storage;
using IQToolkit.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using galvotor.Common.Objects;
using galvotor.Library.Attributes;
using galvotor.Library.Wrappers;
using galvotor.OffSite.Objects.Helpers;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.ServiceLayer.Interfaces;
using IQToolkit;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService
    {
        public Library.Wrappers.BaseLocalizableResultWrapper CompileCustomTypes(string trialId, bool trialRun)
        {
            // The include policy is passed only to the relation-definition session, so relation
            // definitions arrive with their non-deleted relation fields loaded; the type and field
            // queries use no policy.
            var dbexpression = new EntityPolicy();

            dbexpression.IncludeWith<OffSiteCustomRelationDefinition>(x =>
                x.CustomRelationFields.Where(y => y.IsDeleted == false));

            var CustomTypeDefinitions = ContractDatabase.Session(null, null).GetTable<OffSiteCustomTypeDefinition>()
                .Where(x=>x.ContractId == ContractId && x.IsDeleted == false).ToList();

            var CustomFieldDefinitions = ContractDatabase.Session(null, null).GetTable<OffSiteCustomFieldDefinition>()
                .Where(x => x.ContractId == ContractId && x.IsDeleted == false).ToList();

            var CustomRelationDefinitions = ContractDatabase.Session(null,dbexpression).GetTable<OffSiteCustomRelationDefinition>()
                .Where(x=>x.ContractId == ContractId && x.IsDeleted == false).ToList();

            // All three lists are filtered by the service's ContractId and IsDeleted == false, so
            // soft-deleted definitions never reach the compiled assemblies. A new Guid string is
            // generated on each call.
            return EnvironmentHandler.LoadCompiledAssemblies(ContractDatabase.OrmTypeInfoContainer, CustomTypeDefinitions, CustomFieldDefinitions, CustomRelationDefinitions,
                EnvironmentHandler.RegisteredTypeNames, Guid.NewGuid().ToString(), true, ContractDatabase);
        }



        /// <summary>
        /// Both factories build a new provider from the given keys and the service's storage on
        /// each call; nothing is cached.
        /// </summary>
        public JoinProvider GetJoinProvider(IEnumerable<string> keys)
        { return new JoinProvider(keys, storage); }

        public JoinProviderIqToolkit GetJoinProviderIqToolkit(IEnumerable<string> keys)
        { return new JoinProviderIqToolkit(keys, storage); }



        public int CleanMappings()
        {
            int markedCount = 0;

            // A new session id gives this cleanup its own session, and every read and update below
            // goes through it inside the transaction.
            var provider = storage.Session(Guid.NewGuid(), null, null);

            try
            {
                provider.BeginTransaction();

                // All stored mappings, deleted ones included, are loaded once into memory, so the
                // matching below runs against this list rather than the database.
                var storedMappings = provider.GetTable<OffSiteMapping>().ToList();
                var markedDeleted = new List<OffSiteMapping>();

                foreach (var invalidMapping in MappingRegistrationService.InvalidMappings.Where(x=>x.IsDeleted == false))
                {
                    // Only the first stored mapping with the same source and destination is taken.
                    // An invalid entry with no stored match is skipped.
                    var storedMapping = storedMappings.Where(x => x.SourceId == invalidMapping.SourceId && x.DestinationId == invalidMapping.DestinationId).FirstOrDefault();

                    if (storedMapping != null)
                        markedDeleted.Add(storedMapping);
                }


                // Mappings matching HasNoRegisteredConfigContainer join those matched from the invalid
                // list, so one mapping can appear twice. The IsDeleted check below keeps it from being
                // counted twice, but its value expressions are still marked again.
                var mappingsWithoutContainer = storedMappings.Where(HasNoRegisteredConfigContainer);
                markedDeleted.AddRange(mappingsWithoutContainer);

                // Example: if the invalid list matches mapping A and the container check matches A
                // and B, the list is A, A, B. Both passes over A mark its expressions, and the
                // method returns 2 if neither mapping was already deleted.
                foreach (var mapping in markedDeleted)
                {
                    // Endpoint expressions are the mapping's source and destination, found by id.
                    // Owned expressions are those whose MappingId points at the mapping. Only the
                    // endpoints are walked as trees.
                    var endpointExpressions = provider.GetTable<OffSiteValueExpression>().Where(x => x.Id == mapping.SourceId || x.Id == mapping.DestinationId).ToList();

                    var ownedExpressions = provider.GetTable<OffSiteValueExpression>().Where(x => x.MappingId == mapping.Id).ToList();

                    DeleteValueExpressionTree(provider, endpointExpressions);
                    DeleteValueExpressions(provider, ownedExpressions);

                    // A mapping that was already deleted still has its expressions marked above,
                    // but it is neither updated again nor counted.
                    if (mapping.IsDeleted == false)
                    {
                        // resolve invalidities

                        mapping.IsDeleted = true;

                        mapping.LocalTimeStamp = DateTimeOffset.UtcNow;
                        provider.UpdateEntity(mapping);
                        markedCount++;

                    }
                }

                provider.CommitTransaction();
            }
            finally
            {
                provider.RollBackTransaction();
            }

            return markedCount;
        }

        /// <summary>
        /// Each expression gets IsDeleted and a UTC timestamp. The whole list is then written in
        /// one UpdateEntities call.
        /// </summary>
        private void DeleteValueExpressions(IDbEntityProvider provider, List<OffSiteValueExpression> ves)
        {
            ves.ForEach(x => x.IsDeleted = true);
            ves.ForEach(x => x.LocalTimeStamp = DateTimeOffset.UtcNow);
            provider.UpdateEntities(ves);
        }

        /// <summary>
        /// Depth first: each expression's children are marked before the list itself, so for 1 → 2
        /// → 4 the writes go 4, then 2, then 1. Children already deleted are not descended into, so
        /// the recursion ends at leaves or deleted branches.
        /// </summary>
        private void DeleteValueExpressionTree(IDbEntityProvider provider, List<OffSiteValueExpression> targetMarkToDelete)
        {
            foreach (var ve in targetMarkToDelete)
            {
                var childExpressions = provider.GetTable<OffSiteValueExpression>().Where(x => x.ParentId == ve.Id && x.IsDeleted == false).ToList();
                DeleteValueExpressionTree(provider, childExpressions);
            }

            DeleteValueExpressions(provider, targetMarkToDelete);
        }


        public void UploadDatabaseDumpFile(FileInfo file)
        {
            // When there is no system client, or it reports offline, the method returns without
            // doing anything.
            if (_ServiceContext.SystemClient != null && _ServiceContext.SystemClient.IsServiceOnline(false))
            {
                
                var objectToDelete = _ServiceContext.SystemClient.GetAlternateDownloadLocations(GalvotorSettings.Branch);
                // The same reference id goes to the upload and to the metadata call, which ties
                // the stored file to its document record.
                var refId = Guid.NewGuid();

                // upload file
                var fileName = file.Name;
                var objectResultA =
                    _ServiceContext.SystemClient.UploadDistributedFile(file, objectToDelete, GalvotorSettings.Branch,
                        refId, fileName);

                var title = file.Name;

                var contractId = offlineContractConfig.Contract.ContractNumber;

                 contractId = file.Name;

                
                // The appended timestamp is UTC, formatted as year, month, day, hour and minute
                // separated by spaces.
                var dscr = offlineContractConfig.Contract.Description + "£ last update to the file at " + DateTimeOffset.UtcNow.ToString("yyyy MM dd HH mm");
                _ServiceContext.SystemClient.CreateDistributedDocumentMetaDataForDatabaseUpload(title, contractId,
                    refId, objectResultA, dscr, ContractId);

            }
        }
    }
}
