using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.Profile;
using galvotor.Common.ServiceLayer.Interfaces.Profile;
using galvotor.Common.UI.Profile.Model;
using galvotor.Library.Converters;
using galvotor.Library.Language;

/// <summary>
/// Helper class for the ProfilesGrid. Responsible for creating ProfilelistModels and doin other things.
/// </summary>
internal sealed class ProfileModelFactory
{
	#region simple public methods
	/// <summary>
	/// Gets a list of ProfilestModels for the given ContextId and culture. Used as the datasource for the GridControl
	/// </summary>
	/// 
	/// <param name="profileService">The profile service.</param>
	/// <param name="contextId">Identifier for the context.</param>
	/// <param name="culture">The culture.</param>
	/// 
	/// <returns>The grid context model.</returns>
	internal static ProfileListModel BuildProfileList(IProfileService profileService, string contextId, string culture)
	{
		ProfileListModel profilesModel = new ProfileListModel();
		
		// Each available object type becomes one entry whose display name is taken for the
		// requested culture.
		IEnumerable<Type> availableTypes = profileService.GetUserManagedProfileObjectTypesForContextId(contextId);
		foreach (Type type in availableTypes)
		{
			ProfileObjectTypeModel objectTypeModel = new ProfileObjectTypeModel();
			objectTypeModel.Type = type;
			objectTypeModel.DisplayName = LanguageManager.GetDisplayName(type).GetString(culture);
			profilesModel.ProfileObjectTypes.Add(objectTypeModel);
		}

		// One item model is built per profile, and each one carries the contextId passed in, not a
		// value from the profile.
		IEnumerable<ProfileWrapper> personalProiles = profileService.GetProfilesForContextId(contextId);
		foreach (ProfileWrapper personalProile in personalProiles)
		{
			ProfileItemModel itemModel = GetProfileItemModel(personalProile, contextId, culture);
			profilesModel.Profiles.Add(itemModel);
		}

		return profilesModel;
	}

	/// <summary>Gets a specific ProfileItemModel of the given type for the given ContextId</summary>
	/// <param name="profileService">The profile service.</param>
	/// <param name="contextId">Identifier for the context.</param>
	/// <param name="culture">The culture.</param>
	/// <param name="type">The type.</param>
	/// 
	/// <returns>The profile item model.</returns>
	internal static ProfileItemModel BuildProfileItem(IProfileService profileService, string contextId, string culture, Type type)
	{
		ProfileItemModel itemModel = new ProfileItemModel(contextId);
		// The item model starts empty, so its display name always comes from the default profile
		// or from the type name.
		ApplyDefaultProfile(itemModel, profileService, contextId, culture, type);
		return itemModel;
	}

	/// <summary>
	/// Gets a duplicate of the given ProfileModel with the given ContextId. This is used when you already have a ProfileItemModel and want to show it as a seperate context.
	/// </summary>
	///
	/// <param name="profileItemModel">The profile item model.</param>
	/// <param name="contextId">Identifier for the context.</param>
	///
	/// <returns>The profile item model.</returns>
	internal static ProfileItemModel CopyProfileItem(ProfileItemModel profileItemModel, string contextId)
	{
		// The copy gets the new contextId; its DisplayName and OffSiteProfileId are taken from the
		// source as they are.
		ProfileItemModel itemModel = new ProfileItemModel(contextId)
		                             {
			                             DisplayName = profileItemModel.DisplayName,
			                             ProfileObject = JsonConverter.JsonCopy(profileItemModel.ProfileObject),
			                             ProfileObjectType = profileItemModel.ProfileObjectType,
			                             OffSiteProfileId = profileItemModel.OffSiteProfileId
		                             };
		return itemModel;
	}


	#endregion


	#region more complex private Helper method

	/// <summary>
	/// Updates (or sets) the ProfileItemModel based on the default Profile (of the given type) from the Profileservice.
	/// </summary>
	///
	/// <param name="itemModel">The item model.</param>
	/// <param name="profileService">The profile service.</param>
	/// <param name="contextId">Identifier for the context.</param>
	/// <param name="culture">The culture.</param>
	/// <param name="type">The type.</param>
	internal static void ApplyDefaultProfile(ProfileItemModel itemModel, IProfileService profileService, string contextId, string culture, Type type)
	{
		// The service's default profile for this type and context; it is used without a null
		// check.
		ProfileWrapper profileWrapper = profileService.GetDefaultProfile(contextId, type);
		ApplyProfile(itemModel, profileWrapper, culture);
	}

	/// <summary>
	/// Updates (or sets) the ProfileItemModel based on the given ProfileWrapper.
	/// </summary>
	///
	/// <param name="itemModel">The item model.</param>
	/// <param name="profileWrapper">The profile wrapper.</param>
	/// <param name="culture">The culture.</param>
	internal static void ApplyProfile(ProfileItemModel itemModel, ProfileWrapper profileWrapper, String culture)
	{
		// An existing display name is kept, so applying a profile again only overwrites the
		// object, the type and the id.
		if (string.IsNullOrEmpty(itemModel.DisplayName))
		{
			// A null profile name falls back to the localized name of the type; an empty but
			// non-null name is kept as it is.
			itemModel.DisplayName = profileWrapper.DisplayName ?? LanguageManager.GetDisplayName(profileWrapper.ProfileObjectType).GetString(culture);
		}
		itemModel.ProfileObject = profileWrapper.ProfileObject;
		itemModel.ProfileObjectType = profileWrapper.ProfileObjectType;
		// The wrapper's ProfileId is stored as OffSiteProfileId, which links the model back to the
		// stored profile.
		itemModel.OffSiteProfileId = profileWrapper.ProfileId;
	}

	/// <summary>Gets the ProfileItemModel from the ProfileWrapper.</summary>
	///
	/// <param name="profileWrapper">The profile wrapper.</param>
	/// <param name="contextId">Identifier for the context.</param>
	/// <param name="culture">The culture.</param>
	/// 
	/// <returns>The profile item model.</returns>
	private static ProfileItemModel GetProfileItemModel(ProfileWrapper profileWrapper, String contextId, String culture)
	{
		// New and empty, so ApplyProfile always sets its display name from the wrapper.
		ProfileItemModel profileItemModel = new ProfileItemModel(contextId);
		ApplyProfile(profileItemModel, profileWrapper, culture);
		return profileItemModel;
	}

	#endregion
}
