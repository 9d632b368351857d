using System;
using System.Collections.Generic;
using System.Data;

namespace galvotor.Library.DataProviders
{
	/// <summary>
	/// interface for data providers
	/// </summary>
	public interface IDataProvider
	{
		/// <summary>
		/// connection string used by the data provider
		/// </summary>
		string ConnectionString { get; set; }

		/// <summary>
		/// timeout to use with the command
		/// </summary>
		Int32 CommandTimeout { get; set; }

		/// <summary>
		/// returns the data reader given a query. 
		/// The query has the following format: SELECT * FROM [<DATABASE_NAME>].[<SCHEMA_NAME>].[<TABLE_NAME>]
		/// 
		/// The schema and the database names are optional and are supplied by the data provider, selecting the
		/// default ones
		/// </summary>
        IDataReader GetReader(string commandText); 

        /// <summary>
        /// returns the data reader given a query and the parametrization needed
        /// </summary>
        IDataReader GetReader(string commandText, IList<CommandParameter> parameters);

        /// <summary>
        /// returns the data reader for the given table or view of the provider. Might be overriden for providers
        /// that don´t understand SQL
        /// </summary>
        IDataReader GetReader(IDataProviderTableOrView tableOrView);

		/// <summary>
		/// returns the list of databases
		/// </summary>
		IEnumerable<IDataProviderDatabase> GetDatabases();

		/// <summary>
		/// returns the select statement necessary to get the data toa given
		/// table or view
		/// </summary>
		string GetSelectStatement(IDataProviderTableOrView item, Int32 maxItems);

		/// <summary>
		/// can be checked if the given driver supports the datasource provided. In this case
		/// the datasource is the connection string
		/// </summary>
		IDataProviderTestConnectionResponse TestConnection();

		/// <summary>
		/// initializes the data provider context in case the data provider
		/// needs information about the data provider context
		/// </summary>
		void Init(IDataProviderContext dataProviderContext);
	}
}
