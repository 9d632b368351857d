/*
 * Reads, stores and deletes one key-value record in the contract database session, the one whose
 * id was given at construction, and keeps its value as a JSON-serialized ContractEncryptedString.
 * Storing wraps the plain token, serializes it and saves it inside a transaction. Reading
 * deserializes that JSON and returns the decrypted string, or returns the stored text unchanged
 * when it cannot be deserialized.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using galvotor.Library.Encryption;
using galvotor.Library.FileHandlers;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public class EncryptedOffSiteKeyValuePairHelper
    {
        private readonly IContractService mContractService;
        private readonly string mId = string.Empty;

        public EncryptedOffSiteKeyValuePairHelper(IContractService contractService,
            string id)
        {
            mContractService = contractService;
            mId = id;
        }

        /// <summary>
        /// Looks up the record by mId and, if none exists, builds an unsaved record with that id
        /// and a null value, so callers always get an object.
        /// </summary>
        private OffSiteKeyValuePair GetKeyValuePair()
        {
            OffSiteKeyValuePair p =
                mContractService.ContractDatabase.Session()
                    .GetTable<OffSiteKeyValuePair>()
                    .Where(x => x.Id == mId).FirstOrDefault();
            if (p == null)
            {
                p = new OffSiteKeyValuePair();
                p.Id = mId;
                p.Value = null;
            }
            return p;
        }

        public string GetDecryptedValue()
        {
            OffSiteKeyValuePair p = GetKeyValuePair();

            // Nothing stored yet, or a record holding a null value, yields null rather than an
            // empty string.
            if (p == null || p.Value == null)
            {
                return null;
            }

            var es = new ContractEncryptedString();

            bool isDecrypted = false;
            try {
                // A value that is not valid JSON for ContractEncryptedString throws here; the
                // catch sends it to the plain-text branch below.
                es = JsonObjectHandler.DeserializeFromJson<ContractEncryptedString>(p.Value);
                isDecrypted = true;
            }
            catch (Exception ) {
                isDecrypted = false;
            }

            if (isDecrypted) {
                return es.GetDecryptedString();
            }
            else {
                return p.Value;
            }

        }

        /// <summary>
        /// Deletes the record for mId when present and returns true even when none exists; false
        /// means the lookup or delete threw.
        /// </summary>
        public bool ResetToken()
        {
            bool retVal = false;
            try {
                OffSiteKeyValuePair p = mContractService.ContractDatabase.Session().GetTable<OffSiteKeyValuePair>()
                    .Where(x => x.Id == mId).FirstOrDefault();
                if (p != null) {
                    mContractService.ContractDatabase.Session().GetTable<OffSiteKeyValuePair>().Delete(p);
                }
                retVal = true;
            }
            catch {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Creates or overwrites the record for mId, so only the encrypted JSON form of the token
        /// is written to the database.
        /// </summary>
        public void StoreToken(string token)
        {
            OffSiteKeyValuePair p = GetKeyValuePair();
            p.Value = token;

            var es = new ContractEncryptedString();
            es.SetDecryptedString(p.Value);
            p.Value = JsonObjectHandler.SerializeToJson(es);

            try
            {
                mContractService.ContractDatabase.Session().BeginTransaction();
                mContractService.ContractDatabase.Session().StoreEntity(p);
                mContractService.ContractDatabase.Session().CommitTransaction();
            }
            catch
            {
                // Undoes the partial transaction, then rethrows so the caller still sees the
                // failure.
                mContractService.ContractDatabase.Session().RollBackTransaction();
                throw;
            }
        }
    }
}
