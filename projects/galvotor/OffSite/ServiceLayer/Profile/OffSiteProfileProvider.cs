/*
 * Stores and loads profiles in the contract database by mapping each ProfileWrapper to an
 * OffSiteProfile row. Insert and update share one helper that looks the row up by id, creates it
 * when absent, serializes the profile object to JSON and writes it back. Loading reverses this by
 * resolving the stored type descriptor and deserializing the content. Deletion is soft: it flags
 * the profile row and its linked subtask-profile rows as deleted and restamps them. Every database
 * access goes through ContractDatabase.Session() on the injected contract service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.Profile;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Common.Services.Interfaces.Profile;
using galvotor.Library.Converters;
using galvotor.OffSite.ServiceLayer.Interfaces;

namespace galvotor.OffSite.ServiceLayer.Profile
{
    public class OffSiteProfileProvider : IProfileProvider
    {
        private IContractService _contractService;
        public OffSiteProfileProvider(IContractService contractService)
        {
            _contractService = contractService;
        }

        public void DeleteProfile(ProfileWrapper profile)
        {
            OffSiteProfile del = null;
            // A null or empty ProfileId skips the lookup, and an id with no matching row also
            // leaves del null, so in both cases nothing is deleted.
            if (!string.IsNullOrEmpty(profile.ProfileId))
            {
                del = _contractService.ContractDatabase.Session().GetTable<OffSiteProfile>()
                    .GetById(profile.ProfileId);
            }

            if (del != null)
            {
                // ToList fixes the matching rows before the loop, so updates are made from a
                // materialized list rather than while the query is still being read.
                foreach (OffSiteWorkflowActionSubTaskProfile profileObj in _contractService.ContractDatabase
                    .Session().GetTable<OffSiteWorkflowActionSubTaskProfile>()
                    .Where(d => d.IsDeleted == false && d.ProfileId == del.Id).ToList())
                {
                    profileObj.IsDeleted = true;
                    profileObj.LocalTimeStamp = DateTime.UtcNow;
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskProfile>()
                        .Update(profileObj);
                }
                // No rows are removed; the profile is flagged after its links, and readers such as
                // LoadProfilesFromDb exclude it by filtering on IsDeleted.
                del.IsDeleted = true;
                del.LocalTimeStamp = DateTime.UtcNow;
                _contractService.ContractDatabase.Session().GetTable<OffSiteProfile>().Update(del);
            }
        }

        public IEnumerable<ProfileWrapper> LoadProfilesFromDb()
        {
            // ToList converts every non-deleted row here, so JSON deserialization happens now and
            // not later during enumeration by the caller.
            return _contractService.ContractDatabase.Session().GetTable<OffSiteProfile>().Where(d => d.IsDeleted == false)
                .Select(d => GetProfileWrapperFromProfileData(d)).ToList();
        }

        public void InsertProfile(ProfileWrapper profile)
        {
            // Insert and update behave identically; whether a new row is created depends only on
            // whether the wrapper's id resolves to an existing row.
            FillAndInsertOrUpdateDbProfile(profile);
        }

        public void UpdateProfile(ProfileWrapper profile)
        {
            FillAndInsertOrUpdateDbProfile(profile);
        }
        
        public IEnumerable<Type> GetProfileObjectTypesForContextId(string contextId)
        {
            // Gathers the profile object types of every registered action subtask for this
            // context, treating a null list as empty; for example, subtasks listing [A, B] and [B]
            // yield A, B once each.
            return _contractService.MappingRegistrationService.ActionSubTasks
                .Where(actionSubTask => actionSubTask.ContractProductId == contextId)
                .SelectMany(actionSubTask => actionSubTask.ProfileObjectTypes ?? new List<Type>()).Distinct();
        }
        
        #region Helper

        private void FillAndInsertOrUpdateDbProfile(ProfileWrapper profile)
        {
            bool toInsert = false;
            OffSiteProfile offSiteProfile = null;
            // An empty id and an unknown id both end with a new row being created.
            if (!string.IsNullOrEmpty(profile.ProfileId))
            {
                offSiteProfile = _contractService.ContractDatabase.Session().GetTable<OffSiteProfile>()
                    .GetById(profile.ProfileId);
            }

            if (offSiteProfile == null)
            {
                offSiteProfile = new OffSiteProfile();
                toInsert = true;
            }

            offSiteProfile.ContractProductId = profile.ContextId;
            offSiteProfile.DisplayName = profile.DisplayName;
            // The CLR type is stored as an ORM descriptor and is turned back into a type by
            // GetTypeFromOrmTypeDescriptor when loading.
            offSiteProfile.ProfileObjectType =
                _contractService.OrmTypeInfoContainer.GetOrmTypeDescriptor(profile.ProfileObjectType);
            offSiteProfile.Content = JsonConverter.SerializeObject(profile.ProfileObject);
            offSiteProfile.LocalTimeStamp = DateTime.UtcNow;
            _contractService.ContractDatabase.Session().GetTable<OffSiteProfile>().InsertOrUpdate(offSiteProfile);

            // Copies the new row's Id back into the caller's wrapper, so a later update with the
            // same wrapper finds the row instead of inserting a second one.
            if (toInsert)
            {
                profile.ProfileId = offSiteProfile.Id;
            }
        }

        private ProfileWrapper GetProfileWrapperFromProfileData(OffSiteProfile profile)
        {
            ProfileWrapper result = new ProfileWrapper(profile.Id);
            result.DisplayName = profile.DisplayName;
            result.ContextId = profile.ContractProductId;
            result.ProfileObjectType =
                _contractService.OrmTypeInfoContainer.GetTypeFromOrmTypeDescriptor(profile.ProfileObjectType);
            // If the content is empty or the stored type cannot be resolved, ProfileObject is left
            // unset rather than deserialized.
            if (!string.IsNullOrEmpty(profile.Content) && result.ProfileObjectType != null)
            {
                var profileObj = JsonConverter.DeserializeObject(profile.Content, result.ProfileObjectType);
                result.ProfileObject = profileObj;
            }

            return result;
        }

        #endregion
    }
}
