namespace galvotor.Library.UI.DataProviders.Helper
{
    #region Using

    using System.Text.RegularExpressions;

    #endregion

    /// <summary>
    /// A connection string for display: the value of every password keyword (password, pwd,
    /// passwd) is shown as asterisks. A null connection string shows as an empty text.
    /// </summary>
    public class ConnectionStringPassWordFilter
    {
        private static readonly Regex PasswordPattern = new Regex(@"(?<key>(^|;)\s*(password|pwd|passwd)\s*=)\s*(""[^""]*""|'[^']*'|[^;]*)", RegexOptions.IgnoreCase);

        private readonly string connectionString;

        public ConnectionStringPassWordFilter(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Example: "Server=db;User Id=sa;Password=secret" gives "Server=db;User Id=sa;Password=*****".
        /// </summary>
        public override string ToString()
        {
            if (this.connectionString == null)
            {
                return string.Empty;
            }

            return PasswordPattern.Replace(this.connectionString, "${key}*****");
        }
    }
}
