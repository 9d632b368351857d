using System.ComponentModel;
using System.Data.SqlClient;
using galvotor.Library.Core.Localization;
using galvotor.Library.DataProviders.Sql;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
	/// <summary>
	/// Keeps the endpoint, token and timeout as keys in the connection string.
	/// </summary>
	public class AfasProfitConnectionStringBuilder : SqlConnectionStringBuilder
	{
		[DataInputLabel(2001)]
		[DisplayName("Url")]
		public string ProfitEndpoint
		{
			// Reading returns null when the key is absent or holds a value that is not a string.
			get => base["profit_endpoint"] as string;
			set => base["profit_endpoint"] = value;
		}

		[DataInputLabel(2002)]
		[DisplayName("Token")]
		[PasswordPropertyText(true)]
		public string ProfitToken
		{
			get => base["profit_token"] as string;
			set => base["profit_token"] = value;
		}

		[DataInputLabel(1018)]
		[DisplayName(@"Timeout")]
		[Description(@"The time in seconds to wait for a response from the Profit SOAP API responds.")]
		public string TimeoutSeconds
		{
			// The constructor reads this as the number of records fetched per request, clamped to
			// 25..5000, despite its name and description.
			get => base["Timeout"] as string;
			set => base["Timeout"] = value;
		}
	}
}
