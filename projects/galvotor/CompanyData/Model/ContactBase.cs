/*
 * Holds the person-level fields shared by contact records: name parts, preformatted full names,
 * titles, phone, fax and e-mail numbers, job data and birth details. Each property is a plain
 * get/set over its own private field, with no validation, trimming or derived values, so whatever
 * a caller or loader assigns is returned unchanged. Attributes on each property supply the display
 * name, description and system-field marking, while PrimaryKey marks Code as the key and
 * ForeignKey ties LanguageCode to the Language property. Unlike the derived contact classes, the
 * class carries no Entity attribute of its own.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    public class ContactBase : CompanyTableBase
    {


        #region attributes
        /// <summary>
        /// Backing field for the Code override, so every read or write of Code on a contact, even
        /// through a CompanyTableBase reference, goes to this field.
        /// </summary>
        private string _code;
        private string _legalEntityTypeCode;
        /// <summary>
        /// The language is held twice, as a code here and as an object in _language; assigning one
        /// never updates the other, so code that changes one has to set the other itself if both
        /// are read.
        /// </summary>
        private string _languageCode;
        private Language _language;
        private string _initials;
        private string _firstName;
        private string _middleName;
        private string _lastName;
        /// <summary>
        /// The three full-name fields are stored values, not computed from Initials, FirstName,
        /// MiddleName or LastName, so changing a name part leaves them as they were.
        /// </summary>
        private string _fullNameLetter;
        private string _fullNameAddress;
        private string _fullNameDisplay;
        private string _title1;
        private string _title2;
        private string _telephone1;
        private string _telephone1Extension;
        private string _fax1;
        private string _email1;
        private string _telephone2;
        private string _fax2;
        private string _email2;
        private string _mobile;
        private string _job;
        private string _department;
        /// <summary>
        /// Nullable so a contact without a known birth date holds null rather than a default
        /// DateTime value.
        /// </summary>
        private System.DateTime? _dateOfBirth;
        private string _placeOfBirth;
        private string _genderCode;
        #endregion

        #region constructor

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public ContactBase()
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// Code is the primary key; as an override it replaces the base Code with storage in this
        /// class's own _code field.
        /// </summary>
        [LanguageDisplayName("Code")]
        [SystemField]
        [PrimaryKey(0)]
        [LanguageDescription("This is a unique identification of the record as it's identified in the source.")]
        public override string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
        [LanguageDisplayName("Legal entity type code")]
        [SystemField]
        [LanguageDescription("Legal entity type of contact e.g. Inc, B.V.,N.V. Sarl")]
        public virtual string LegalEntityTypeCode
        {
            get
            {
                return _legalEntityTypeCode;
            }
            set
            {
                _legalEntityTypeCode = value;
            }
        }
        /// <summary>
        /// The ForeignKey attribute names the Language property as the related object for this
        /// code; the setter itself only stores the string and does not look up or change Language.
        /// </summary>
        [LanguageDisplayName("Language Code")]
        [SystemField]
        [ForeignKey("Language", 0)]
        [LanguageDescription("Language Code.")]
        public virtual string LanguageCode
        {
            get
            {
                return _languageCode;
            }
            set
            {
                _languageCode = value;
            }
        }
        /// <summary>
        /// Carries no attributes of its own; LanguageCode's ForeignKey refers to it by the name
        /// "Language", so renaming this property means updating that string as well.
        /// </summary>
        public Language Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }
        [LanguageDisplayName("Initials")]
        [SystemField]
        [LanguageDescription("Initials")]
        public virtual string Initials
        {
            get
            {
                return _initials;
            }
            set
            {
                _initials = value;
            }
        }
        [LanguageDescription("FirstName")]
        [LanguageDisplayName("FirstName")]
        [SystemField]
        public virtual string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
            }
        }
        [LanguageDescription("MiddleName")]
        [LanguageDisplayName("MiddleName")]
        [SystemField]
        public virtual string MiddleName
        {
            get
            {
                return _middleName;
            }
            set
            {
                _middleName = value;
            }
        }
        [LanguageDescription("LastName")]
        [LanguageDisplayName("LastName")]
        [SystemField]
        public virtual string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;
            }
        }
        /// <summary>
        /// Holds a finished salutation string; nothing here builds it from GenderCode, Title1 or
        /// the name parts, so callers must supply the fully formatted text, and the same holds for
        /// FullNameAddress and FullNameDisplay.
        /// </summary>
        [LanguageDisplayName("FullNameLetter")]
        [SystemField()]
        [LanguageDescription("Full name formatted for letter e.g. Geachte heer Jansen")]
        public virtual string FullNameLetter
        {
            get
            {
                return _fullNameLetter;
            }
            set
            {
                _fullNameLetter = value;
            }
        }
        [LanguageDisplayName("FullNameAddress")]
        [SystemField()]
        [LanguageDescription("Full name formatted for addresses e.g. de heer A.B.C. Jansen")]
        public virtual string FullNameAddress
        {
            get
            {
                return _fullNameAddress;
            }
            set
            {
                _fullNameAddress = value;
            }
        }
        [LanguageDisplayName("FullNameDisplay")]
        [SystemField()]
        [LanguageDescription("Full name formatted for display e.g. Jansen, A.B.C.")]
        public virtual string FullNameDisplay
        {
            get
            {
                return _fullNameDisplay;
            }
            set
            {
                _fullNameDisplay = value;
            }
        }
        /// <summary>
        /// Title1 and Title2 are kept apart so a title shown before the name and one shown after it
        /// can be placed on either side of the name by whatever formats it.
        /// </summary>
        [LanguageDisplayName("Title1")]
        [SystemField]
        [LanguageDescription("Title of person showing before the name e.g. drs, Msc, dr.")]
        public virtual string Title1
        {
            get
            {
                return _title1;
            }
            set
            {
                _title1 = value;
            }
        }
        [LanguageDisplayName("Title2")]
        [SystemField]
        [LanguageDescription("Title of person showing behind the name e.g. R.A., AA,")]
        public virtual string Title2
        {
            get
            {
                return _title2;
            }
            set
            {
                _title2 = value;
            }
        }
        /// <summary>
        /// Telephone1, Fax1 and Email1 form one set of contact details and Telephone2, Fax2 and
        /// Email2 a second; none of the setters checks the format of a number or address, and empty
        /// strings and null are stored as given.
        /// </summary>
        [LanguageDisplayName("Telephone1")]
        [SystemField]
        [LanguageDescription("Telephone1")]
        public virtual string Telephone1
        {
            get
            {
                return _telephone1;
            }
            set
            {
                _telephone1 = value;
            }
        }
        [LanguageDisplayName("Telephone1Extension")]
        [SystemField]
        [LanguageDescription("Telephone1Extension")]
        public string Telephone1Extension
        {
            get
            {
                return _telephone1Extension;
            }
            set
            {
                _telephone1Extension = value;
            }
        }
        [LanguageDisplayName("Fax1")]
        [SystemField]
        [LanguageDescription("Fax1")]
        public virtual string Fax1
        {
            get
            {
                return _fax1;
            }
            set
            {
                _fax1 = value;
            }
        }
        [LanguageDisplayName("Email1")]
        [SystemField]
        [LanguageDescription("Email1")]
        public virtual string Email1
        {
            get
            {
                return _email1;
            }
            set
            {
                _email1 = value;
            }
        }
        [LanguageDisplayName("Telephone2")]
        [SystemField]
        [LanguageDescription("Telephone2")]
        public virtual string Telephone2
        {
            get
            {
                return _telephone2;
            }
            set
            {
                _telephone2 = value;
            }
        }
        [LanguageDisplayName("Fax12")]
        [SystemField]
        [LanguageDescription("Fax2")]
        public virtual string Fax2
        {
            get
            {
                return _fax2;
            }
            set
            {
                _fax2 = value;
            }
        }
        [LanguageDisplayName("Email2")]
        [SystemField]
        [LanguageDescription("Email2")]
        public virtual string Email2
        {
            get
            {
                return _email2;
            }
            set
            {
                _email2 = value;
            }
        }
        [LanguageDisplayName("Mobile")]
        [SystemField]
        [LanguageDescription("Mobile")]
        public virtual string Mobile
        {
            get
            {
                return _mobile;
            }
            set
            {
                _mobile = value;
            }
        }
        [LanguageDisplayName("Job")]
        [SystemField]
        [LanguageDescription("Job")]
        public virtual string Job
        {
            get
            {
                return _job;
            }
            set
            {
                _job = value;
            }
        }
        [LanguageDisplayName("Department")]
        [SystemField]
        [LanguageDescription("Department")]
        public virtual string Department
        {
            get
            {
                return _department;
            }
            set
            {
                _department = value;
            }
        }
        [LanguageDisplayName("DateOfBirth")]
        [SystemField]
        [LanguageDescription("Date of birth")]
        public virtual System.DateTime? DateOfBirth
        {
            get
            {
                return _dateOfBirth;
            }
            set
            {
                _dateOfBirth = value;
            }
        }
        [LanguageDisplayName("PlaceOfBirth")]
        [SystemField]
        [LanguageDescription("Place of birth")]
        public virtual string PlaceOfBirth
        {
            get
            {
                return _placeOfBirth;
            }
            set
            {
                _placeOfBirth = value;
            }
        }
        /// <summary>
        /// Stored as free text; no list of allowed codes is checked here, so any string, an empty
        /// one or null is accepted.
        /// </summary>
        [LanguageDisplayName("GenderCode")]
        [SystemField]
        [LanguageDescription("Gender code")]
        public virtual string GenderCode
        {
            get
            {
                return _genderCode;
            }
            set
            {
                _genderCode = value;
            }
        }
        #endregion
    }
}
