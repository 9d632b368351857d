/*
 * Holds an address and a display name as plain strings for data-contract serialization, with no
 * validation or formatting; every constructor chains to the two-argument one, so any value not
 * passed stays null.
 */
namespace galvotor.Common.Profile.PropertyTypes
{
    [System.Runtime.Serialization.DataContract]
    public class MailAddress
    {
        public MailAddress() : this(null, null)
        {

        }
        public MailAddress(string address) : this(address, null)
        {

        }

        public MailAddress(string address, string displayName)
        {
            _Address = address;
            _DisplayName = displayName;
        }

        private string _Address;
        /// <summary>
        /// The attribute sits on the property rather than the backing field, so serialization reads
        /// and writes through these accessors.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Address { get => _Address; set => _Address = value; }

        private string _DisplayName;
        [System.Runtime.Serialization.DataMember]
        public string DisplayName { get => _DisplayName; set => _DisplayName = value; }

    }
}
