using galvotor.Common.Objects.Profile;
using System;
using System.Collections.Generic;

namespace galvotor.Common.Services.Interfaces.Profile
{
    /// <summary>
    /// Abstracts Profile persistance operations.
    /// </summary>
    public interface IProfileProvider
    {
        /// <summary>
        /// Requests all known profiles from the provider.
        /// </summary>
        /// <returns>Profiles known to the provider</returns>
        IEnumerable<ProfileWrapper> LoadProfilesFromDb();

        /// <summary>
        /// Requests a profile insert.
        /// </summary>
        /// <param name="profile">object to insert to the store</param>
        void InsertProfile(ProfileWrapper profile);

        /// <summary>
        /// Requests a profile update.
        /// </summary>
        /// <param name="profile">object to update in store, (must exist in store)</param>
        void UpdateProfile(ProfileWrapper profile);

        /// <summary>
        /// Requests a profile delete.
        /// </summary>
        /// <param name="profile">object to delet from th store, (must exist in store)</param>
        void DeleteProfile(ProfileWrapper profile);

        /// <summary>
        /// Retrieves a ProfileObject type for a given ContextId
        /// </summary>
        /// <param name="contextId">Context Id to derieve the type of object by.</param>
        /// <returns>The profile object that is compatible to the given context id.</returns>
        IEnumerable<Type> GetProfileObjectTypesForContextId(string contextId);
    }
}
