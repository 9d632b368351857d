/*
 * Exposes an Advantage database as a data provider: assigning ConnectionString builds a late-bound
 * helper, and the other members use it to open connections, list tables, run commands and test
 * connectivity. Because the helper is static, every instance uses whichever connection string was
 * set last. GetReader, TestConnection and a nonblank GetTableNames depend on a ConnectionString
 * assignment having happened first.
 */
using System;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.Advantage.Objects;
using galvotor.Library.DataProviders.Advantage.Helpers;
using System.Linq;

namespace galvotor.Library.DataProviders.Advantage
{
    public class AdvantageDataProvider : BaseDataProvider, IDataProvider, IConnectionStringBuilderProvider
    {
        string connectionString = string.Empty;
        /// <summary>
        /// Static, so it is shared by all instances, and setting ConnectionString on one provider
        /// redirects every other.
        /// </summary>
        private static LateBoundHelper helper;
        private AdvantageDataProviderDatabase dataProviderDatabase;
        int commandTimeout = 100;

        public string ConnectionString
        {
            get { return connectionString; }
            // Each assignment rebuilds the helper, so it must precede any call that opens a
            // connection.
            set { connectionString = value;
                CreateHelper(connectionString);
            }
        }

        public int CommandTimeout { get => commandTimeout; set => commandTimeout = value; }

        private void CreateHelper(string connectionString)
        {
            helper = LateBoundHelper.Instance(connectionString);
        }


        public System.Data.Common.DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new AdvantageConnectionStringBuilder();
        }

        public System.Collections.Generic.IEnumerable<IDataProviderDatabase> GetDatabases()
        {

            // Created lazily and kept, so repeated calls return new lists holding the same
            // database object.
            if (dataProviderDatabase == null)
                dataProviderDatabase = new AdvantageDataProviderDatabase(this);

            return new System.Collections.Generic.List<IDataProviderDatabase>() { dataProviderDatabase };
        }

        public string[] GetTableNames()
        {
            var returnValue = new string[0];

            // A blank or whitespace string returns the empty array without touching the helper.
            if (string.IsNullOrWhiteSpace(connectionString))
                return returnValue;

            using(System.Data.IDbConnection con = helper.CreateAdvantageConnection())
            {
                con.Open();

                returnValue = helper.GetTableNames(con);

                con.Close();
            }

            return returnValue;

        }

        public System.Data.IDataReader GetReader(string commandText)
        {
            return GetReader(commandText, null);

        }

        public System.Data.IDataReader GetReader(string commandText, System.Collections.Generic.IList<CommandParameter> parameters)
        {
            // The connection is not wrapped in using, because the returned reader still reads
            // through it.
            var connection = helper.CreateAdvantageConnection();

            connection.Open();

            var tables = helper.GetTableNames(connection);

            var command = helper.CreateAdvantageCommand(commandText, connection);

            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    var commandParameter = command.CreateParameter();
                    commandParameter.ParameterName = parameter.ParameterName;
                    // Null values become DBNull.Value, the form ADO.NET expects for a database
                    // null.
                    commandParameter.Value = parameter.Value== null ? DBNull.Value : parameter.Value;
                    command.Parameters.Add(commandParameter);
                }
            }

          

            return new AdvantageDataReader(command.ExecuteReader());
        }

        public System.Data.IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            // The fully qualified name is used as the command text, with no parameters.
            return GetReader(tableOrView.FullyQualifiedName, null);
        }

        public string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
        {
            string columnList = "";

            if(item.Columns != null)
            {
                // Column names are joined by commas in the order Columns yields them.
                columnList =  string.Join(",", ((from x in item.Columns select x.Name).ToArray()));
            }
            

            // Example: columns A and B, table T and maxItems 10 give "select top 10 A,B from T".
            return string.Format("select top {0} {1} from {2}" ,maxItems,columnList, item.FullyQualifiedName  );
        }

        public IDataProviderTestConnectionResponse TestConnection()
        {
            try
            {
                using (System.Data.IDbConnection con = helper.CreateAdvantageConnection())
                {
                    con.Open();

                    con.Close();

                    return new galvotor.Library.DataProviders.Base.DataProviderTestConnectionResponse(true, string.Empty, null);

                }
            }
            catch (Exception ex)
            {

                // Any exception from creating or opening the connection becomes a failed response
                // instead of propagating.
                return new galvotor.Library.DataProviders.Base.DataProviderTestConnectionResponse(ex);
            }
        }
    }
}
