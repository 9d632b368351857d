using galvotor.Library.FileHandlers;

namespace galvotor.Library.Orm.DataQuery.Serialization
{
    /// <summary>
    /// A serializer used for de/serializing db data queries.
    /// </summary>
    public static class DbDataQuerySerializer
    {
        /// <summary>
        /// One migrator instance is shared by all serialize and deserialize calls.
        /// </summary>
        private static DataQuerySerializer _SERIALIZER_MIGRATOR = new DataQuerySerializer();

        /// <summary>
        /// Serializes a data query as json
        /// </summary>
        /// <param name="query">The data query to serialize.</param>
        /// <returns>The json string representation</returns>
        public static string Serialize(DbDataQuery query)
        {
            // Goes through the migrator so that saved JSON can be migrated when read back by
            // Deserialize.
            return JsonObjectHandler.SerializeMigrateableObject(_SERIALIZER_MIGRATOR, query);
        }

        /// <summary>
        /// Deserialize json into a data query object.
        /// </summary>
        /// <param name="json">The json of the serialized data query.</param>
        /// <returns>The data query restored.</returns>
        public static DbDataQuery Deserialize(string json)
        {
            return JsonObjectHandler.DeserializeAndMigrateObject(json, _SERIALIZER_MIGRATOR);
        }
    }
}
