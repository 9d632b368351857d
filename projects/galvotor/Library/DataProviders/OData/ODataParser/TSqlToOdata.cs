/*
 * Translates a T-SQL query string into OData query text. The SQL is parsed into statements, and
 * each SELECT's TOP, field list, first FROM source, WHERE text and ORDER BY are copied onto one
 * shared ODataQueryParser. Its ToString output becomes the result. The WHERE clause is not parsed;
 * it is rewritten by a fixed sequence of text replacements whose order matters. Conversion runs
 * again on every ToString call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using galvotor.Library.DataProviders.OData.Helpers;
using Laan.Sql.Parser;
using Laan.Sql.Parser.Entities;

namespace galvotor.Library.DataProviders.OData.ODataParser
{
    public class TSqlToOdata
    {
        /// <summary>
        /// Raw SQL from the constructor; only read by Convert.
        /// </summary>
        private string _tsql = string.Empty;

        /// <summary>
        /// Output of the most recent Convert run, overwritten on each ToString call.
        /// </summary>
        private string _odata = string.Empty;

        public TSqlToOdata(string sql)
        {
            _tsql = sql;
        }

        /// <summary>
        /// All statements write into a single queryParser, so with several SELECTs the later Top,
        /// Table and Filter values overwrite earlier ones, while Select and OrderBy entries
        /// accumulate. Statements other than SELECT are ignored.
        /// </summary>
        private void Convert()
        {
            ODataQueryParser queryParser = new ODataQueryParser();

            foreach (IStatement statement in ParserFactory.Execute(_tsql))
            {
                if (statement is SelectStatement)
                {
                    SelectStatement selectStatement = (statement as SelectStatement);

                    if (selectStatement.Top is not null)
                    {
                        // The System prefix is required because inside this class the bare name
                        // Convert resolves to the Convert method. ToInt32 throws if the TOP value
                        // is not integer text.
                        queryParser.Top = System.Convert.ToInt32(selectStatement.Top.Expression.Value);
                    }

                    if (selectStatement.Fields is not null)
                    {
                        List<ODataColumnMapping> mappings = new();

                        Utils.ParseColumnMappingsFromSelect(mappings, selectStatement);

                        queryParser.Select.AddRange(mappings.Select(x => x.SourceColumn).Distinct().ToList());

                        // One "*" empties the whole select list, including names added earlier, so
                        // "SELECT *, a" selects no named columns.
                        if (queryParser.Select.Contains("*"))
                        {
                            queryParser.Select.Clear();
                        }
                    }

                    if (selectStatement.From is not null)
                    {
                        // Only the first FROM source is used, with brackets trimmed, so "[Orders]"
                        // becomes "Orders". An empty From list would make First throw.
                        queryParser.Table = selectStatement.From.First().Name.Trim(new char[2]
                        {
                            '[',
                            ']'
                        }) ?? null;
                    }

                    if (selectStatement.Where is not null)
                    {
                        // The replacements act on the whole text, including quoted literals. For
                        // example, "[Name] LIKE 'ab%'" loses its brackets, gets double quotes and
                        // "eq", then loses the %, ending as Name eq "ab".
                        string filter = selectStatement.Where.Value;
                        filter = filter.Replace("not eq ", "ne ");
                        filter = filter.Replace("> =", "ge");
                        filter = filter.Replace(">=", "ge");
                        filter = filter.Replace("> =", "ge");
                        filter = filter.Replace("< =", "le");
                        filter = filter.Replace("<=", "le");
                        filter = filter.Replace("< =", "le");
                        filter = filter.Replace("[", "");
                        filter = filter.Replace("]", "");
                        filter = filter.Replace("CONVERT_DATETIME", "");
                        filter = filter.Replace("\'", "\"");
                        filter = filter.Replace("CONVERT_BOOL", "");                        
                        filter = filter.Replace(" <> ", " ne ");
                        // "x = NULL" becomes "x  eq null" with two spaces, because the replacement
                        // keeps the space that came before "=".
                        filter = filter.Replace("= NULL", " eq null");
                        filter = filter.Replace("=NULL", " eq null");
                        filter = filter.Replace("= null", " eq null");
                        filter = filter.Replace("=null", " eq null");
                        // This runs after the NULL comparisons above, so the null tests they
                        // produce (and "ne null" from "<> null") are kept while other lowercase
                        // "null" text becomes 0.
                        filter = Regex.Replace(filter, "(?<! eq | ne )null", "0");
                        filter = filter.Replace("< >", "ne");
                        filter = filter.Replace("LIKE", "eq");
                        filter = filter.Replace("%", "");

                        queryParser.Filter = filter;
                    }

                    if (selectStatement.OrderBy is not null)
                    {
                        // Fields keep their SQL order, and a sort order other than Asc or Desc
                        // adds the bare expression with no suffix.
                        foreach (SortedField sortedField in selectStatement.OrderBy)
                        {
                            switch (sortedField.SortOrder)
                            {
                                case SortOrder.Asc:
                                    queryParser.OrderBy.Add(sortedField.Expression.Value + " asc");
                                    break;
                                case SortOrder.Desc:
                                    queryParser.OrderBy.Add(sortedField.Expression.Value + " desc");
                                    break;
                                default:
                                    queryParser.OrderBy.Add(sortedField.Expression.Value);
                                    break;
                            }
                        }
                    }
                }
            }

            // This runs even when no SELECT was found, giving whatever the parser produces with no
            // settings.
            _odata = queryParser.ToString();
        }

        public override string ToString()
        {
            this.Convert();

            return _odata;
        }
    }
}
