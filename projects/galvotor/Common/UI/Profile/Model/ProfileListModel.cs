/*
 * Holds the profile list state for one context. Profiles is the current set, ChangedProfiles and
 * DeletedProfiles collect pending edits for saving, and ProfileObjectTypes lists the types that
 * can be chosen.
 */
using System.Collections.Generic;

namespace galvotor.Common.UI.Profile.Model
{
    public class ProfileListModel
    {
        /// <summary>
        /// All four lists are created here and never reassigned, so the getters never return null
        /// and callers change these same instances in place.
        /// </summary>
        private List<ProfileItemModel> _profiles = new List<ProfileItemModel>();
        private List<ProfileItemModel> _deletedProfiles = new List<ProfileItemModel>();
        private List<ProfileItemModel> _changedProfiles = new List<ProfileItemModel>();
        private List<ProfileObjectTypeModel> _profileObjectTypes = new List<ProfileObjectTypeModel>();

        public ProfileListModel() { }

        public List<ProfileItemModel> Profiles
        {
            get { return _profiles; }
        }
        public List<ProfileItemModel> DeletedProfiles
        {
            get { return _deletedProfiles; }
        }
        public List<ProfileItemModel> ChangedProfiles
        {
            get { return _changedProfiles; }
        }
        public List<ProfileObjectTypeModel> ProfileObjectTypes
        {
            get { return _profileObjectTypes; }
        }
    }
}
