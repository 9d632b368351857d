/*
 * Describes a journal record with a code key, names, a default general ledger account code and a
 * type code, all plain properties with display name and description attributes.
 */
using System.Linq;
using galvotor.Library.Orm.TypeInfo;
using galvotor.CompanyData.Model;
using galvotor.Library;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// The Entity attribute gives the name "ImportJournal", which differs from the class name, with
    /// IsPersistent set to false and display group General.
    /// </summary>
    [LanguageDisplayName("Journals")]
    [LanguageDescription("A Journal is an sub-ledger")]
    [Entity("ImportJournal", IsPersistent = false, DisplayGroup = "General")]
    public class Journal : CompanyTableBase
    {
        public Journal() { }

        /// <summary>
        /// Overrides the inherited Code so the PrimaryKey attribute can be attached to it.
        /// </summary>
        private string _Code;
        [SystemField]
        [PrimaryKey]
        [LanguageDisplayName("Code")]
        [LanguageDescription("Code")]
        public override string Code { get => _Code; set => _Code = value; }


        private string _ShortName;
        [SystemField]
        [LanguageDisplayName("Short name")]
        [LanguageDescription("Short name")]
        public virtual string ShortName { get => _ShortName; set => _ShortName = value; }

        private string _Description;
        [SystemField]
        [LanguageDescription("Description of Journal")]
        [LanguageDisplayName("Description")]
        public virtual string Description { get => _Description; set => _Description = value; }

        /// <summary>
        /// Only a code string with no ForeignKey attribute or linked object, unlike the tax
        /// category on invoice lines, so nothing here checks that it names an existing account.
        /// </summary>
        private string _DefaultGLAccountCode;
        [LanguageDescription("The default General Ledger account code for the journal.")]
        [LanguageDisplayName("Default GL Account code")]
        [SystemField]
        public virtual string DefaultGLAccountCode { get => _DefaultGLAccountCode; set => _DefaultGLAccountCode = value; }

        /// <summary>
        /// Per its description this keeps the source package's own code, such as Cash or Bank,
        /// rather than a mapped value.
        /// </summary>
        private string _JournalTypeCode;
        [LanguageDescription("A code that identifies the type of the journal e.g. Cash, Bank, Sales, Purchase. This code is the code from the source package.")]
        [LanguageDisplayName("Journal type code")]
        [SystemField]
        public virtual string JournalTypeCode { get => _JournalTypeCode; set => _JournalTypeCode = value; }

    }
}
