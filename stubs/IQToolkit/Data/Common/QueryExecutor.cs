// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace IQToolkit.Data.Common
{
    /// <summary>
    /// SQL text with its parameters.
    /// </summary>
    public class QueryCommand
    {
        public QueryCommand(string commandText, IEnumerable<QueryParameter> parameters)
        {
            CommandText = commandText;
            Parameters = new ReadOnlyCollection<QueryParameter>((parameters ?? Enumerable.Empty<QueryParameter>()).ToList());
        }

        public string CommandText { get; }
        public ReadOnlyCollection<QueryParameter> Parameters { get; }
    }

    /// <summary>
    /// A named parameter (Name as written in the SQL text, e.g. "@p0"), its CLR type and,
    /// optionally, its column type.
    /// </summary>
    public class QueryParameter
    {
        public QueryParameter(string name, Type type, QueryType queryType)
        {
            Name = name;
            Type = type;
            QueryType = queryType;
        }

        public string Name { get; }
        public Type Type { get; }
        public QueryType QueryType { get; }
    }

    /// <summary>
    /// Runs commands against the provider's connection.
    /// </summary>
    public abstract class QueryExecutor
    {
        /// <summary>
        /// Reads all rows, each through fnProjector; paramValues are in the order of
        /// command.Parameters.
        /// </summary>
        public abstract IEnumerable<T> Execute<T>(QueryCommand command, Func<IDataRecord, T> fnProjector, object[] paramValues);

        /// <summary>
        /// Runs a statement that returns no rows; gives the number of rows affected.
        /// </summary>
        public abstract int ExecuteCommand(QueryCommand query, object[] paramValues);
    }
}
