/*
 * Stores flags and metadata for a debtor, keyed by that debtor's own code, because Code is at once
 * the primary key and the foreign key to Debtor. Unlike the other models in these files, it is
 * declared with IsPersistent = true and derives from no base class, so every member it has is
 * declared here. The remaining fields are plain stored values with no logic tying them together.
 */
using System;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Debtor corporate rating
    /// </summary>
    [LanguageDescription("Debtor corporate rating")]
    [LanguageDisplayName("Debtor corporate rating")]
    [Entity("ImportDebtorCorporateRating", IsPersistent = true, DisplayGroup = "Debtors")]
    public class DebtorCorporateRating
    {
        public DebtorCorporateRating()
        {
        }


        private string code;

        /// <summary>
        /// Both ForeignKey("Debtor", 0) and PrimaryKey(0) sit on this one property, so the debtor
        /// link and the record's identity share a value. Changing Code re-points the link without
        /// touching the Debtor object.
        /// </summary>
        [SystemField]
        [ForeignKey("Debtor", 0)]
        [PrimaryKey(0)]
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        private string matchId;

        [SystemField]
        public string MatchId
        {
            get
            {
                return matchId;
            }
            set
            {
                matchId = value;
            }
        }

        /// <summary>
        /// Plain bools default to false, so a new rating is neither ignored nor important until one
        /// of them is set.
        /// </summary>
        private bool isIgnored;

        [SystemField]
        public bool IsIgnored
        {
            get
            {
                return isIgnored;
            }
            set
            {
                isIgnored = value;
            }
        }

        private bool isImportant;

        [SystemField]
        public bool IsImportant
        {
            get
            {
                return isImportant;
            }
            set
            {
                isImportant = value;
            }
        }

        private Debtor debtor;

        public virtual Debtor Debtor
        {
            get
            {
                return debtor;
            }
            set
            {
                debtor = value;
            }
        }

        /// <summary>
        /// Nullable, so null means no server timestamp has been stored. Nothing in this class
        /// assigns it.
        /// </summary>
        private DateTime? serverTimeStamp;

        [SystemField]
        public DateTime? ServerTimeStamp
        {
            get
            {
                return serverTimeStamp;
            }
            set
            {
                serverTimeStamp = value;
            }
        }

        private string hash;

        [SystemField]
        public string Hash
        {
            get
            {
                return hash;
            }
            set
            {
                hash = value;
            }
        }


    }
}
