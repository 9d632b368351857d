/*
 * Stores profile wrappers for one context type as OfflineProfile rows in the account database. The
 * profile object is serialized to JSON, and its type is stored as an ORM type descriptor. Insert
 * and update share one save path that loads by ProfileId, creates a row when none is found, and
 * hands the new row's id back to the wrapper. Loading keeps only rows of this provider's context
 * type that are not flagged deleted, then deserializes each row's content with its resolved type;
 * deleting only sets the flag.
 */
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.Interfaces;
using galvotor.Common.Services.Interfaces;
using galvotor.Common.Services.Interfaces.Profile;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Converters;
using IQToolkit.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Common.ServiceLayer.Profile
{
    public class OfflineProfileProvider : IProfileProvider
    {
        private IAccountService _AccountService;
        /// <summary>
        /// Fixed at construction, this value scopes every load and is stamped on every saved row.
        /// </summary>
        private ProfileContextTypeEnum _ContextType;

        public OfflineProfileProvider(IAccountService accountService, ProfileContextTypeEnum contextType)
        {
            // NotSet is rejected because the context type is what separates one provider's
            // profiles from another's.
            if (contextType == ProfileContextTypeEnum.NotSet)
            {
                throw new ArgumentException("A context type has to be set. Can not be " + typeof(ProfileContextTypeEnum).Name + ProfileContextTypeEnum.NotSet.ToString());
            }

            _AccountService = accountService;
            _ContextType = contextType;
        }

        public void DeleteProfile(ProfileWrapper profile)
        {
            OfflineProfile offlineProfile = null;            

            // An empty id, or an id with no stored row, makes the delete do nothing. A found row
            // is kept and only flagged, so it drops out of LoadProfilesFromDb.
            if (!string.IsNullOrEmpty(profile.ProfileId))
            {
                offlineProfile = _AccountService.AccountDatabase.Session().GetTable<OfflineProfile>().GetById(profile.ProfileId);              
            }

            if (offlineProfile != null)
            {
                offlineProfile.IsDeleted = true;
                offlineProfile.LocalTimeStamp = DateTime.UtcNow;
                _AccountService.AccountDatabase.Session().GetTable<OfflineProfile>().Update(offlineProfile);
            }
        }

        public IEnumerable<Type> GetProfileObjectTypesForContextId(string contextId)
        {
            List<Type> result = new List<Type>();


            // The contextId argument is not used. Only FileTransfer yields types: every value
            // type, structs and enums alike, declared in the assembly that defines
            // IFileTransferSettings. Every other context returns an empty list.
            switch (_ContextType)
            {
                case ProfileContextTypeEnum.NotSet:
                    break;
                case ProfileContextTypeEnum.FileExport:
                    break;
                case ProfileContextTypeEnum.FileTransfer:
                    var assemblyTypes1 = typeof(IFileTransferSettings).Assembly.GetTypes().Where(p => p.IsValueType);
                    result.AddRange(assemblyTypes1);
                    break;                
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Insert and update go through the same save, so inserting a wrapper whose id is already
        /// stored updates that row.
        /// </summary>
        public void InsertProfile(ProfileWrapper profile)
        {
            save(profile);
        }

        public IEnumerable<ProfileWrapper> LoadProfilesFromDb()
        {
            // ToList runs the query and calls create for every matching row before returning.
            return _AccountService.AccountDatabase.Session().GetTable<OfflineProfile>().Where(p => p.IsDeleted == false && (int)p.ContextType == (int)_ContextType).Select(p => create(p)).ToList();
        }

        public void UpdateProfile(ProfileWrapper profile)
        {
            save(profile);
        }

        private void save(ProfileWrapper profileWrapper)
        {
            var isNew = false;
            OfflineProfile offlineProfile = null;

            if (!string.IsNullOrEmpty(profileWrapper.ProfileId))
            {
                offlineProfile = _AccountService.AccountDatabase.Session().GetTable<OfflineProfile>().GetById(profileWrapper.ProfileId);
            }


            // A non-empty id that matches no row also creates a new row, and the wrapper's id is
            // then replaced by the new one.
            if (offlineProfile == null)
            {
                offlineProfile = new OfflineProfile();
                isNew = true;
            }

            offlineProfile.ContextType = _ContextType;
            offlineProfile.ContextId = profileWrapper.ContextId;
            offlineProfile.DisplayName = profileWrapper.DisplayName;
            // The CLR type is stored as an ORM descriptor, which create turns back into a type
            // when loading.
            offlineProfile.ProfileObjectType = _AccountService.OrmTypeInfoContainer.GetOrmTypeDescriptor(profileWrapper.ProfileObjectType);
            offlineProfile.Content = JsonConverter.SerializeObject(profileWrapper.ProfileObject);
            offlineProfile.LocalTimeStamp = DateTime.UtcNow;

            _AccountService.AccountDatabase.Session().GetTable<OfflineProfile>().InsertOrUpdate(offlineProfile);


            if (isNew)
            {
                // Writing the id back means a second save of the same wrapper updates this row
                // instead of adding another.
                profileWrapper.ProfileId = offlineProfile.Id;
            }
        }

        private ProfileWrapper create(OfflineProfile profile)
        {
            var profileWrapper = new ProfileWrapper(profile.Id);
            profileWrapper.DisplayName = profile.DisplayName;
            profileWrapper.ContextId = profile.ContextId;            
            profileWrapper.ProfileObjectType = _AccountService.OrmTypeInfoContainer.GetTypeFromOrmTypeDescriptor(profile.ProfileObjectType);

            // ProfileObject stays unset when the content is empty or the stored descriptor doesn't
            // resolve to a type.
            if (!string.IsNullOrEmpty(profile.Content) && profileWrapper.ProfileObjectType != null)
            {
                object profileObject = JsonConverter.DeserializeObject(profile.Content, profileWrapper.ProfileObjectType);
                profileWrapper.ProfileObject = profileObject;
            }

            return profileWrapper;
        }
    }
}
