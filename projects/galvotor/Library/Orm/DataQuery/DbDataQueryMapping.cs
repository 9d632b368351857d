using System.Runtime.Serialization;
using galvotor.Library.Orm.DataQuery.Serialization;

              namespace galvotor.Library.Orm.DataQuery
{
    /// <summary>
    /// A DTO for containing a query mapping.
    /// </summary>
    [DataContract]
    public class DbDataQueryMapping
    {
        /// <summary>
        /// Created on first access through MergeQuery, so the property never hands out null.
        /// </summary>
        DbDataQuery _MergeQuery;
        /// <summary>
        /// DataContract deserialization does not run field initializers, so the getter below also
        /// recreates this when it is null.
        /// </summary>
        DbDataQuery _OverrideQuery = new DbDataQuery();

        /// <summary>
        /// The query to override the query returned for an OrmType.
        /// </summary>
        /// <see cref="SerializedQueryOverride"/>
        public DbDataQuery OverrideQuery
        {
            get
            {
                // Gives callers an empty query to fill in rather than null, after construction or
                // after null was assigned.
                if (_OverrideQuery == null)
                {
                    _OverrideQuery = new DbDataQuery();
                }

                return _OverrideQuery;
            }
            set
            {
                _OverrideQuery = value;
            }
        }
        
        /// <summary>
        /// The query to merge with the querey returned for an OrmType.
        /// </summary>
        /// <see cref="SerializedQueryToMerge"/>
        public DbDataQuery MergeQuery
        {
            get
            {
                if (_MergeQuery == null)
                {
                    _MergeQuery = new DbDataQuery();
                }

                return _MergeQuery;
            }
            set
            {
                _MergeQuery = value;
            }
        }

        /// <summary>
        /// The serialized override query as Json.
        /// </summary>
        /// <see cref="OverrideQuery"/>
        [DataMember]
        public string SerializedQueryOverride 
        {
            // Reads the field directly rather than the property, so an unset query is passed to
            // the serializer as is, without an empty one being created.
            get
            {
                return DbDataQuerySerializer.Serialize(_OverrideQuery);
            }
            set
            {
                // The whole query is replaced by the deserialized one. Only clauses with
                // DataMember survive this round trip.
                _OverrideQuery = DbDataQuerySerializer.Deserialize(value);
            }
        }

        /// <summary>
        /// The serialized merge query as Json
        /// </summary>
        /// <see cref="MergeQuery"/>
        [DataMember]
        public string SerializedQueryToMerge
        {
            get
            {
                return DbDataQuerySerializer.Serialize(_MergeQuery);
            }
            set
            {
                _MergeQuery = DbDataQuerySerializer.Deserialize(value);
            }
        }
    }
}
