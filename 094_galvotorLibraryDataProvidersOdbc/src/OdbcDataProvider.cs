using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.Odbc
{
	public class OdbcDataProvider : DbProviderFactoryDataProvider
	{
		public OdbcDataProvider() : base(OdbcFactory.Instance)
		{
		}

		protected override DbCommand CreateCommand(string commandText, IList<CommandParameter> parameters)
		{
			var command = CreateCommand(commandText);
			// ODBC binds parameters by position to the '?' markers, so the list order must match
			// their order in the query text; names are not set.
			foreach (var parameter in parameters)
			{
				var sqlParameter = command.CreateParameter();

				sqlParameter.Value = parameter.Value;
				command.Parameters.Add(sqlParameter);
			}

			return command;
		}
	}
}
