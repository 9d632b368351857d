using galvotor.Library.Orm.DataQuery;
              
namespace galvotor.Library.Orm.DataQuery
{
    /// <summary>
    /// <inheritdoc/>
    /// This class differs from DbDataQueryMerger in the way that its merging semantics considers only values from the second input query.
    /// </summary>
    public class DbDataQueryOverrideMerger : IDbDataQueryMerger
    {
        /// <summary>
        /// Merges two queries.
        /// </summary>
        /// <param name="query">The original query</param>
        /// <param name="overrides">The override query</param>
        /// <returns>The merged query</returns>
        public DbDataQuery Merge(DbDataQuery query, DbDataQuery overrides)
        {
            // The separator and the volatile where always come from the original query, never from
            // the overrides.
            var combinedQuery = new DbDataQuery(query.GetClauseSeparator());
            combinedQuery.SelectClause = Override(query.SelectClause, overrides.SelectClause);
            combinedQuery.FromClause = Override(query.FromClause, overrides.FromClause);
            combinedQuery.JoinClause = Override(query.JoinClause, overrides.JoinClause);
            combinedQuery.WhereClause = Override(query.WhereClause, overrides.WhereClause);
            // Appended after the override, so a replaced where clause still gets the original
            // volatile condition, again with no separator.
            if (!string.IsNullOrEmpty(query.VolatileWhereClause))
            {
                combinedQuery.WhereClause += query.VolatileWhereClause;
            }
            combinedQuery.GroupByClause = Override(query.GroupByClause, overrides.GroupByClause);
            combinedQuery.HavingClause = Override(query.HavingClause, overrides.HavingClause);
            combinedQuery.OrderByClause = Override(query.OrderByClause, overrides.OrderByClause);
            return combinedQuery;
        }

        private string Override(string original, string overrideValue)
        {
            // A null or empty override keeps the original clause, so overrides cannot clear a
            // clause, only replace it.
            if (string.IsNullOrEmpty(overrideValue))
            {
                return original;
            }
            else
            {
                return overrideValue;
            }
        }
    }
}
