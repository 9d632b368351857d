/*
 * Turns a restricted SQL SELECT into a reader over one table. GetReader matches the command
 * against one regular expression and pulls out the table name, an optional TOP count, an optional
 * column list, and a list of AfasProfitDataProviderFilter conditions whose operators are
 * translated to keywords such as eq or contains. It then looks the name up among the tables of the
 * single lazily created database, reads Mode from the connection string to choose file or web
 * reading, and hands everything to an AfasXmlDataReader. GetSelectStatement emits statements in
 * the form GetReader parses; the other reader overloads and TestConnection throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using galvotor.Library.ConfigItems;
using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
    public class AfasProfitDataProvider : Base.BaseDataProvider, IDataProvider, IConnectionStringBuilderProvider
    {
        private DataProviderDatabase _Database;
        private String _ConnectionString = String.Empty;
        private int _CommandTimeout = 1440;

        public string ConnectionString
        {
            get
            {
                return _ConnectionString;
            }
            set
            {
                _ConnectionString = value;
            }
        }

        public int CommandTimeout
        {
            get
            {
                return _CommandTimeout;
            }

            set
            {
                _CommandTimeout = value;
            }
        }

        /// <summary>
        /// Creates the one database on first call and caches it in _Database, so every later call
        /// returns the same instance.
        /// </summary>
        private DataProviderDatabase GetDatabase()
        {
            return _Database ?? (_Database = new DataProviderDatabase() { DataProvider = this });
        }

        public System.Data.Common.DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new AfasProfitConnectionStringBuilder();
        }

        /// <summary>
        /// Returns a new list each call, always holding just that cached database.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            return new List<IDataProviderDatabase>() { GetDatabase() };
        }

        public IDataReader GetReader(string commandText)
        {
            String tableName = null;
            String logOper;
            String theVal;
            String operat = null;
            List<String> columnList = null;
            // -1 marks a missing TOP clause and stays so unless group 1 matched.
            Int32 topRows = -1;
            // Stays empty when the command has no conditions.
            List<AfasProfitDataProviderFilter> whereClause = new List<AfasProfitDataProviderFilter>();

            // Accepts dots, brackets and spaces so names like "APP.Wnd" or "[APP].[Wnd]" are
            // captured whole; it stops before " WHERE ", so the conditions stay out of the name.
            String tablePattern = @"(\[?(?:(?! WHERE\s)[\w\.\[\] ])+\]?)";
            String whereListPattern = @"(?:\s+WHERE\s+((?:.+\=.+)+?))?";
            // Group map: 1 is the TOP clause, 2 its digits, 3 the select list, 4 a leading star, 7
            // the table, 9 one repeated condition, 10 its field, 11 an optional second name part
            // after a dot, 12 the comparison operator, 13 the quoted run, and 14 the text inside
            // the quotes. (?i) makes the keywords case-insensitive, and ^ with $ require the whole
            // command to match.
            String sqlPattern = @"(?i)^" +
                          @"SELECT\s+" +
                          @"(TOP\s+(\d+)\s+)?" +
                          @"((\*)?\s*" +
                          @"(((?<=)\w*)(?:\s+AS\s+[\w\]\[]+)?)?\s*,?\s*" +
                          @"(?:\]?\s*\[?(?:AS)?\s*\w+\b\]?,?\s*)*" +
                          @"(?:\]?\s*\[?AS\s*\w+\]?\s*)?)" +
                          @"FROM\s+" + tablePattern + @"(?:\s+\w+)?" +
                          whereListPattern +
                          @"(?:\s+((\[?\w+\]?)\.?\[?(\w+)?\]?\s*(\<=?|\>=?|=|LIKE|IN)\s*((?:'(.+?)')+)(?= AND | OR |$)))*$";

            Match match = null;

            try
            {
                // The pattern carries its own (?i), so no options are passed; the ten-second limit
                // bounds backtracking, and a timeout is turned into a SyntaxErrorException.
                match = Regex.Match(commandText, sqlPattern, RegexOptions.None, TimeSpan.FromSeconds(10));
            }
            catch (RegexMatchTimeoutException ex)
            {
                throw new System.Data.SyntaxErrorException("The command is blocked, because it is too complex for this provider." + Environment.NewLine + "Please simplify your SQL-Clause: " + commandText + Environment.NewLine + "Because: " + ex.ToString());
            }
            if (match.Success)
            {
                // Group 7 is the table name from tablePattern; it must equal FullyQualifiedName
                // exactly, brackets included.
                tableName = match.Groups[7].Value;

                if (match.Groups[1].Success)
                {
                    // Group 1 is the TOP wrapper, so Groups[2] holds the digits. Values past Int32
                    // range throw OverflowException.
                    topRows = Int32.Parse(match.Groups[2].Value);
                }
                // Group 3 is the whole select list; without a leading star it is split into the
                // column list.
                if (!match.Groups[3].Value.StartsWith("*"))
                {
                    columnList = new List<String>();

                    // For SELECT TOP 5 Id, Name FROM APP.Wnd, group 3 is "Id, Name " and the list
                    // becomes Id and Name; double quotes around a name are stripped and blank
                    // pieces are dropped.
                    foreach (var col in match.Groups[3].Value.Split(','))
                    {
                        String theCol = col.Trim().Trim('"');
                        if (!String.IsNullOrWhiteSpace(theCol))
                            columnList.Add(theCol);
                    }
                }
                if (match.Groups[9].Success)
                {
                    // Group 9 repeats once per condition, and one filter is added per capture; the
                    // captures of groups 10, 12 and 14 are read at the same index i, pairing each
                    // field with its operator and value.
                    for (int i = 0; i < match.Groups[9].Captures.Count; i++)
                    {
                        theVal = String.Empty;
                        theVal = match.Groups[14].Captures[i].Value.ToString();

                        logOper = match.Groups[12].Captures[i].Value.ToString();

                        operat = String.Empty;

                        // Maps the SQL comparison to the provider's keyword: < to lt, <= to le, >
                        // to gt, >= to ge and = to eq; IN and any other operator fall to the
                        // default case and throw.
                        switch (logOper)
                        {
                            case @"=":
                                if (String.IsNullOrEmpty(theVal)) { operat = "is null"; theVal = null; }
                                else { operat = "eq"; }
                                break;

                            case @"<>":
                                if (String.IsNullOrEmpty(theVal)) { operat = "is not null"; theVal = null; }
                                else { operat = "ne"; }
                                break;

                            case @"<":
                                operat = "lt";
                                break;

                            case @"<=":
                                operat = "le";
                                break;

                            case @">":
                                operat = "gt";
                                break;

                            case @">=":
                                operat = "ge";
                                break;

                            case @"LIKE":
                                // "abc%" with one wildcard maps to starts_with, "%abc%" to
                                // contains and "%abc" to ends_with. The operator carries the
                                // wildcards, so the value is sent without its percent signs.
                                if (theVal.EndsWith("%") && theVal.Count(x => x == '%') == 1)
                                {
                                    operat = "starts_with";
                                }
                                else if (theVal.StartsWith("%") && theVal.Count(x => x == '%') == 1)
                                {
                                    operat = "ends_with";
                                }
                                else if (theVal.EndsWith("%") && theVal.Count(x => x == '%') == 2 && theVal.StartsWith("%"))
                                {
                                    operat = "contains";
                                }
                                else
                                {
                                    // Reached by values such as abc with no percent sign, a%b, or
                                    // %a%b% with three signs; the message shows the value, not the
                                    // operator.
                                    throw new NotImplementedException(@"operator " + theVal + " not implemented yet!");
                                }
                                theVal = theVal.Trim('%');
                                break;

                            default:
                                throw new NotImplementedException(@"operator " + logOper + " not implemented yet!");
                        }

                        // Square brackets captured in group 10 stay in FieldId; only double quotes
                        // are trimmed.
                        whereClause.Add(new AfasProfitDataProviderFilter
                        {
                            FieldId = match.Groups[10].Captures[i].Value.Trim('"'),
                            Operator = operat,
                            Value = theVal
                        });
                    }
                }
            }
            else
            {
                throw new System.Data.SyntaxErrorException("Failed to Parse SQL-Clause: " + commandText);
            }

            // Walks every table of every schema of the single cached database; the first table
            // whose FullyQualifiedName equals tableName under a case-sensitive comparison is used.
            foreach (IDataProviderDatabase db in GetDatabases())
            {
                foreach (IDataProviderSchema sche in db.Schemas)
                {
                    foreach (IDataProviderTableOrView tal in sche.Tables)
                    {
                        if (tal.FullyQualifiedName == tableName)
                        {
                            // A fresh builder parses the current _ConnectionString on each call,
                            // so Mode reflects the latest ConnectionString value.
                            AfasProfitConnectionStringBuilder afasProfitConnectionStringBuilder = new AfasProfitConnectionStringBuilder();
                            afasProfitConnectionStringBuilder.ConnectionString = _ConnectionString;

                            Boolean isFromFile = false;
                            object valueFromCS = String.Empty;

                            // Defaults to web mode when Mode is absent or is any text other than
                            // "file" (in any case).
                            if (afasProfitConnectionStringBuilder.TryGetValue("Mode", out valueFromCS))
                                isFromFile = string.Equals(valueFromCS.ToString(), AfasProfitConnectionStringBuilder._PropModeFileKey, StringComparison.OrdinalIgnoreCase);

                            // columnList is null for SELECT *, topRows is -1 without TOP, and
                            // whereClause is empty when there are no conditions.
                            return new global::AfasXmlDataReader(tal as global::ProfitTable,
                                                                 columnList,
                                                                 topRows,
                                                                 isFromFile,
                                                                 whereClause);
                        }
                    }
                }
            }

            // Reached after the regex matched but no table's FullyQualifiedName equals the
            // captured name.
            throw new Exception("Unable to find table: " + tableName);
        }

        public IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
        {
            // Only the plain-text overload of GetReader is supported; this one always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            throw new NotSupportedException();
        }

        public string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
        {
            // Produces text that GetReader accepts: maxItems 50 and table APP.Wnd give SELECT TOP
            // 50 * FROM APP.Wnd, which parses to topRows 50, a null column list and no filters.
            return String.Format(@"SELECT TOP {0} * FROM {1}", maxItems, item.FullyQualifiedName);
        }

        public IDataProviderTestConnectionResponse TestConnection()
        {
            throw new NotSupportedException();
        }
    }

}
