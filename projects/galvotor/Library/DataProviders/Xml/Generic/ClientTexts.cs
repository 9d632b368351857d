namespace galvotor.Library.DataProviders.Xml.Generic
{
	/// <summary>
	/// Texts the provider shows or writes into generated commands.
	/// </summary>
	internal static class ClientTexts
	{
		/// <summary>
		/// Column names and element names of the fixed two-column layout of GetSelectStatement.
		/// </summary>
		public const string ColumnAlias = "Name";
		public const string SourceXPath = "name";
		public const string ColumnValue = "Value";
		public const string IntValue = "value";

		public const string TestConnection = "Testing the connection is not supported by the XML/JSON data provider; read a command to check the settings.";
	}
}
