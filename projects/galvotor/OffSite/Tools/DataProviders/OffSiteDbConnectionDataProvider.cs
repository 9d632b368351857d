/*
 * SQLite connection provider whose readers come back wrapped in OffSiteDbDataReaderWrapper, so
 * DateTime fields are parsed from their string form on GetValue. Both GetReader overloads let the
 * base class run the query and only add the wrapper.
 */
using System.Collections.Generic;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.SQLite;
using System.Data.Common;
using galvotor.OffSite.Tools.DataReaders;
using System.Data;

namespace galvotor.OffSite.Tools.DataProviders
{
    public class OffSiteDbConnectionDataProvider : SQLiteConnectionDataProvider
    {
        /// <summary>
        /// Both constructors pass their argument straight to the base, which keeps all connection
        /// handling.
        /// </summary>
        public OffSiteDbConnectionDataProvider(DbConnectionDelegate connectionDelegate) : base(connectionDelegate)
        {
        }

        public OffSiteDbConnectionDataProvider(DbConnection connection) : base(connection)
        {
        }

        public override IDataReader GetReader(string commandText)
        {
            return new OffSiteDbDataReaderWrapper(base.GetReader(commandText));
        }

        public override IDataReader GetReader(string commandText,IList<CommandParameter> parameters)
        {
            return new OffSiteDbDataReaderWrapper(base.GetReader(commandText,parameters));
        }
    }
}
