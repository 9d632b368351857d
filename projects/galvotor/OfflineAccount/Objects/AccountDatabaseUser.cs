/*
 * Holds one locally stored user of the offline account: identity, name, status, last logon,
 * allowed offline days, contracts and a stored password hash. ComparePasswordHash checks a typed
 * password by recomputing the hash with UserId as salt and comparing it to PasswordHash. UserId
 * must therefore hold the same value it had when the hash was stored.
 */
using galvotor.OfflineAccount.Objects;
using galvotor.OfflineAccount.Objects.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace galvotor.OfflineAccount.Objects
{
    public class AccountDatabaseUser : IAccountDatabaseUser
    {
        private string _UserId;
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        private DateTime _LastLogon;
        public DateTime LastLogon
        {
            get { return _LastLogon; }
            set { _LastLogon = value; }
        }


        private string _PasswordHash;
        public string PasswordHash
        {
            get { return _PasswordHash; }
            set { _PasswordHash = value; }
        }

        /// <summary>
        /// Returns true only when the recomputed Base64 string equals PasswordHash exactly, as a
        /// case-sensitive ordinal comparison; a null PasswordHash never matches, because the
        /// computed string is never null.
        /// </summary>
        public bool ComparePasswordHash(string password)
        {
            if (HashPassword(password, UserId) != PasswordHash) return false;
            return true;
        }

        private UserStatusEnum _Status;
        public UserStatusEnum Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        private List<Contract> _UsersContracts;
        public List<Contract> UsersContracts
        {
            get { return _UsersContracts; }
            set { _UsersContracts = value; }
        }

        private int _MaxOfflineDays;
        /// <summary>
        /// The number of days that this user is allowed to offline the account. As Security and monitoring of who is 
        /// actually offline, is much better on the server, this property will be checked when a user login to the application. 
        /// </summary>
        public int MaxOfflineDays
        {
            get { return _MaxOfflineDays; }
            set { _MaxOfflineDays = value; }
        }
        private static string HashPassword(string value, string salt)
        {
            // The 32-byte SHA-256 digest becomes a 44-character Base64 string.
            return System.Convert.ToBase64String(HashFunction(value, salt));
        }

        private static byte[] HashFunction(string value, string salt)
        {
            // The salt comes before the value and both are encoded as UTF-16 bytes; changing the
            // order, encoding or salt stops every stored hash from matching, and a null salt or
            // value joins as empty.
            byte[] saltedValue = Encoding.Unicode.GetBytes(salt + value);
            SHA256Managed sha256 = new SHA256Managed();
            return sha256.ComputeHash(saltedValue);
        }

    }
}
