// Stand-in for IQToolkit, written from the callers in this project (not the original library).

namespace IQToolkit.Data
{
    /// <summary>
    /// An entity provider over a database connection (what IStorage.Session returns).
    /// Transactions nest: only the outermost Begin/Commit pair opens and commits; a rollback
    /// ends the whole transaction, and commits after it do nothing.
    /// </summary>
    public interface IDbEntityProvider : IEntityProvider
    {
        void BeginTransaction();
        void CommitTransaction();
        void RollBackTransaction();

        /// <summary>
        /// Runs an SQL statement on the provider's connection (inside its transaction); gives the
        /// number of rows affected.
        /// </summary>
        int ExecuteCommand(string commandText);
    }
}
