using System.ComponentModel;
using System.Data.SqlClient;
using galvotor.Library.Core.Localization;
using galvotor.Library.DataProviders.Sql;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
	/// <summary>
	/// Keeps the endpoint, token and timeout as keys in the connection string.
	/// </summary>
	public partial class AfasProfitConnectionStringBuilder
	{
		[DataInputLabel(2001)]
		[DisplayName("Url")]
		public string ProfitEndpoint
		{
			// Reading returns null when the key holds a value that is not a string; an absent key
			// throws.
			get => base["Server"] as string;
			set => base["Server"] = value;
		}

		[DataInputLabel(2002)]
		[DisplayName("Token")]
		[PasswordPropertyText(true)]
		public string ProfitToken
		{
			get => base["Token"] as string;
			set => base["Token"] = value;
		}

		[DataInputLabel(1018)]
		[DisplayName(@"Timeout")]
		[Description(@"The time in seconds to wait for a response from the Profit SOAP API responds.")]
		public string TimeoutSeconds
		{
			get => base["Timeout"] as string;
			set => base["Timeout"] = value;
		}
	}
}
