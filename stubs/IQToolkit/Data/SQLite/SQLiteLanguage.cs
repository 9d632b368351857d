// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using IQToolkit.Data.Common;

namespace IQToolkit.Data.SQLite
{
    /// <summary>
    /// The SQLite dialect: names in double quotes, parameters typed through DbTypeSystem.
    /// </summary>
    public class SQLiteLanguage : QueryLanguage
    {
        private static readonly QueryTypeSystem typeSystem = new DbTypeSystem();

        public static readonly SQLiteLanguage Default = new SQLiteLanguage();

        public override QueryTypeSystem TypeSystem => typeSystem;
    }
}
