using System.Collections.Generic;
using System.Linq;
using Laan.Sql.Parser;
using Laan.Sql.Parser.Entities;

namespace galvotor.Library.DataProviders.OData.Helpers
{
    public static class Utils
    {
        /// <summary>
        /// Any text containing both "select" and "from", in any case, counts as SQL; anything else
        /// is an OData query.
        /// </summary>
        public static QueryType GetQueryType(string commandtext)
        {
            string temp = commandtext.ToLower();

            if (temp.Contains("select") && temp.Contains("from"))
                return QueryType.SQL;

            return QueryType.OData;
        }

        public static int MinMax(int value, int min, int max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }

        /// <summary>
        /// The explicitly selected columns of a SQL SELECT, in order; a star selects no mapping,
        /// so "SELECT * FROM T" gives an empty list.
        /// </summary>
        public static List<ODataColumnMapping> GetColumnMappings(string sql)
        {
            var mappings = new List<ODataColumnMapping>();
            var select = ParserFactory.Execute(sql).OfType<SelectStatement>().FirstOrDefault();
            if (select != null)
                ParseColumnMappingsFromSelect(mappings, select);
            mappings.RemoveAll(m => m.SourceField == Constants.RESERVED_ASTERISK);
            for (int i = 0; i < mappings.Count; i++)
                mappings[i].Ordinal = i;
            return mappings;
        }

        /// <summary>
        /// Adds one mapping per select list entry: the property (brackets and a table prefix
        /// removed) and the alias it is shown under (the property itself without alias).
        /// </summary>
        public static void ParseColumnMappingsFromSelect(List<ODataColumnMapping> mappings, SelectStatement selectStatement)
        {
            foreach (var field in selectStatement.Fields)
            {
                var source = field.Value.Trim();
                if (source != Constants.RESERVED_ASTERISK)
                {
                    source = source.Substring(source.LastIndexOf('.') + 1).Trim('[', ']', '"');
                }
                var alias = field is Alias named ? named.Name : source;
                mappings.Add(new ODataColumnMapping { Ordinal = mappings.Count, Alias = alias, SourceField = source });
            }
        }
    }
}
