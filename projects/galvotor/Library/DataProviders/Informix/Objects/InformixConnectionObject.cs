/*
 * Gives the property grid settings grouped by the numbered Category names (server, security,
 * locale). Each key comes from the DataMember name, which can differ from the property name by a
 * space or by underscores and uppercase. Protocol is the only property that a new object already
 * fills.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.Informix.Objects
{
    /// <summary>
    /// Settings of an Informix connection, shown in a property grid; the DataMember names are the
    /// keys of the IBM Informix .NET provider's connection string.
    /// </summary>
    public class InformixConnectionObject
    {
        /// <summary>
        /// Creating the object leaves every setting null except Protocol.
        /// </summary>
        public InformixConnectionObject()
        {
        }

        [DataMember(Name = "Host")]
        [Category("1. Server")]
        [Description("Host of the database server")]
        public string Host { get; set; }

        [DataMember(Name = "Service")]
        [Category("1. Server")]
        [Description("Port or service name of the server")]
        public string Service { get; set; }

        [DataMember(Name = "Server")]
        [Category("1. Server")]
        [Description("Name of the Informix server (INFORMIXSERVER)")]
        public string Server { get; set; }

        /// <summary>
        /// The default "onsoctcp" is set as the object is created, so it holds until the grid or
        /// the connection string gives another value.
        /// </summary>
        [DataMember(Name = "Protocol")]
        [Category("1. Server")]
        [Description("Network protocol, e.g. onsoctcp")]
        public string Protocol { get; set; } = "onsoctcp";

        [DataMember(Name = "Database")]
        [Category("1. Server")]
        [Description("Name of the database")]
        public string Database { get; set; }

        /// <summary>
        /// The key is "User ID", with a space, while the property name has none. The DataMember
        /// name, not the property name, is the key.
        /// </summary>
        [DataMember(Name = "User ID")]
        [Category("2. Security")]
        [Description("User")]
        public string UserID { get; set; }

        /// <summary>
        /// The value is masked only in the grid. The object holds it as plain text.
        /// </summary>
        [DataMember(Name = "Password")]
        [Category("2. Security")]
        [Description("Password")]
        [PasswordPropertyText(true)]
        public string Password { get; set; }

        /// <summary>
        /// The key keeps the provider's spelling DB_LOCALE, uppercase with an underscore, unlike
        /// the property name DbLocale.
        /// </summary>
        [DataMember(Name = "DB_LOCALE")]
        [Category("3. Locale")]
        [Description("Locale of the database, e.g. en_US.819")]
        public string DbLocale { get; set; }

        [DataMember(Name = "CLIENT_LOCALE")]
        [Category("3. Locale")]
        [Description("Locale of the client, e.g. en_US.CP1252")]
        public string ClientLocale { get; set; }
    }
}
