using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.Interfaces;
using galvotor.Common.Services.Interfaces.Profile;
using galvotor.Common.ServiceLayer.Base;
using galvotor.Common.ServiceLayer.Interfaces.Profile;
using galvotor.Library.Language;
using galvotor.Library.Wrappers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Common.ServiceLayer.Profile {
    /// <summary>
    /// Provides access to profiles of an application.
    /// </summary>
    public class ProfileService : BaseService, IProfileService, IIoC {
        /// <summary>
        /// Profiles loaded from the provider once, in the constructor; only SaveProfile and
        /// DeleteProfile change this list afterwards.
        /// </summary>
        private List<ProfileWrapper> userProfiles;
        /// <summary>
        /// Default profiles created by registered system managers; they are held in memory only and
        /// are never passed to the provider.
        /// </summary>
        private List<ProfileWrapper> systemProfiles;

        private List<IProfileManager> profileManagers;
        private IProfileProvider profileProvider;

        /// <summary>
        /// Initalizes a new instance of the <see cref="ProfileService"/> class.
        /// </summary>
        /// <param name="provider">The provider that provides profiles.</param>
        public ProfileService(IProfileProvider provider) {
            this.profileProvider = provider;
            this.profileManagers = new List<IProfileManager>();
            this.systemProfiles = new List<ProfileWrapper>();
            
            LoadProfilesFromDb();
        }

        /// <summary>
        /// Registers a <see cref="IProfileManager"/> that manages profiles and profile objects.
        /// </summary>
        /// <param name="profileManager">The <see cref="IProfileManager"/> to register.</param>
        public void RegisterProfileManager(IProfileManager profileManager) {

            // Remove old manager
            this.UnregisterProfileManager(profileManager);
            
            // Add new manager
            this.profileManagers.Add(profileManager);

            // Create default profile if manager is a system manager
            if (profileManager.ProfileManagerType == ProfileManagerTypeEnum.System) { 
                // Registering the same manager again first unregisters it, which removes the old
                // default profiles for its profile type, so repeated registration does not pile up
                // duplicate defaults.
                var defaultProfile = profileManager.CreateDefaultProfile();
                this.systemProfiles.Add(defaultProfile);            
            }
        }

        /// <summary>
        /// Unregisters a <see cref="IProfileManager"/>.
        /// </summary>
        /// <param name="profileManager">The <see cref="IProfileManager"/>.</param>
        public void UnregisterProfileManager(IProfileManager profileManager) {
            if (profileManager != null) {
                this.profileManagers.Remove(profileManager);

                // Remove default profile if manager is a system manager
                if (profileManager.ProfileManagerType == ProfileManagerTypeEnum.System) {
                    // Removes every system profile of the manager's profile type, including those
                    // added by another system manager of the same type.
                    this.systemProfiles.RemoveAll(m => m.ProfileObjectType == profileManager.ProfileObjectType);
                }
            }
         }

        private void LoadProfilesFromDb() {
            this.userProfiles = this.profileProvider.LoadProfilesFromDb().ToList();
        }

        /// <summary>
        /// Gets all profile object types of all profiles.
        /// </summary>
        /// <returns>An IEnumerable of all profile object types.</returns>
        public IEnumerable<Type> GetProfileObjectTypes() {
            return this.GetAllProfiles().Select(p => p.ProfileObjectType).Distinct();
        }

        /// <summary>
        /// Gets all profiles for a profile object type.
        /// </summary>
        /// <typeparam name="TProfile">The type of the profile objects.</typeparam>
        /// <returns>An IEnumerable of <see cref="ProfileWrapper"/>.</returns>
        public IEnumerable<ProfileWrapper> GetProfilesForProfileObjectType<TProfile>() {
            // Matches derived types too: asking for a base type or interface returns profiles of
            // every type assignable to it.
            return GetAllProfiles().Where(p => typeof(TProfile).IsAssignableFrom(p.ProfileObjectType));
        }

        /// <summary>
        /// Gets all profiles.
        /// </summary>
        /// <returns>An IEnumerable of <see cref="ProfileWrapper"/>.</returns>
        public IEnumerable<ProfileWrapper> GetAllProfiles() { 
            // Union drops duplicates by the wrapper's equality, so an object found in both lists
            // is returned once. The result is built lazily and reads both lists only when it is
            // enumerated.
            return this.GetUserManagedProfiles().Union(this.GetSystemProfiles()).AsEnumerable();
        }

        /// <summary>
        /// Gets all user managed profiles.
        /// </summary>
        /// <returns>An IEnumerable of <see cref="ProfileWrapper"/>.</returns>
        public IEnumerable<ProfileWrapper> GetUserManagedProfiles() { return this.userProfiles.AsEnumerable(); }

        /// <summary>
        /// Gets all system profiles.
        /// </summary>
        /// <returns>An IEnumerable of <see cref="ProfileWrapper"/>.</returns>
        public IEnumerable<ProfileWrapper> GetSystemProfiles() { return this.systemProfiles.AsEnumerable(); }

        /// <summary>
        /// Gets all profiles for a specific context Id.
        /// </summary>
        /// <param name="contextId">The context identifier.</param>
        /// <returns>An IEnumerable of <see cref="ProfileWrapper"/>.</returns>
        public IEnumerable<ProfileWrapper> GetProfilesForContextId(string contextId) { 
            // The context id is compared case-insensitively under the current culture; a null
            // contextId matches only profiles whose ContextId is null.
            return this.GetAllProfiles().Where(p => String.Equals(p.ContextId, contextId, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Saves a profile.
        /// </summary>
        /// <param name="profile">The <see cref="ProfileWrapper"/>.</param>
        public void SaveProfile(ProfileWrapper profile) {
            // An empty or null ProfileId marks a profile the provider has not stored yet; the
            // provider call comes first, so if it throws the list stays unchanged.
            var isNewProfile = String.IsNullOrEmpty(profile.ProfileId);

            if (isNewProfile) {
                this.profileProvider.InsertProfile(profile);
            }
            else {
                this.profileProvider.UpdateProfile(profile);
            }

            // Only new profiles are added to the cache; an updated profile is assumed to be the
            // instance already held in it.
            if (isNewProfile) {
                this.userProfiles.Add(profile);
            }
        }

        /// <summary>
        /// Deletes a profile.
        /// </summary>
        /// <param name="profile">The <see cref="ProfileWrapper"/>.</param>
        public void DeleteProfile(ProfileWrapper profile) {              
            // Deletes from storage before the cache; Remove does nothing if the instance is not in
            // the list, for example a system profile.
            this.profileProvider.DeleteProfile(profile);
            this.userProfiles.Remove(profile);
        }

        /// <summary>
        /// Gets the editor for a profile object type.
        /// </summary>
        /// <param name="contextId">The context id.</param>
        /// <param name="profileObjectType">The type of the profile.</param>
        /// <returns>The <see cref="IProfileObjectEditor"/>.</returns>
        public IProfileObjectEditor GetProfileObjectEditor(string contextId, Type profileObjectType) {
            var manager = this.GetProfileManager(contextId, profileObjectType);
            return manager?.GetEditor();
        }

        private IProfileManager FindProfileManager(string contextId, Type profileObjectType) {
            // A null or empty contextId matches a manager of any context; the first registered
            // match wins.
            return this.profileManagers.Where(m => (String.IsNullOrEmpty(contextId) ||  String.Equals(m.ContextId, contextId, StringComparison.CurrentCultureIgnoreCase)) && m.ProfileObjectType == profileObjectType).FirstOrDefault();
        }

        /// <summary>
        /// Gets the profile manager for the specified context and profile object type,
        /// falling back to any context if none is registered for the context.
        /// </summary>
        /// <param name="contextId">The context id.</param>
        /// <param name="profileObjectType">The type of the profile.</param>
        /// <returns>The <see cref="IProfileManager"/> or null.</returns>
        protected IProfileManager GetProfileManager(string contextId, Type profileObjectType) {
            // Falls back to any context only when a context was given, so an empty context never
            // searches twice.
            var manager = this.FindProfileManager(contextId, profileObjectType);
            if (manager == null && !String.IsNullOrEmpty(contextId)) {
                manager = this.FindProfileManager(null, profileObjectType);
            }
            return manager;
        }

        /// <summary>
        /// Validates the specified <paramref name="profileObject"/>.
        /// </summary>
        /// <param name="contextId">The context id.</param>
        /// <param name="profileObject">The profile object to validate.</param>
        /// <returns>A <see cref="ProfileValidationResult"/> that determines if the profile object passes validation.</returns>
        public ProfileValidationResult Validate(string contextId, object profileObject) {
            // A null object, or one whose exact type has no registered manager, gets a translated
            // error result rather than an exception.
            var manager = profileObject is null ? null : this.GetProfileManager(contextId, profileObject.GetType());
            if(manager is null) {
                // Add error message that this profileObject is null or has no manager
                var result = new ProfileValidationResult();
                result.Add(LanguageManager.GetLanguageItemTranslation<LanguageItems>(l => l.ProfileServiceValidateProfileObjectNull));
                return result;
            }

            return manager.Validate(profileObject);
        }

        /// <summary>
        /// Gets the default profile for the specified <see cref="Type"/>.
        /// </summary>
        /// <param name="contextId">The context id.</param>
        /// <param name="profileObjectType">The <see cref="Type"/> of the profile.</param>
        /// <returns>The <see cref="ProfileWrapper"/></returns>
        public ProfileWrapper GetDefaultProfile(string contextId, Type profileObjectType) {
            var manager = this.GetProfileManager(contextId, profileObjectType);
            // Without a manager the caller gets an empty wrapper, never null.
            var defaultProfile = new ProfileWrapper();

            if(!(manager is null)) {
                defaultProfile = manager.CreateDefaultProfile();
                // The requested context id, even null, replaces whatever the manager set.
                defaultProfile.ContextId = contextId;
            }
            
            return defaultProfile;
        }

        /// <summary>
        /// Gets the profile with the specified profile identifier.
        /// </summary>
        /// <param name="profileId">The profile identifier.</param>
        /// <returns>A <see cref="ProfileWrapper"/> with the specified identifier.</returns>
        public ProfileWrapper GetProfileById(string profileId) {
            // Ids are compared exactly and case-sensitively; the first match in user-then-system
            // order is returned.
            return this.GetAllProfiles().Where(p => p.ProfileId == profileId).FirstOrDefault();
        }

        /// <summary>
        /// Gets the profiles with the specified profile identifiers.
        /// </summary>
        /// <param name="profileIds">The profile identifiers.</param>
        /// <returns>A <see cref="List{ProfileWrapper}"/> with the specified identifiers.</returns>
        public List<ProfileWrapper> GetProfilesById(List<string> profileIds) {
            var profileWrappers = new List<ProfileWrapper>();

            // Unknown ids are skipped, so the result may be shorter than the input; duplicate ids
            // give duplicate entries.
            foreach (var profileId in profileIds) {
                var profileWrapper = this.GetProfileById(profileId);
                if(profileWrapper != null) {
                    profileWrappers.Add(profileWrapper);
                }
            }
            
            return profileWrappers;
        }

        /// <summary>
        /// Gets all profile object types of the specified context identifier.
        /// </summary>
        /// <param name="contextId">The context identifier.</param>
        /// <returns>An IEnumerable of profile object types.</returns>
        public IEnumerable<Type> GetProfileObjectTypesForContextId(string contextId) { 
            return this.profileProvider.GetProfileObjectTypesForContextId(contextId);
        }

        /// <summary>
        /// Lists only the types whose manager is user managed.
        /// </summary>
        public IEnumerable<Type> GetUserManagedProfileObjectTypesForContextId(string contextId) {
            // Types from the provider that have no registered manager are skipped.
            return this.GetProfileObjectTypesForContextId(contextId).Select(t => new { t, manager = this.GetProfileManager(contextId, t) }).Where(x => x.manager?.ProfileManagerType == ProfileManagerTypeEnum.UserManaged).Select(x => x.t);
        }

        public bool CanTestProfile(string contextId, Type profileObjectType) {
            // False both when no manager exists and when the manager cannot test.
            return (GetProfileManager(contextId, profileObjectType) is IProfileTester);
        }

        public BaseLocalizableResultWrapper TestProfile(string contextId, object profileObject) {
            // Null is returned for a null object or a manager that cannot test profiles.
            BaseLocalizableResultWrapper result = null;

            if (profileObject != null) {
                var manager = GetProfileManager(contextId, profileObject.GetType()) as IProfileTester;
                if (manager != null) {
                    result = manager.TestProfile(profileObject);
                }
            }

            return result;
        }
    }
}
