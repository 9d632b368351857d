using System.Data;

namespace galvotor.Library.DataProviders.Extensions
{
    /// <summary>
    /// extension methods for data readers
    /// </summary>
    public static class DataReaderExtensions
    {
        /// <summary>
        /// Loads the rows of the reader's current result into a new DataTable. The reader is
        /// disposed afterwards, so a connection it holds is free for the next command.
        /// </summary>
        public static DataTable ToDataTable(this IDataReader reader)
        {
            DataTable dataTable = new DataTable();
            using (reader)
            {
                dataTable.Load(reader);
            }
            return dataTable;
        }
    }
}
