using System;

namespace galvotor.OfflineAccount.Objects
{
    /// <summary>
    /// Stores general configuration information for the entire database.
    /// <para>There is only one table with only one record. </para>
    /// </summary>
    public class AccountConfig
    {
        /// <summary>
        /// Held as a string rather than a Guid, so nothing here checks that the value is a
        /// well-formed GUID.
        /// </summary>
        private string _Id;
        /// <summary>
        /// The GUId identifying the database to its users. Remains unchanged throughout the lifetime of the database.
        /// </summary>
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Stored as raw text. Nothing in this class parses or validates the JSON.
        /// </summary>
        private string _AccountConfigJSON;
        /// <summary>
        /// JSON of the account settings made in the application. 
        /// </summary>
        public string AccountConfigJSON
        {
            get { return _AccountConfigJSON; }
            set { _AccountConfigJSON = value; }
        }

        /// <summary>
        /// Both timestamps are nullable and stay null until assigned. Null reads as "never
        /// recorded".
        /// </summary>
        private DateTime? _LocalTimeStamp;
        /// <summary>
        /// Include if used to keep track of the latest login to account.
        /// </summary>
        public DateTime? LocalTimeStamp
        {
            get { return _LocalTimeStamp; }
            set { _LocalTimeStamp = value; }
        }

        private DateTime? _ServerTimeStamp;
        /// <summary>
        /// Include if used to keep track of the server updating process.
        /// </summary>
        public DateTime? ServerTimeStamp
        {
            get { return _ServerTimeStamp; }
            set { _ServerTimeStamp = value; }
        }
    }
}
