using System;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms.Design;
using Microsoft.SqlServerCe.Client;

namespace Microsoft.Data.ConnectionUI
{
    /// <summary>
    /// Provides the properties for connecting to Microsoft SQL Server Compact with ADO.NET.
    /// </summary>
    public class SqlCeConnectionProperties : AdoDotNetConnectionProperties
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeConnectionProperties"/> class.
        /// </summary>
        public SqlCeConnectionProperties() : base(ResourceStringDecoder.GetString(556560653))
        {
        }

        /// <summary>
        /// Resets all properties to their default values.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
        }

        /// <summary>
        /// Gets a value indicating whether the user-set properties are enough to initiate a connection.
        /// </summary>
        public override bool IsComplete
        {
            get
            {
                // A connection is complete only when the file path is set and has the expected
                // extension, compared ignoring case.
                var path = this[ResourceStringDecoder.GetString(556560673)] as string;
                if (string.IsNullOrEmpty(path))
                    return false;
                if (!System.IO.Path.GetExtension(path).Equals(ResourceStringDecoder.GetString(556560863), StringComparison.OrdinalIgnoreCase))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Gets the connection string to display for testing the connection.
        /// </summary>
        /// <returns>
        /// The connection string to display for testing the connection.
        /// </returns>
        protected override string ToTestString()
        {
            // The persist-security-info flag is forced off only while the string is built, so the
            // test string omits saved credentials.
            bool persistSecurityInfo = (bool)this.ConnectionStringBuilder[ResourceStringDecoder.GetString(556560834)];
            // If the key was not explicitly set, it is removed again afterwards so the builder
            // returns to its earlier state instead of keeping an explicit default.
            bool clear = !ConnectionStringBuilder.ShouldSerialize(ResourceStringDecoder.GetString(556560834));
            ConnectionStringBuilder[ResourceStringDecoder.GetString(556560834)] = false;
            var result = ConnectionStringBuilder.ConnectionString;
            ConnectionStringBuilder[ResourceStringDecoder.GetString(556560834)] = persistSecurityInfo;
            if (clear)
            {
                ConnectionStringBuilder.Remove(ResourceStringDecoder.GetString(556560834));
            }
            return result;
        }

        /// <summary>
        /// Tests the connection using the properties.
        /// </summary>
        public override void Test()
        {
            var testString = ToTestString();
            var connection = new SqlCeConnection();
            try
            {
                // The real connection attempt uses the full string, including credentials.
                connection.ConnectionString = ToFullString();
                connection.Open();
            }
            catch (SqlCeException ex)
            {
                // This one error number is reported as an InvalidOperationException with the text
                // from e.bm; all other errors are rethrown unchanged.
                if (ex.Number == 25138)
                    throw new InvalidOperationException(e.bm());
                throw;
            }
            finally
            {
                // Disposed even when Open fails.
                connection.Dispose();
            }
        }
    }
}
