/*
 * Pushes the edits in a profile list model to a profile service, saving changed profiles first and
 * then deleting removed ones; a null model does nothing. Each changed item is looked up by its
 * off-site id, and when the service returns null, a default profile for the product and the item's
 * object type is filled in and saved instead.
 */
using System.Collections.Generic;
using galvotor.Common.Objects.Profile;
using galvotor.Common.ServiceLayer.Interfaces.Profile;
using galvotor.Common.UI.Profile.Model;

/// <summary>
/// Profile utilities.
/// </summary>
internal sealed class ProfileSynchronizer
{
    /// <summary>
    /// Save profiles.
    /// </summary>
    internal static void SyncProfiles(IProfileService profileService, string productName, ProfileListModel model)
    {
        if (model == null)
            return;

        SaveUpdatedProfiles(profileService, productName, model.ChangedProfiles);
        DeleteProfiles(profileService, model.DeletedProfiles);
    }

    /// <summary>
    /// Save updated profiles.
    /// </summary>
    private static void SaveUpdatedProfiles(IProfileService profileService, string productName, List<ProfileItemModel> profiles)
    {
        foreach (ProfileItemModel profileItem in profiles)
        {
            ProfileWrapper profile = profileService.GetProfileById(profileItem.OffSiteProfileId);
            if (profile == null)
                profile = profileService.GetDefaultProfile(productName, profileItem.ProfileObjectType);

            // The display name, object and object type are copied; any other fields keep the
            // values the service returned.
            CopyProfileFields(profile, profileItem);

            profileService.SaveProfile(profile);
        }
    }

    /// <summary>
    /// Delete profiles.
    /// </summary>
    private static void DeleteProfiles(IProfileService profileService, List<ProfileItemModel> profiles)
    {
        foreach (ProfileItemModel profileItem in profiles)
        {
            // Items with a null or empty off-site id are skipped and never looked up.
            if (!string.IsNullOrEmpty(profileItem.OffSiteProfileId))
            {
                var profile = profileService.GetProfileById(profileItem.OffSiteProfileId);
                profileService.DeleteProfile(profile);
            }
        }
    }

    /// <summary>
    /// Update profile with values from MVVP Model.
    /// </summary>
    internal static void CopyProfileFields(ProfileWrapper profile, ProfileItemModel model)
    {
        profile.DisplayName = model.DisplayName;
        profile.ProfileObject = model.ProfileObject;
        profile.ProfileObjectType = model.ProfileObjectType;
    }
}
