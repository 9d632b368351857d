/*
 * Groups the properties for the grid through the numbered Category names, whose prefixes keep
 * Server, Security and Pooling in that order when the grid sorts categories by name. Every value
 * stays text until it is written into the connection string.
 */
using System.ComponentModel;

namespace galvotor.Library.DataProviders.DB2.Objects
{
    /// <summary>
    /// Settings of a DB2 connection, shown in a property grid; the property names are the keys of
    /// the connection string (DB2ConnectionStringBuilder). All values are text.
    /// </summary>
    public class DB2ConnectionObject
    {
        /// <summary>
        /// The object is created empty, so each setting starts as null until the grid or the
        /// connection string fills it.
        /// </summary>
        public DB2ConnectionObject()
        {
        }

        [Category("1. Server")]
        [Description("Host and port of the server, e.g. db2host:50000")]
        public string Server { get; set; }

        [Category("1. Server")]
        [Description("Name of the database")]
        public string Database { get; set; }

        [Category("1. Server")]
        [Description("Schema used for unqualified names")]
        public string CurrentSchema { get; set; }

        [Category("2. Security")]
        [Description("User")]
        public string UID { get; set; }

        /// <summary>
        /// PasswordPropertyText only masks the value in the grid. The property still holds the
        /// password as plain text.
        /// </summary>
        [Category("2. Security")]
        [Description("Password")]
        [PasswordPropertyText(true)]
        public string PWD { get; set; }

        /// <summary>
        /// Nothing here parses or checks the text, so any spelling other than true or false reaches
        /// the connection string unchanged.
        /// </summary>
        [Category("3. Pooling")]
        [Description("true|false")]
        public string Pooling { get; set; }

        [Category("3. Pooling")]
        [Description("Largest number of pooled connections")]
        public string MaxPoolSize { get; set; }

        [Category("3. Pooling")]
        [Description("Smallest number of pooled connections")]
        public string MinPoolSize { get; set; }

        /// <summary>
        /// Being a string, an empty value is kept apart from "0", which means no limit.
        /// </summary>
        [Category("3. Pooling")]
        [Description("Seconds a pooled connection lives; 0: no limit")]
        public string ConnectionLifetime { get; set; }

        [Category("3. Pooling")]
        [Description("true|false: reset a connection taken from the pool")]
        public string ConnectionReset { get; set; }
    }
}
