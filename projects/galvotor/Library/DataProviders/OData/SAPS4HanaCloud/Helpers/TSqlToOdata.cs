/*
 * Holds a SQL statement and yields its converted text through ToString, which runs Convert on
 * every call and then returns _result; _result starts as an empty string.
 */
using System;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers
{
    public partial class TSqlToOdata
    {
        #region Constructors

        public TSqlToOdata(string sql) { _sqlstatement = sql; }

        #endregion

        #region Property Declarations

        private string _result = string.Empty;
        private string _sqlstatement = string.Empty;
        
        #endregion

        #region Override methods

        /// <summary>
        /// Converts the SQL to a OData query
        /// </summary>
        public override string ToString()
        {
            Convert();

            return _result;
        }

        #endregion
    }
}
