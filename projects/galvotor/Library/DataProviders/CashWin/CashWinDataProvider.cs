using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.CashWin.Objects;

namespace galvotor.Library.DataProviders.CashWin
{
    /// <summary>
    /// Reads a CashWin data file (the connection string holds the file, see CashWinConnectionObject);
    /// a query selects fields of one record type (see CashDataReader).
    /// </summary>
    public class CashWinDataProvider : BaseDataProvider, IDataProvider, IConnectionStringBuilderProvider
    {
        private string connectionString = string.Empty;
        private int commandTimeout = 100;

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public int CommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new CashWinConnectionStringBuilder();
        }

        /// <summary>
        /// The settings of the current connection string.
        /// </summary>
        public CashWinConnectionObject GetConnectionObject()
        {
            var builder = new CashWinConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            return builder.GetConnectionObject();
        }

        public IDataReader GetReader(string commandText)
        {
            return new CashDataReader(GetConnectionObject(), commandText);
        }

        /// <summary>
        /// The filters of a CashWin query are part of its text; parameters are not used.
        /// </summary>
        public IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
        {
            return GetReader(commandText);
        }

        public IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            return GetReader(GetSelectStatement(tableOrView, 0));
        }

        /// <summary>
        /// One database: the data file.
        /// </summary>
        public IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            return new List<IDataProviderDatabase>
            {
                new CashWinDataProviderDatabase { Name = Path.GetFileName(GetConnectionObject().DatabaseFile ?? string.Empty), DataProvider = this }
            };
        }

        /// <summary>
        /// Select [Top n] * From #recordtype, the record type being the table's name.
        /// </summary>
        public string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
        {
            string top = maxItems > 0 ? string.Format("Top {0} ", maxItems) : string.Empty;
            return string.Format("Select {0}* From #{1}", top, item.TechnicalName);
        }

        /// <summary>
        /// Opens the data file with the configured encoding.
        /// </summary>
        public IDataProviderTestConnectionResponse TestConnection()
        {
            try
            {
                CashWinConnectionObject connectionObject = GetConnectionObject();
                Encoding encoding = string.IsNullOrWhiteSpace(connectionObject.Encoding) ? Encoding.ASCII : Encoding.GetEncoding(connectionObject.Encoding);
                using (var file = new CashFile(connectionObject.DatabaseFile, ref encoding))
                {
                    file.BufferSize = connectionObject.BufferSize;
                    file.Open();
                }
                return new DataProviderTestConnectionResponse(true, string.Empty, null);
            }
            catch (Exception ex)
            {
                return new DataProviderTestConnectionResponse(ex);
            }
        }
    }
}
