namespace galvotor.Library.DataProviders
{
	/// <summary>
	/// types of connection providers
	/// </summary>
	public enum ConnnectionStringType
	{
		/// <summary>
		/// Zero is the default value when nothing is chosen.
		/// </summary>
		All = 0,
		Odbc = 1,
		SqlServer = 2,
		FoxPro = 3,
		UnManaged = 4,
	}
}
