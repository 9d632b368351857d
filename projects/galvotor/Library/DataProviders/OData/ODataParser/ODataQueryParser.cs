/*
 * Parses one OData request string into a table name, a path prefix and the system query options,
 * and builds the request URL back from them. The constructor splits the text at '?', takes the
 * last path segment as the table and the rest as Start, and stores each option under its
 * lowercased key. Keys it does not know are dropped. ToString joins Start and Table and appends
 * the options in a fixed order, leaving out $skip when paging is not supported. The data reader
 * changes Skip and Top between requests and rebuilds the URL each time.
 */
using galvotor.Library.DataProviders.OData.Helpers;
using KeyValueString = galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers.KeyValueString;
using ListString = galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers.ListString;
using QueryStringBuilder = galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers.QueryStringBuilder;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.OData.ODataParser
{
    /// <summary>
    /// A ODataQueryParser object, detailing a single OData query in accordance with the specification in http://services.odata.org/V4/(S(3dvy0g3akd4519kvoazi2hws))/TrippinServiceExtensions/$metadata
    /// </summary>
    public class ODataQueryParser
    {
        #region Constructors

        /// <summary>
        /// The basic constructor - creates empty collections
        /// </summary>
        public ODataQueryParser() { }

        /// <summary>
        /// A normal Constructor
        /// </summary>
        /// <param name="commandtext">An OData command string</param>
        public ODataQueryParser( string commandtext )
        {
            // Null or blank text leaves the defaults: empty lists, and null strings, Skip and Top.
            if( string.IsNullOrWhiteSpace( commandtext ) )
                return;
            // Only the first two parts are used, so any text after a second '?' is ignored.
            var arr = commandtext.Split( '?' );
            ParseTable( arr[0] );
            if( arr.Length < 2 )
                return;
            // One leading '$' is trimmed here, and each "&$" between options becomes the '?' they
            // are split on, so no key keeps its '$'.
            var options = arr[1].TrimStart( '$' ).Replace( Constants.RESERVED_LISTSEPERATOR, Constants.SELECT_ALL_KEY );
            if( string.IsNullOrWhiteSpace( options ) )
                return;
            arr = options.Split( '?' );
            foreach( var s in arr ) {
                var pc = new KeyValueString( s );
                // Keys are lowercased before the switch, so each is compared to the constants in
                // lowercase.
                var key = pc.Key.ToLower();
                switch( key ) {
                    // A repeated option overwrites the earlier one, and a non-numeric skip or top
                    // makes Convert.ToInt32 throw out of the constructor.
                    case Constants.SYSTEM_QUERY_SKIP:
                        this.Skip = System.Convert.ToInt32( pc.Value );
                        break;
                    case Constants.SYSTEM_QUERY_TOP:
                        this.Top = System.Convert.ToInt32( pc.Value );
                        break;
                    case Constants.SYSTEM_QUERY_SELECT:
                        // ListString splits the value into a new list that replaces the previous
                        // one.
                        _selectedProps = new ListString( pc.Value ).Values;
                        break;
                    case Constants.SYSTEM_QUERY_EXPAND:
                        _expandProps = new ListString( pc.Value ).Values;
                        break;
                    case Constants.SYSTEM_QUERY_ORDERBY:
                        _orderBy = new ListString( pc.Value ).Values;
                        break;
                    case Constants.SYSTEM_QUERY_FORMAT:
                        this.Format = pc.Value;
                        break;
                    case Constants.SYSTEM_QUERY_SEARCH:
                        this.Search = pc.Value;
                        break;
                    case Constants.SYSTEM_QUERY_FILTER:
                        this.Filter = pc.Value;
                        break;
                    case Constants.QUERY_NOPAGING:
                        try {
                            // A value that Convert.ToBoolean cannot parse, such as "yes", still
                            // marks the option as set but leaves NoPaging false, so the reader
                            // turns paging on.
                            this.NoPaging = System.Convert.ToBoolean( pc.Value );
                            this.NoPagingSet = true;
                        }
                        catch { this.NoPaging = false; this.NoPagingSet = true; };
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Example: "a/b/Orders" gives Table "Orders" and Start "a/b/". The blanked last segment
        /// leaves the trailing slash that ToString needs when it joins Start and Table. Without a
        /// '/', Start stays null.
        /// </summary>
        private void ParseTable( string table )
        {
            if( table.Contains( "/" ) == true ) {
                var parts = table.Split( '/' );
                table = parts[parts.Length - 1];
                parts[parts.Length - 1] = string.Empty;
                //Save the start of the uri, like http://localhost:8080/OData.svc/ in cases where there is a parent/child
                this.Start = string.Join( "/", parts );
            }
            this.Table = table;
        }
        #endregion

        #region Properties

        private List<string> _expandProps = new List<string>();
        /// <summary>
        /// A List of Columns to be expanded (Collection columns)
        /// </summary>
        public List<string> Expand
        {
            get { return _expandProps; }
        }

        private string _filter;
        /// <summary>
        /// A Filter (string) to filter the results
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        private string _format;
        /// <summary>
        /// The format of the returned data
        /// </summary>
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        private List<string> _orderBy = new List<string>();
        /// <summary>
        /// A List of Order By Columns
        /// </summary>
        public List<string> OrderBy
        {
            get { return _orderBy; }
        }

        private string _search;
        /// <summary>
        /// A Search String
        /// </summary>
        public string Search
        {
            get { return _search; }
            set { _search = value; }
        }

        private List<string> _selectedProps = new List<string>();
        /// <summary>
        /// A List of Columns to be returned
        /// </summary>
        public List<string> Select
        {
            get { return _selectedProps; }
        }

        private int? _skip;
        /// <summary>
        /// The number of rows to be skipped
        /// </summary>
        public int? Skip
        {
            get { return _skip; }
            set { _skip = value; }
        }

        private string _table;
        /// <summary>
        /// The Name of the Table/Entity
        /// </summary>
        public string Table
        {
            get { return _table; }
            set { _table = value; }
        }

        private int? _top;
        /// <summary>
        /// The maximum number of rows to be returned
        /// </summary>
        public int? Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// Path before the table, with its trailing slash, or null when the path had no '/'.
        /// </summary>
        private string _start;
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

        /// <summary>
        /// Read by the reader only together with NoPagingSet, except in Read, where true alone
        /// forces the single full fetch.
        /// </summary>
        private bool _noPaging = false;
        public bool NoPaging
        {
            get
            {
                return _noPaging;
            }
            set
            {
                _noPaging = value;
            }
        }

        /// <summary>
        /// True once the no-paging option appeared, even with an unparsable value; the reader then
        /// lets NoPaging override the connection setting.
        /// </summary>
        private bool _noPagingSet = false;
        public bool NoPagingSet
        {
            get
            {
                return _noPagingSet;
            }

            set
            {
                _noPagingSet = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Keeps $skip in the URL.
        /// </summary>
        public override string ToString()
        {
            return ToString( false );
        }

        /// <summary>
        /// Options are appended as top, skip, orderby, search, filter, format, select and expand.
        /// Passing true leaves out $skip, which the reader does when paging is off and skips rows
        /// itself.
        /// </summary>
        public string ToString( bool pagingNotSupported )
        {
            var s = new QueryStringBuilder( this.Start + this.Table, Constants.RESERVED_NAMEVALUESEPERATOR, Constants.RESERVED_LISTSEPERATOR );
            s.Append( new KeyValueString( Constants.SYSTEM_QUERY_TOP, this.Top ) );
            if( !pagingNotSupported ) {
                s.Append( new KeyValueString( Constants.SYSTEM_QUERY_SKIP, this.Skip ) );
            }
            s.Append( new KeyValueString( Constants.SYSTEM_QUERY_ORDERBY, new ListString( this.OrderBy ).ToString() ) );
            s.Append( new KeyValueString( Constants.SYSTEM_QUERY_SEARCH, this.Search ) );
            s.Append( new KeyValueString( Constants.SYSTEM_QUERY_FILTER, this.Filter ) );
            s.Append( new KeyValueString( Constants.SYSTEM_QUERY_FORMAT, this.Format ) );
            s.Append( new KeyValueString( Constants.SYSTEM_QUERY_SELECT, new ListString( this.Select ).ToString() ) );
            s.Append( new KeyValueString( Constants.SYSTEM_QUERY_EXPAND, new ListString( this.Expand ).ToString() ) );
            return s.ToString();
        }
        #endregion
    }
}
