/*
 * Holds one profile entry: its display name, its off-site id and a profile object.
 * ProfileObjectType is kept consistent with the object: assigning a non-null object sets the type
 * from it, and assigning a type that differs from the object's runtime type drops the object. The
 * type's display name is localized with the language code given at construction.
 */
using System;
using System.Text;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.Helper;

namespace galvotor.Common.UI.Profile.Model
{
    public class ProfileItemModel
    {
        private string _displayName;
        private Type _profileObjectType;
        private string _offSiteProfileId;
        private string _languageCode;
        private object _profileObject;

        /// <summary>
        /// Without an explicit code, the global language code is used.
        /// </summary>
        public ProfileItemModel() : this(LanguageSetter.GlobalLanguageCode) { }

        public ProfileItemModel(string languageCode)
        {
            _languageCode = languageCode;
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        /// <summary>
        /// Yields "&lt;unknown&gt;" while no type is set; otherwise it returns the type's display
        /// name in this item's language.
        /// </summary>
        public string ProfileObjectTypeName
        {
            get
            {
                if(ProfileObjectType != null)
                {
                    return LanguageManager.GetDisplayName(ProfileObjectType).GetString(_languageCode);
                }
                return "<unknown>";
            }
        }
        public Type ProfileObjectType
        {
            get { return _profileObjectType; }
            set { 
                _profileObjectType = value;
                // For example, with an object of type A, setting A keeps the object, while setting
                // B or null clears it; with no object, GetType yields null and the object stays
                // null.
                if(_profileObjectType != _profileObject?.GetType())
                {
                    _profileObject = null;
                }
            }
        }
        public string OffSiteProfileId
        {
            get { return _offSiteProfileId; }
            set { _offSiteProfileId = value; }
        }
        public object ProfileObject
        {
            get { return _profileObject; }
            set
            {
                _profileObject = value;
                // Assigning null clears the object but keeps the previous ProfileObjectType.
                if(_profileObject != null)
                {
                    _profileObjectType = _profileObject.GetType();
                }
            }
        }
    }
}
