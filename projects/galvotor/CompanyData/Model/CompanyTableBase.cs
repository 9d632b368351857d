/*
 * Shared base for company records: it declares the abstract Code key, which each subclass must
 * store itself, and adds origin, ownership and audit fields. Every member is a plain get/set pair
 * with no checks or defaults, so each value starts null and stays as the caller sets it. Date
 * fields are nullable so an absent date stays distinct from a real one.
 */
using System;

using galvotor;
using galvotor.Common.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Abstract, so it cannot be created directly, and each derived class must supply the storage
    /// for Code.
    /// </summary>
    public abstract class CompanyTableBase : IContainsCreatedByContextId
    {
        /// <summary>
        /// Protected, so only derived classes can call it, and it sets nothing.
        /// </summary>
        protected CompanyTableBase() : base()
        { }

        #region Properties

        /// <summary>
        /// Abstract with no backing field, so an override such as Company's must provide its own
        /// storage and repeat the key attribute to keep the tag on the concrete member.
        /// </summary>
        [SystemField]
        [PrimaryKeyAttribute(0)]
        [LanguageDisplayName("Code")]
        [LanguageDescription("This is a unique identification of the record as it's identified in the source.")]
        public abstract string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Not derived from Code, so the caller must set both; CodeOriginal carries the retrieval
        /// marker while Code does not.
        /// </summary>
        private string _codeoriginal;

        [SystemField]
        [NecessaryForRetrieval]
        [LanguageDisplayName("CodeOriginal")]
        [LanguageDescription("This is an identification for the record used from the origin or from functional point of view.")]
        public virtual string CodeOriginal
        {
            get { return _codeoriginal; }
            set { _codeoriginal = value; }
        }

        private string _companycode;

        [SystemField]
        [LanguageDisplayName("Company code")]
        [LanguageDescription("This is an identification of the company that the record belongs to.")]
        public virtual string CompanyCode
        {
            get { return _companycode; }
            set { _companycode = value; }
        }

        /// <summary>
        /// Along with CodeOriginal, one of the two properties here marked as necessary for
        /// retrieval.
        /// </summary>
        private string _createdbycontextid;

        [SystemField]
        [NecessaryForRetrieval]
        [LanguageDisplayName("Created by context id")]
        [LanguageDescription("This is an identification of the action that created the records.")]
        public virtual string CreatedByContextId
        {
            get { return _createdbycontextid; }
            set { _createdbycontextid = value; }
        }

        /// <summary>
        /// Null means no creation date was supplied; the nullable type keeps that distinct from
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _createdon;

        [SystemField]
        [LanguageDisplayName("CreatedOn")]
        [LanguageDescription("This is the date the record was created in the accounting package.")]
        public virtual DateTime? CreatedOn
        {
            get { return _createdon; }
            set { _createdon = value; }
        }

        private string _createdby;

        [SystemField]
        [LanguageDisplayName("CreatedBy")]
        [LanguageDescription("This is the name of the user that created the record in the accounting package.")]
        public virtual string CreatedBy
        {
            get { return _createdby; }
            set { _createdby = value; }
        }

        /// <summary>
        /// Holds no relation to CreatedOn, so nothing prevents an update date earlier than the
        /// creation date.
        /// </summary>
        private DateTime? _lastupdatedon;

        [SystemField]
        [LanguageDisplayName("LastUpdatedOn")]
        [LanguageDescription("This is the date the record was updated/changed in the accounting package.")]
        public virtual DateTime? LastUpdatedOn
        {
            get { return _lastupdatedon; }
            set { _lastupdatedon = value; }
        }

        private string _lastupdatedby;

        [SystemField]
        [LanguageDisplayName("LastUpdatedBy")]
        [LanguageDescription("This is the name of the user that updated/changed the record.")]
        public virtual string LastUpdatedBy
        {
            get { return _lastupdatedby; }
            set { _lastupdatedby = value; }
        }

        /// <summary>
        /// Stored as a string, so comparisons are textual: ordinal comparison puts "10" before "9",
        /// and any numeric use needs an explicit parse.
        /// </summary>
        private string _lastupdatednumber;

        [SystemField]
        [LanguageDisplayName("LastUpdatedNumber")]
        [LanguageDescription("This is the number/count of the last updated")]
        public virtual string LastUpdatedNumber
        {
            get { return _lastupdatednumber; }
            set { _lastupdatednumber = value; }
        }

        #endregion Properties
    }
}
