using System;
using System.Runtime.Serialization;
using galvotor.Library.Orm.TypeInfo;

              namespace galvotor.Library.Orm.DataQuery
{
    /// <summary>
    /// Query Object.
    /// </summary>
    [DataContract]
    public class DbDataQuery
    {
        /// <summary>
        /// Inserted between clauses by ToString, and kept by both mergers for the combined query.
        /// </summary>
        string _ClauseSeparator;
        string _SelectClause;
        string _FromClause;
        string _JoinClause;
        string _WhereClause;
        string _VolatileWhereClause;
        string _GroupByClause;
        string _HavingClause;
        string _OrderByClause;

        /// <summary>
        /// The default separator is a single space, so clauses are joined as plain SQL text.
        /// </summary>
        public DbDataQuery() : this(" ") { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clauseSeparator">The separator that separates clauses.</param>
        public DbDataQuery(string clauseSeparator)
        {
            _ClauseSeparator = clauseSeparator;
        }

        [OnDeserializing]
        private void SetDefaultSeparatorOnDeserializing(StreamingContext context)
        {
            _ClauseSeparator = " ";
        }

        /// <summary>
        /// A getter for the clause separator
        /// </summary>
        /// <returns>The clause separator used when merging.</returns>
        public string GetClauseSeparator()
        {
            return _ClauseSeparator;
        }

        /// <summary>
        /// The select clause.
        /// </summary>
        /// <example>
        /// <code>
        /// var query = new DbDataQuery();
        /// query.SelectClause = "select id as ProductId, name as ProductName from Product as P";
        /// </code>
        /// See also <seealso cref="ToString"/> for the SQL output example.
        /// </example>
        [SystemField,DataMember]
        public virtual string SelectClause
        {
            get { return _SelectClause; }
            set { _SelectClause = value; }
        }

        [SystemField,DataMember]
        public virtual string FromClause
        {
            get { return _FromClause; }
            set { _FromClause = value; }
        }

        [SystemField,DataMember]
        public virtual string JoinClause
        {
            get { return _JoinClause; }
            set { _JoinClause = value; }
        }

        [SystemField,DataMember]
        public virtual string WhereClause
        {
            get { return _WhereClause; }
            set { _WhereClause = value; }
        }

        /// <summary>
        /// Unlike the other clauses this one has no DataMember, so it is left out of the JSON form
        /// and is lost after a serialize and deserialize round trip.
        /// </summary>
        public virtual string VolatileWhereClause
        {
            get { return _VolatileWhereClause; }
            set { _VolatileWhereClause = value; }
        }

        [SystemField, DataMember]
        public virtual string GroupByClause
        {
            get { return _GroupByClause; }
            set { _GroupByClause = value; }
        }

        [SystemField,DataMember]
        public virtual string HavingClause
        {
            get { return _HavingClause; }
            set { _HavingClause = value; }
        }

        [SystemField,DataMember]
        public virtual string OrderByClause
        {
            get { return _OrderByClause; }
            set { _OrderByClause = value; }
        }

        /// <summary>
        /// Override ToString in order to output the query.
        /// </summary>
        /// <returns>The query as a string.</returns>
        /// <example>
        /// When the property SelectClause is set to the value "select id as ProductId, name as ProductName from Product as P", the ToString method will output "select id as ProductId, name as ProductName from Product as P"
        /// </example>
        public override string ToString()
        {
            // Clauses are always emitted in SQL order (select, from, join, where, volatile where,
            // group by, having, order by), whatever order they were set in.
            var builder = new System.Text.StringBuilder();
            BuildQuery(builder, SelectClause);
            BuildQuery(builder, FromClause);
            BuildQuery(builder, JoinClause);
            BuildQuery(builder, WhereClause);
            BuildQuery(builder, VolatileWhereClause);
            BuildQuery(builder, GroupByClause);
            BuildQuery(builder, HavingClause);
            BuildQuery(builder, OrderByClause);
            // Trim removes the extra whitespace left by empty clauses at the ends. Separators
            // between two set clauses stay: with Select "select x", Where "where y" and a space
            // separator the result is "select x   where y".
            return builder.ToString().Trim();
        }

        /// <summary>
        /// Internal helper that builds the query. Appends the ClauseSeparator once the builder is non-empty, followed by the clause if it is non-empty.
        /// </summary>
        /// <param name="sb">The StringBuilder for appending</param>
        /// <param name="clause">The clause to append</param>
        private void BuildQuery(System.Text.StringBuilder sb, string clause)
        {
            // The separator goes in for every clause after the first non-empty text, even when
            // this clause is null or empty, so each skipped clause in the middle adds one more
            // separator.
            if (sb.Length > 0)
            {
                sb.Append(_ClauseSeparator);
            }

            if (!String.IsNullOrEmpty(clause))
            {
                sb.Append(clause);
            }
        }
    }
}
