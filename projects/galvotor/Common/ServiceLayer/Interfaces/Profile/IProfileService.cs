using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Profile;
using galvotor.Library.Wrappers;
using System;
using System.Collections.Generic;

namespace galvotor.Common.ServiceLayer.Interfaces.Profile
{
    /// <summary>
    /// Maintains lifetimes of all ProfileManagers and acts as a wraper for easier communication with them.<br/>
    /// </summary>
    public interface IProfileService : IIoC
    {
        /// <summary>
        /// Makes the ProfileManager known to the ProfileService and therefore enabling its usage. All loaded Profiles are retained.
        /// If a ProfileManager is already known under the same context id, it is overwritten. This may result in the loss of Profiles that were known to the ProfileService only.
        /// </summary>
        /// <param name="profileManager">ProfileManager to register</param>
        void RegisterProfileManager(IProfileManager profileManager);

        /// <summary>
        /// Removes the ProfileManager from the ProfileService and thereby preventing its future use. All loaded Profiles are removed.
        /// </summary>
        /// <param name="profileManager">ProfileManager to remove</param>
        void UnregisterProfileManager(IProfileManager profileManager);

        /// <summary>
        /// Retrieves all Profiles that are compatible to a given type from all registered ProfileManagers
        /// </summary>
        /// <typeparam name="TProfile">profile object type as a declared type</typeparam>
        /// <returns>IEnumerable collection of Profiles that matches a given type</returns>
        IEnumerable<ProfileWrapper> GetProfilesForProfileObjectType<TProfile>();

        /// <summary>
        /// Retrieves all known profiles from all registered ProfileManagers
        /// </summary>
        /// <returns>IEnumerable collection of all known Profiles</returns>
        IEnumerable<ProfileWrapper> GetAllProfiles();

        /// <summary>
        /// Retrieves all user managed profiles from all registered ProfileManagers.
        /// </summary>
        /// <returns>IEnumerable collection of all known Profiles</returns>
        IEnumerable<ProfileWrapper> GetUserManagedProfiles();

        /// <summary>
        /// Retrieves all system profiles from all registered ProfileManagers.
        /// </summary>
        /// <returns>IEnumerable collection of all known Profiles</returns>
        IEnumerable<ProfileWrapper> GetSystemProfiles();

        /// <summary>
        /// Retrieves all Profiles from all registered ProfileManagers that are maintained on a specific context
        /// </summary>
        /// <param name="contextId">context id of a context to query by</param>
        /// <returns>IEnumerable collection of Profiles with a matching context id</returns>
        IEnumerable<ProfileWrapper> GetProfilesForContextId(string contextId);

        /// <summary>
        /// Retrieves all Object Types that are currently known as compatible to ProfileObject of a Profile from all registered ProfileManagers
        /// </summary>
        /// <returns>IEnumerable collection of all known Profile Object Types</returns>
        IEnumerable<Type> GetProfileObjectTypes();

        /// <summary>
        /// Sends a request to a ProfileManager that is known to this ProfileService under the context id of the given Profile to update or insert the Profile as a value supplied.<br/>
        /// This method deducts the ProfileManager to use from the context id of the specified Profile.
        /// </summary>
        /// <param name="profile">object to update/insert</param>
        void SaveProfile(ProfileWrapper profile);

        /// <summary>
        /// Sends a request to a ProfileManager that is known to this ProfileService under the context id of the given Profile to delete the Profile as a value supplied.<br/>
        /// Delete request is sent only to the ProfileManager that knows the Profile by its Id as well as always known to the application as it has a known context id.<br/>
        /// If the ProfileManager does not know the Profile, the request fails silently.<br/>
        /// This method deducts the ProfileManager to use from the context id of the specified Profile.
        /// </summary>
        /// <param name="profile">object to delete</param>
        void DeleteProfile(ProfileWrapper profile);

        /// <summary>
        /// Retrieves a ProfileObject editor for a Profile Object Type and a given Context Id.
        /// </summary>
        /// <param name="contextId">Context Id to get editor for</param>
        /// <param name="profileObjectType">Profile Object Type to get editor for</param>
        /// <returns>IProfileObjectEditor instance ready for use</returns>
        IProfileObjectEditor GetProfileObjectEditor(string contextId, Type profileObjectType);
        
        /// <summary>
        /// Determines whether a Profile Object can be tested.
        /// </summary>
        /// <param name="contextId">Context Id to test</param>
        /// <param name="profileObjectType">ProfileObject type to test</param>
        /// <returns>True if testing is possible, otherwise false</returns>
        bool CanTestProfile(string contextId, Type profileObjectType);

        /// <summary>
        /// Sends the ProfileObject to test functionality, using the ProfileService associated with the given Context Id.
        /// </summary>
        /// <param name="contextId">Context Id to test.</param>
        /// <param name="profileObject">ProfileObject to test.</param>
        BaseLocalizableResultWrapper TestProfile(string contextId, object profileObject);

        /// <summary>
        /// Validates a Profile Object.
        /// </summary>
        /// <param name="contextId">Context Id to validate.</param>
        /// <param name="profileObject">The profile object to be validated.</param>
        ProfileValidationResult Validate(string contextId, object profileObject);

        /// <summary>
        /// Retrieves the Default Profile for a given Context Id and a supplied Profile Object Type
        /// </summary>
        /// <param name="contextId">Context Id to retrieve by</param>
        /// <param name="profileObjectType">Profile Object Type to match Default Profile by</param>
        /// <returns>Default Profile if found, otherwise null</returns>
        ProfileWrapper GetDefaultProfile(string contextId, Type profileObjectType);

        /// <summary>
        /// Retrieves a profile by its id.
        /// </summary>
        /// <param name="profileId">The profile id to check.</param>
        /// <returns>The profile wrapper or NULL if it is not a valid id.</returns>
        ProfileWrapper GetProfileById(string profileId);

        /// <summary>
        /// Retrieves profiles by their ids.
        /// </summary>
        /// <param name="profileIds">The profile ids to check.</param>
        /// <returns>The profile wrappers.</returns>
        List<ProfileWrapper> GetProfilesById(List<string> profileIds);

        /// <summary>
        /// Retrieves a ProfileObject type for a given ContextId
        /// </summary>
        /// <param name="contextId">Context Id to derieve the type of object by.</param>
        /// <returns>The profile object that is compatible to the given context id.</returns>
        IEnumerable<Type> GetProfileObjectTypesForContextId(string contextId);

        /// <summary>
        /// Retrieves a ProfileObject type for a given ContextId
        /// </summary>
        /// <param name="contextId">Context Id to derieve the type of object by.</param>
        /// <returns>The profile object that is compatible to the given context id.</returns>
        IEnumerable<Type> GetUserManagedProfileObjectTypesForContextId(string contextId);
        
        
    }
}
