using System;
using galvotor.Library.Language.Objects;

namespace galvotor.Common.Objects.Profile
{
    /// <summary>
    /// A profile as the profile service handles it: the profile object with its type, the context
    /// it belongs to and a display name. ProfileId stays empty until a provider has stored it.
    /// </summary>
    public class ProfileWrapper
    {
        private Type _profileObjectType;

        public ProfileWrapper()
        {
        }

        public ProfileWrapper(string profileId)
        {
            ProfileId = profileId;
        }

        public string ProfileId { get; set; }

        public string ContextId { get; set; }

        public string DisplayName { get; set; }

        public object ProfileObject { get; set; }

        /// <summary>
        /// The type set, or else the type of ProfileObject (null when neither is set).
        /// </summary>
        public Type ProfileObjectType
        {
            get
            {
                return _profileObjectType ?? ProfileObject?.GetType();
            }
            set
            {
                _profileObjectType = value;
            }
        }

        /// <summary>
        /// Checks what the profile itself can tell: it needs a profile object, of its profile
        /// object type when one is set.
        /// </summary>
        public ProfileValidationResult CheckValidity()
        {
            var result = new ProfileValidationResult();
            if (ProfileObject == null)
            {
                result.Add(LocalizedString.Format("The profile {0} has no settings.", DisplayName));
            }
            else if (!ProfileObjectType.IsInstanceOfType(ProfileObject))
            {
                result.Add(LocalizedString.Format("The settings of the profile {0} are not of the type {1}.", DisplayName, ProfileObjectType.Name));
            }
            return result;
        }
    }
}
