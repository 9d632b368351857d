/*
 * Turns OData command text such as "API/A_Entity?$top=10&$skip=20" into separate fields, and
 * ToString writes those fields back into one query string. The constructor first splits off the
 * path with ParseTable, which fills Table and Start. It then reads each '&'-separated option
 * through KeyValueString, storing list-valued options through ListString. ToString passes Start
 * plus Table to QueryStringBuilder and appends the options in a fixed order. Options with no value
 * drop out, because KeyValueString renders them as an empty string and the builder skips blank
 * pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers
{
    public class ODataQueryParser
    {
        /// <summary>
        /// List-valued options start as empty lists rather than null, so readers of Expand and
        /// OrderBy can use them directly.
        /// </summary>
        private List<string> _expand = new List<string>();
        private string _filter;
        private string _format;
        private List<string> _orderby = new List<string>();
        private string _search;
        private List<string> _select = new List<string>();
        /// <summary>
        /// These numbers are nullable so that an option that was never given stays null and is left
        /// out of ToString.
        /// </summary>
        private int? _skip;
        private string _table;
        private int? _top;
        private string _start;
        private int? _pagesize;

        public ODataQueryParser() {  }
        /// <summary>
        /// Blank command text leaves every field at its default: empty lists and null values.
        /// </summary>
        public ODataQueryParser(string commandtext)
        {
            if (string.IsNullOrWhiteSpace(commandtext))
                return;

            // Only the piece before the first '?' and the piece after it are used; text without
            // '?' sets just Table and Start.
            String[] query = commandtext.Split('?');
            ParseTable(query[0]);
            if (query.Length < 2)
                return;

            // Encoded "%24" is turned back into '$'; every option keeps its own '$'.
            string qry = query[1].Replace("%24", "$");
            
            if (string.IsNullOrWhiteSpace(qry))
                return;
            
            // Options are joined with '&', as in "Entity?$top=10&$skip=20".
            query = qry.Split('&');

            foreach (string aquery in query)
            {
                KeyValueString kvs = new KeyValueString(aquery);

                // Keys are lowered, so "$Top" and "$top" are treated alike; keys not listed below
                // are ignored.
                string key = kvs.Key.ToLower();

                switch (key)
                {
                    case "$skip":
                        // Convert.ToInt32 gives 0 when the option has no '=' value, and it throws
                        // FormatException for non-numeric text.
                        _skip = Convert.ToInt32(kvs.Value);
                        break;
                    case "$top":
                        _top = Convert.ToInt32(kvs.Value);
                        break;
                    case "$orderby":
                        // ListString splits on ',' and trims each item, so "Name desc, Id" becomes
                        // "Name desc" and "Id"; a missing value gives an empty list.
                        _orderby = new ListString(kvs.Value).Values;
                        break;
                    case "$expand":
                        _expand = new ListString(kvs.Value).Values;
                        break;
                    case "$select":
                        _select = new ListString(kvs.Value).Values;
                        break;
                    case "$format":
                        _format = kvs.Value;
                        break;
                    case "$search":
                        _search = kvs.Value;
                        break;
                    case "$filter":
                        _filter = kvs.Value;
                        break;
                    case "$pagesize":
                        _pagesize = Convert.ToInt32(kvs.Value);
                        break;
                }
            }
        }

        private void ParseTable(string tablestring)
        {
            // For "sap/API_X/A_Entity" the last segment "A_Entity" becomes Table, and the segments
            // joined again with an emptied last slot give Start "sap/API_X/" with its trailing
            // slash, so Start + Table restores the path; without '/' Start stays null.
            if (tablestring.Contains("/"))
            {
                string[] tables = tablestring.Split('/');
                tablestring = tables[tables.Length - 1];
                tables[tables.Length - 1] = string.Empty;
                this.Start = string.Join("/",tables);
            }
            this.Table = tablestring;
        }

        public List<string> Expand
        {
            get
            {
                return this._expand;
            }
        }
        public string Filter
        {
            get
            {
                return this._filter;
            }
            set
            {
                this._filter = value;
            }
        }
        public string Format
        {
            get
            {
                return this._format;
            }
            set
            {
                this._format = value;
            }
        }
        public List<string> OrderBy
        {
            get
            {
                return this._orderby;
            }
        }
        public string Search
        {
            get
            {
                return this._search;
            }
            set
            {
                this._search = value;
            }
        }
        public List<string> Select
        {
            get
            {
                return this._select;
            }
            set
            {
                this._select = value;
            }
        }
        public int? Skip
        {
            get
            {
                return this._skip;
            }
            set
            {
                this._skip = value;
            }
        }
        public string Table
        {
            get
            {
                return this._table;
            }
            set
            {
                this._table = value;
            }
        }
        public int? Top
        {
            get
            {
                return this._top;
            }
            set
            {
                this._top = value;
            }
        }

        public string Start
        {
            get
            {
                return _start;
            }
            set
            {
                _start = value;
            }
        }

        public int? PageSize
        {
            get
            {
                return _pagesize;
            }
            set
            {
                _pagesize = value;
            }
        }

        public override string ToString()
        {
            // When Start is null, string concatenation treats it as empty, so the prefix is just
            // Table.
            QueryStringBuilder qsb = new QueryStringBuilder(Start + Table, "?", "&");

            // With Table "A_Entity", Top 10 and nothing else set, the result is
            // "A_Entity?$top=10&$inlinecount=allpages"; $inlinecount is written on every call.
            qsb.Append(new KeyValueString("$top", Top));
            qsb.Append(new KeyValueString("$skip", Skip));
            qsb.Append(new KeyValueString("$inlinecount", "allpages"));
            // An empty list joins to "", which KeyValueString renders as an empty string, so the
            // builder adds nothing for that option.
            qsb.Append(new KeyValueString("$orderby", new ListString(OrderBy).ToString()));
            qsb.Append(new KeyValueString("$search", Search));
            qsb.Append(new KeyValueString("$filter", Filter));
            qsb.Append(new KeyValueString("$format", Format));
            qsb.Append(new KeyValueString("$select", new ListString(Select).ToString()));
            qsb.Append(new KeyValueString("$expand", new ListString(Expand).ToString()));
            return qsb.ToString();
        }
    }
}
