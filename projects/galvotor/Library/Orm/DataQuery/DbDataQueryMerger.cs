using System;

namespace galvotor.Library.Orm.DataQuery
{
    /// <summary>
    /// A default merger that can be used for merging queries.
    /// </summary>
    public class DbDataQueryMerger : IDbDataQueryMerger
    {
        /// <summary>
        /// Merges two queries.
        /// </summary>
        /// <param name="query1">The first query to be merged</param>
        /// <param name="query2">The second query to be merged</param>
        /// <returns>A merged query.</returns>
        public DbDataQuery Merge(DbDataQuery query1, DbDataQuery query2)
        {
            // The result keeps the first query's separator; the second query's separator is
            // ignored.
            var combinedQuery = new DbDataQuery(query1.GetClauseSeparator());
            // With a space separator, "a" and "b" merge to "(a) (b)", so each side keeps its own
            // precedence.
            var mergeFormat = "({0})" + query1.GetClauseSeparator() + "({1})";

            combinedQuery.SelectClause = Merge(query1.SelectClause, query2.SelectClause, mergeFormat);
            combinedQuery.FromClause = Merge(query1.FromClause, query2.FromClause, mergeFormat);
            combinedQuery.JoinClause = Merge(query1.JoinClause, query2.JoinClause, mergeFormat);
            combinedQuery.WhereClause = Merge(query1.WhereClause, query2.WhereClause, mergeFormat);
            // Only the first query's volatile where is kept. It is appended straight onto the
            // merged where with no separator or parentheses, so it must carry its own leading
            // text, such as " and ...".
            if (!string.IsNullOrEmpty(query1.VolatileWhereClause))
            {
                combinedQuery.WhereClause += query1.VolatileWhereClause;
            }
            combinedQuery.GroupByClause = Merge(query1.GroupByClause, query2.GroupByClause, mergeFormat);
            combinedQuery.HavingClause = Merge(query1.HavingClause, query2.HavingClause, mergeFormat);
            combinedQuery.OrderByClause = Merge(query1.OrderByClause, query2.OrderByClause, mergeFormat);
            return combinedQuery;
        }

        /// <summary>
        /// An internal helper method to merge two strings.
        /// </summary>
        /// <param name="string1">The first string.</param>
        /// <param name="string2">The seconds string.</param>
        /// <param name="mergeFormat">A format to be used for merging the strings.</param>
        /// <returns>The merged string.</returns>
        protected string Merge(string string1, string string2, string mergeFormat)
        {
            // If either side is null or empty the other is returned unchanged, without
            // parentheses: (null, "b") gives "b".
            if (String.IsNullOrEmpty(string1))
            {
                return string2;
            }
            
            if (String.IsNullOrEmpty(string2))
            {
                return string1;
            }
            
            if (!String.IsNullOrEmpty(string2))
            {
                return String.Format(mergeFormat, string1, string2);
            }
            
            return string1;
        }
    }
}
