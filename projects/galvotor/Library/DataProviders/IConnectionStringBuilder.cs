using System.Data.Common;

namespace galvotor.Library.DataProviders
{
    /// <summary>
    /// Lets a type supply the DbConnectionStringBuilder that goes with its connection type.
    /// </summary>
    public interface IConnectionStringBuilderProvider
    {
        DbConnectionStringBuilder CreateConnectionStringBuilder();
    }

    /// <summary>
    /// interface for connection string builders
    /// </summary>
    public interface IConnectionStringBuilder<T>
    {
        /// <summary>
        /// the connection string
        /// </summary>
        string ConnectionString { get; set; }

        /// <summary>
        /// allows access to the object that represents this connection string
        /// </summary>
        T GetConnectionObject();

        /// <summary>
        /// sets the connection object, containing the data structure needed to work with the 
        /// data providers
        /// </summary>
        void SetConnectionObject(T connectionObject);
    }

}
