/*
 * Holds the user-facing texts of the profile service and the progress steps of the manage form as
 * string properties. Each property is backed by a private field and tagged with
 * LanguageItemAttribute, which carries the default English text. The properties do no lookup or
 * formatting of their own: whatever assigns them supplies the localized value, and callers read
 * them like plain strings.
 */
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Common.ServiceLayer
{
    public class LanguageItems : galvotor.Library.Language.Objects.LanguageItemsBase
    {
        /// <summary>
        /// Every backing field starts as null and stays null until the property is assigned.
        /// </summary>
        public LanguageItems() { }


        #region ProfileService

        private string _ProfileServiceValidateProfileObjectNull;
        /// <summary>
        /// The attribute holds the default text; the getter returns only the backing field, never
        /// the attribute text.
        /// </summary>
        [LanguageItemAttribute("Profile object could not be loaded")]
        public string ProfileServiceValidateProfileObjectNull
        {
            get
            {
                return _ProfileServiceValidateProfileObjectNull;
            }
            set
            {
                _ProfileServiceValidateProfileObjectNull = value;
            }
        }

        #endregion

        #region ServiceControls.Forms.Manage

        private string _ManageProgressCheckingAndUpdatingDatabase;
        [LanguageItemAttribute("Checking and updating database")]
        public string ManageProgressCheckingAndUpdatingDatabase
        {
            get
            {
                return _ManageProgressCheckingAndUpdatingDatabase;
            }
            set
            {
                _ManageProgressCheckingAndUpdatingDatabase = value;
            }
        }

        private string _ManageProgressUpdatingAccount;
        [LanguageItemAttribute("Updating account")]
        public string ManageProgressUpdatingAccount
        {
            get
            {
                return _ManageProgressUpdatingAccount;
            }
            set
            {
                _ManageProgressUpdatingAccount = value;
            }
        }

        private string _ManageProgressDoneCheckingAndUpdatingSoftware;
        [LanguageItemAttribute("Done Checking and Updating software")]
        public string ManageProgressDoneCheckingAndUpdatingSoftware
        {
            get
            {
                return _ManageProgressDoneCheckingAndUpdatingSoftware;
            }
            set
            {
                _ManageProgressDoneCheckingAndUpdatingSoftware = value;
            }
        }

        private string _ManageProgressWaitingOnUser;
        /// <summary>
        /// This text holds a {0} placeholder that callers fill through string.Format, so a
        /// localized value must keep exactly that placeholder.
        /// </summary>
        [LanguageItemAttribute("Waiting on User: {0}.")]
        public string ManageProgressWaitingOnUser
        {
            get
            {
                return _ManageProgressWaitingOnUser;
            }
            set
            {
                _ManageProgressWaitingOnUser = value;
            }
        }

        private string _ManageProgressUpdatingLocalSoftwareVersion;
        [LanguageItemAttribute("Updating local software version")]
        public string ManageProgressUpdatingLocalSoftwareVersion
        {
            get
            {
                return _ManageProgressUpdatingLocalSoftwareVersion;
            }
            set
            {
                _ManageProgressUpdatingLocalSoftwareVersion = value;
            }
        }
        #endregion
    }
}
