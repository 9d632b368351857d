/*
 * Wraps one OData entity-set query as a forward-only IDataReader. The constructor accepts T-SQL,
 * which TSqlToOdata turns into OData, or raw OData. From it the constructor builds the column
 * mappings and the schema table, and sets up a Pager that calls TakePage whenever a new page is
 * needed. Read either loads everything in one request or advances the pager. The typed getters
 * read the current row dictionary by each mapping's SourceField and convert values through the
 * table's IODataConverter. After construction the shared parser's Skip and Top belong to TakePage,
 * which writes them before every URL it builds.
 */
using galvotor.Library.DataProviders.OData.Helpers;
using galvotor.Library.DataProviders.OData.ODataParser;
using Simple.OData.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace galvotor.Library.DataProviders.OData
{
    /// <summary>
    /// Forward-only reader over the rows of one OData entity set. Rows are pulled through
    /// TakePage, either page by page via the Pager or in one request, and each row is held as
    /// a dictionary keyed by source field name.
    /// </summary>
    public class ODataDataReader : IDataReader
    {
        /// <summary>
        /// Built once by SetSchemaTable after mapping resolution and returned unchanged by
        /// GetSchemaTable.
        /// </summary>
        private DataTable _schemaTable = null;

        /// <summary>
        /// True when Utils.GetQueryType classes the command as SQL, which sends the text through
        /// TSqlToOdata before parsing.
        /// </summary>
        private readonly bool _usingSql = false;

        /// <summary>
        /// Replaced by a fresh client before each request when the connection sets
        /// ResetClientOnEveryRequest.
        /// </summary>
        private ODataClient _client;

        private ODataClientHelper _oDataClientBuilder;

        /// <summary>
        /// Drives FetchBatchOfResults and holds TakePage as its callback, so it can load the next
        /// page into _currentView.
        /// </summary>
        private Pager _pager;

        /// <summary>
        /// Shared query state: filled from the command in the constructor, then its Skip and Top
        /// are overwritten by TakePage before each URL is built.
        /// </summary>
        private ODataQueryParser _odataparser = null;

        /// <summary>
        /// One entry per output field in ordinal order; the index i of every getter is an index
        /// into this list.
        /// </summary>
        private List<ODataColumnMapping> _mappings = new List<ODataColumnMapping>();

        /// <summary>
        /// Used only in the text of exceptions thrown by TakePage.
        /// </summary>
        private readonly string _original;

        /// <summary>
        /// Rows of the last response loaded by TakePage; null until the first request.
        /// </summary>
        private IDictionary<string, object>[] _currentView = null;

        /// <summary>
        /// Row read by the integer indexer; set by each successful Read.
        /// </summary>
        private IDictionary<string, object> _currentResult = null;

        /// <summary>
        /// The queried table cast to IODataConverter; GetValue and IsDBNull pass raw values through
        /// it.
        /// </summary>
        private IODataConverter _dbProvider = null;

        private int _fieldcount;

        private bool _usingPaging = true;

        /// <summary>
        /// The query's $top, or null when absent; FetchAllResult adds the original skip to it.
        /// </summary>
        private int? _totalAvailableTopCount = null;

        /// <summary>
        /// Set after the single full fetch, so later Read calls only walk _currentView.
        /// </summary>
        private bool _fetchAll = false;

        /// <summary>
        /// Next position in _currentView when all rows are fetched in one request.
        /// </summary>
        private int _current = 0;

        /// <summary>
        /// The query's $skip, kept because the constructor clears the parser's Skip.
        /// </summary>
        private int _originalSkip = 0;

        public ODataDataReader( IDataProviderTable queriedTable, string commandtext )
        {
            _mappings = new List<ODataColumnMapping>();
            _dbProvider = queriedTable as IODataConverter;

            _oDataClientBuilder = new ODataClientHelper( queriedTable.ParentSchema.Database.DataProvider.ConnectionString );
            _client = _oDataClientBuilder.GetClient();

            _original = commandtext;

            _usingSql = Utils.GetQueryType( commandtext ) == QueryType.SQL;

            bool asteriskused = false;
            string sql = string.Empty;

            // SQL path: the mappings come from the SQL select list, and an asterisk counts only
            // when no mapping was found.
            if( _usingSql ) {
                _mappings = Utils.GetColumnMappings( commandtext );
                 var conv = new TSqlToOdata( commandtext );
                sql = conv.ToString();
                _odataparser = new ODataQueryParser( sql );
                if( _mappings.Count == 0 && commandtext.ToUpperInvariant().Contains( Constants.RESERVED_ASTERISK.ToUpperInvariant() ) ) {
                    asteriskused = true;
                }
            } else {
                sql = commandtext;      // no need to convert odata to sql for parsing, just parse the odata as is
                _mappings = new List<ODataColumnMapping>();
                _odataparser = new ODataQueryParser( sql );
                // Each selected name becomes a mapping whose alias and source field are both that
                // name, with ordinals from 0; the loop stops at the select-all value or an
                // asterisk, so any names after either are ignored.
                int pos = 0;

                foreach( var o in _odataparser.Select ) {
                    if( o == Constants.SELECT_ALL_VALUE ) {
                        break;
                    }
                    if( o.ToUpperInvariant() == Constants.RESERVED_ASTERISK.ToUpperInvariant() ) {
                        asteriskused = true;
                        break;
                    }

                    var mapping = new ODataColumnMapping();
                    mapping.Ordinal = pos;
                    mapping.Alias = o;
                    mapping.SourceField = o;
                    _mappings.Add( mapping );
                    pos++;
                }
            }

            // Fallback when the query named no fields: every table column is mapped in table
            // order, shown under its Name but read from each row by its TechnicalName.
            if( _mappings.Count == 0 ) {
                // We didn't get any mappings
                var cols = queriedTable.Columns.ToList();
                int colpos = 0;
                foreach( ODataDataProviderColumn colname in cols ) {
                    var mapping = new ODataColumnMapping();
                    mapping.Ordinal = colpos;
                    mapping.Alias = colname.Name;
                    mapping.SourceField = colname.TechnicalName;
                    mapping.ODataDataProviderColumn = colname;
                    if( asteriskused ) {
                        // convert values to string if * is used
                        mapping.ConvertToType = typeof( string );
                    }
                    _mappings.Add( mapping );
                    colpos++;
                }
            }
            // Each mapping without a column must match a table column by Name, or First throws and the reader
            // cannot be built. This step also overwrites the shared column's DataType, so later
            // type lookups see the converted type.
            foreach( var mapping in _mappings ) {

                try {
                    // A blank alias falls back to the source field, so GetName and GetOrdinal have
                    // a name to work with.
                    if( string.IsNullOrWhiteSpace( mapping.Alias ) ) {
                        mapping.Alias = mapping.SourceField;
                    }
                    // Fallback mappings already carry their column; the others are matched by a
                    // case-sensitive comparison of column Name with SourceField, and the first
                    // match is taken.
                    mapping.ODataDataProviderColumn = mapping.ODataDataProviderColumn ?? (ODataDataProviderColumn) queriedTable.Columns
                        .Where(col => col.Name.Equals( mapping.SourceField ) )
                        .First();

                    if( mapping.ConvertToType != null ) {
                        mapping.ODataDataProviderColumn.DataType = mapping.ConvertToType;
                    } else {
                        mapping.ODataDataProviderColumn.DataType = ConvertReturnTypeInDatabase( mapping.ODataDataProviderColumn );
                    }
                } catch( Exception ) {
                    Logging.Logger.Instance.Info( "Error in step in ods query reader creation: Field in query [" + mapping.SourceField + "] is not present in the ods object fields [" + string.Join( ",", queriedTable.Columns.Select( q => q.Name ) ) );
                    throw new Exception( "Error in step in ods query reader creation: Field in query [" + mapping.SourceField + "] is not present in the ods object fields [" + string.Join( ",", queriedTable.Columns.Select( q => q.Name ) ) );
                }
            }

            // Runs after the DataTypes are settled, so the schema rows carry the converted types.
            SetSchemaTable( queriedTable );


            // A missing skip or top becomes 0 for the pager, while _totalAvailableTopCount keeps
            // null for a missing top.
            var s = _odataparser.Skip;
            var skip = s == null ? 0 : (int) s;
            _originalSkip = skip;
            // The connection's page size goes through Utils.MinMax with bounds 1 and 5000 and
            // becomes the pager's page length.
            var take = Utils.MinMax( _oDataClientBuilder.ConnectionObject.PageSize, 1, 5000 );              // minimum 1

            var t = _odataparser.Top;
            var topInQuery = t == null ? 0 : (int) t;
            _totalAvailableTopCount = _odataparser.Top;

            // Paging follows the connection unless the query carried the no-paging option, which
            // then decides.
            _usingPaging = !_oDataClientBuilder.ConnectionObject.PagingNotSupported;
            if( _odataparser.NoPagingSet ) {
                // no paging was manually selected, so use that instead of the data provider setting
                _usingPaging = !_odataparser.NoPaging;
            }

            // The pager starts at the query's skip and calls TakePage to load pages.
            _pager = new Pager( skip, take, topInQuery, TakePage );

            // Top and Skip are cleared because TakePage writes its own values on every
            // request. The originals live on in the pager, in _originalSkip and in _totalAvailableTopCount.
            _odataparser.Top = null;
            _odataparser.Skip = null;
        }


        #region Properties

        /// <summary>
        /// Rows are keyed by source field, not by alias, so an aliased column is read under its
        /// source name.
        /// </summary>
        public object this[int i] => _currentResult[_mappings[i].SourceField];

        /// <summary>
        /// Lookup by name is offered only through GetOrdinal.
        /// </summary>
        public object this[string name] => throw new NotSupportedException();

        public int Depth => throw new NotSupportedException();

        public bool IsClosed => false;

        public int RecordsAffected => throw new NotSupportedException();

        /// <summary>
        /// Set by SetSchemaTable to the number of mappings.
        /// </summary>
        public int FieldCount { get => _fieldcount; set => _fieldcount = value; }

        #endregion

        #region Private methods

        /// <summary>
        /// Unwraps Nullable&lt;T&gt;, so int? becomes int, and maps Enum to string.
        /// </summary>
        private Type ConvertReturnTypeInDatabase( ODataDataProviderColumn column )
        {
            var nullableType = Nullable.GetUnderlyingType( column.DataType );
            var returntype = nullableType ?? column.DataType;
            if( returntype == typeof( Enum ) ) {
                // Enums in the metadata are put in the column as string values
                returntype = typeof( string );
            }
            return returntype;
        }

        /// <summary>
        /// Adds one schema row per mapping in list order, with ColumnSize int.MaxValue and IsKey
        /// true for every column; AllowDBNull comes from the table column.
        /// </summary>
        private void SetSchemaTable( IDataProviderTable queriedTable )
        {
            _schemaTable = new System.Data.DataTable( queriedTable.Name );
            _schemaTable.Columns.Add( SchemaTableColumn.ColumnName, typeof( string ) );
            _schemaTable.Columns.Add( SchemaTableColumn.ColumnOrdinal, typeof( int ) );
            _schemaTable.Columns.Add( SchemaTableColumn.ColumnSize, typeof( int ) );
            _schemaTable.Columns.Add( SchemaTableColumn.DataType, typeof( Type ) );
            _schemaTable.Columns.Add( SchemaTableColumn.AllowDBNull, typeof( bool ) );
            _schemaTable.Columns.Add( SchemaTableColumn.IsKey, typeof( bool ) );

            int pos = 0;
            foreach( var prop in _mappings ) {
                DataRow dr = _schemaTable.NewRow();
                dr[SchemaTableColumn.ColumnName] = prop.Alias;
                dr[SchemaTableColumn.ColumnOrdinal] = pos;
                dr[SchemaTableColumn.ColumnSize] = int.MaxValue;
                dr[SchemaTableColumn.DataType] = prop.ODataDataProviderColumn.DataType;
                dr[SchemaTableColumn.AllowDBNull] = prop.ODataDataProviderColumn.Nullable;
                dr[SchemaTableColumn.IsKey] = true;
                _schemaTable.Rows.Add( dr );
                pos++;
            }

            FieldCount = pos;
        }

        #endregion

        #region Interface methods

        public void Close() { }

        public void Dispose() { }

        public bool GetBoolean( int i ) => (bool) GetValue( i );

        /// <summary>
        /// A DateTimeOffset value is returned as its UTC DateTime without going through the
        /// converter; other values go through GetValue.
        /// </summary>
        public DateTime GetDateTime( int i )
        {
            if( this[i].GetType() == typeof( DateTimeOffset ) ) {
                return ( (DateTimeOffset) this[i] ).UtcDateTime;
            }
            return (DateTime) GetValue( i );
        }

        public decimal GetDecimal( int i ) => (decimal) GetValue( i );

        public double GetDouble( int i ) => (double) GetValue( i );

        public float GetFloat( int i ) => (float) GetValue( i );

        public Guid GetGuid( int i ) => (Guid) GetValue( i );

        public short GetInt16( int i ) => (short) GetValue( i );

        public int GetInt32( int i ) => (int) GetValue( i );

        public long GetInt64( int i ) => (long) GetValue( i );

        /// <summary>
        /// A non-string raw value is formatted with the invariant culture, so a double 1.5 becomes
        /// "1.5" under any locale; a string still goes through GetValue.
        /// </summary>
        public string GetString( int i ) {
            if( this[i].GetType() != typeof(string)) // in case \* is used
                return string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0}", this[i] );
            return (string) GetValue( i );
        }

        public byte GetByte( int i ) =>  (byte) GetValue( i );

        #region UNSUPPORTED - NOT IMPLEMENTED METHODS

        public long GetBytes( int i, long fieldOffset, byte[] buffer, int bufferoffset, int length ) => throw new NotSupportedException();

        public char GetChar( int i ) => throw new NotSupportedException();

        public long GetChars( int i, long fieldoffset, char[] buffer, int bufferoffset, int length ) => throw new NotSupportedException();

        public IDataReader GetData( int i ) => throw new NotSupportedException();

        public string GetDataTypeName( int i ) => throw new NotSupportedException();

        /// <summary>
        /// Returns the DataType set during construction, which is string for every column of an
        /// asterisk query.
        /// </summary>
        public Type GetFieldType( int i ) => _mappings[i].ODataDataProviderColumn.DataType;

        public string GetName( int i ) => _mappings[i].Alias;

        /// <summary>
        /// Single throws when no alias, or more than one, equals the name; the comparison is
        /// case-sensitive.
        /// </summary>
        public int GetOrdinal( string name ) => _mappings
            .Where( m => m.Alias.Equals( name ) )
            .Single()
            .Ordinal;

        public DataTable GetSchemaTable() => _schemaTable;

        /// <summary>
        /// Fills the first FieldCount slots, so values must hold at least that many elements.
        /// </summary>
        public int GetValues( object[] values )
        {
            for( int i = 0; i < FieldCount; i++ ) {
                values[i] =GetValue(i);
            }
            return FieldCount;
        }

        /// <summary>
        /// Converts the raw value to the column's DataType with the table converter. A null result
        /// is returned as is, and a non-string result for a string column is formatted with the
        /// invariant culture.
        /// </summary>
        public object GetValue( int i )
        {
            var typ = _mappings[i].ODataDataProviderColumn.DataType;
            var val = (this[i]);
            var convertedResult = _dbProvider.ConvertValue( val, typ );

            if (convertedResult == null) {
                return convertedResult;
            }

            if( typ == typeof( string ) && convertedResult.GetType() != typeof( string ) ) {
                // In case * is used
                convertedResult = string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0}", convertedResult );
            }

            return convertedResult;
        }

        /// <summary>
        /// Uses the same conversion as GetValue, so it is true exactly when GetValue returns null.
        /// </summary>
        public bool IsDBNull( int i ) => _dbProvider.ConvertValue( this[i], _mappings[i].ODataDataProviderColumn.DataType ) == null;

        #endregion



        /// <summary>
        /// Only one result set is produced.
        /// </summary>
        public bool NextResult() => false;

        /// <summary>
        /// Loads everything in one request when paging is off, by the query option or by the
        /// connection; otherwise steps through pages.
        /// </summary>
        public bool Read()
        {
            if( _odataparser.NoPaging || _usingPaging == false ) {
                return FetchAllResult();
            }

            return FetchBatchOfResults();
        }

        private bool FetchAllResult()
        {
            if( _fetchAll == false ) {
                // Without paging $skip is left out of the URL, so the rows up to the original skip
                // plus top are fetched and the first skip rows are passed over here.
                this.TakePage( 0, _totalAvailableTopCount + _originalSkip );
                // Example: $skip=10 and $top=5 fetch 15 rows and Read yields rows 10 to 14. With
                // no $top, the sum is null and TakePage requests everything.
                _current = _originalSkip;
                _fetchAll = true;
            }
            // Once past the last row, every later call returns false.
            if( _current >= _currentView.Length ) {
                return false;
            }
            _currentResult = _currentView[_current];
            _current++;
            return true;

        }

        private bool FetchBatchOfResults()
        {
            // The pager is advanced first. It may call TakePage to load a new page into
            // _currentView, and Index is the position within that page.
            _pager.Next();

            // An index at or past the page length means the pager has moved beyond the rows the
            // server returned.
            if( _pager.Index >= _currentView.Length ) {
                Logging.Logger.Instance.Info( "No more data in " + _odataparser.Table + ". Read limit reached." );
                return false;
            }
            if( _currentView.Length == 0 ) {
                Logging.Logger.Instance.Info( "No more data in " + _odataparser.Table + ". Read limit reached." );
                return false;
            }
            _currentResult = _currentView[_pager.Index];
            return true;
        }

        #endregion

        /// <summary>
        /// Writes skip and take into the parser and builds the URL, leaving out $skip when paging
        /// is off. It then loads the response into _currentView, retrying failed requests, and
        /// shrinks the pager's page size after a short page.
        /// </summary>
        public void TakePage( int skip, int? take )
        {
            _odataparser.Skip = skip;
            _odataparser.Top = take;

            string url = string.Empty;

            try {
                url = _odataparser.ToString( _usingPaging == false );

                var logtext = string.Empty;
                if( take == null ) {
                    logtext = "Getting all transactions from row {0} to end. ";
                } else {
                    logtext = "Getting batch {0} (Position {1}-{2}). ";
                    // Example: skip 1000 and take 500 log batch 3, positions 1000-1500.
                    logtext = string.Format( logtext, ( skip / take ) + 1, skip, skip + take );
                }
                Logging.Logger.Instance.Info( "Executing query to server " + url );

                BaseObjects.ManageProgress.SetCurrentAction( logtext + "Table " + _odataparser.Table + ". Filter: " + _odataparser?.Filter?.ToString() );

                int retries = 0;
                bool fail = true;
                // The counter rises after each retried failure and the exception is thrown once it
                // has reached 20, so a request is tried at most 21 times.
                int max_retries = 20;

                do {
                    // Throttling: wait a bit between requests, to make sure we aren't disconnected
                    try {
                        if( _oDataClientBuilder.ConnectionObject.MilliSecondsToWaitBetweenRequests > 0 ) {
                            System.Threading.Thread.Sleep( _oDataClientBuilder.ConnectionObject.MilliSecondsToWaitBetweenRequests );
                        }
                        if( _oDataClientBuilder.ConnectionObject.ResetClientOnEveryRequest ) {
                            _client = _oDataClientBuilder.GetClient();
                        }
                        // The request runs in a task that blocks on FindEntriesAsyncOLD's Result,
                        // and asyn.Result blocks on the task, so a server error arrives wrapped in
                        // two AggregateExceptions.
                        Task<IEnumerable<IDictionary<string, object>>> asyn = new Task<IEnumerable<IDictionary<string, object>>>( delegate () {
                            Logging.Logger.Instance.Info( "Calling [" + url + "] and awaiting server response" );
                            IEnumerable < IDictionary<string, object>> result = _client.FindEntriesAsyncOLD( url ).Result;
                            return result;
                        } );
                        Logging.Logger.Instance.Info( "Request sent [" + url );
                        asyn.Start();
                        // The rows are copied into an array so the reader can index them by
                        // position.
                        _currentView = asyn.Result.ToArray();
                        fail = false;
                    } catch( Exception e ) {
                        // HTTP 429 is unwrapped from two exception levels and triggers a 31-second
                        // wait. The other status codes below are unwrapped from two levels too.
                        if( e.InnerException?.InnerException is Simple.OData.Client.WebRequestException && ( (Simple.OData.Client.WebRequestException) e.InnerException?.InnerException ).Code == (System.Net.HttpStatusCode) 429 ) {
                            Logging.Logger.Instance.Error( "Task.factory.startnew execution Exception था: " + e.Message + " Inner exc: " + e.InnerException?.InnerException );
                            Logging.Logger.Instance.Info( string.Format( "Rate exceeded, waiting {0} seconds before retry", 31 ) );
                            System.Threading.Thread.Sleep( 31000 );
                        } else if( e.InnerException?.InnerException is Simple.OData.Client.WebRequestException && ( (Simple.OData.Client.WebRequestException) e.InnerException?.InnerException ).Code == System.Net.HttpStatusCode.BadRequest ) {
                            Logging.Logger.Instance.Error( "Task.factory.startnew execution Exception था: " + e.Message + " Inner exc: " + e.InnerException?.InnerException );
                            Logging.Logger.Instance.Info( string.Format( "Rate exceeded, waiting {0} seconds before retry", 3 ) );
                            System.Threading.Thread.Sleep( 3000 );
                        } else if( e.InnerException?.InnerException is Simple.OData.Client.WebRequestException && ( ( (Simple.OData.Client.WebRequestException) e.InnerException?.InnerException ).Code == System.Net.HttpStatusCode.Forbidden || ( (Simple.OData.Client.WebRequestException) e.InnerException?.InnerException ).Code == System.Net.HttpStatusCode.NotFound ) ) {
                            // Forbidden, probably that the resource is really server overloaded, as the task based client doesn't wait for everything to come bak. In this case, try skipping over the rest, it will probably be fetched by the next call
                            Logging.Logger.Instance.Error( "Task.factory.startnew execution Exception था: " + e.Message + " Inner exc: " + e.InnerException?.InnerException );
                            // Forbidden and NotFound jump straight to the retry limit, so the
                            // check below throws at once.
                            retries = max_retries;
                        } else {
                            Logging.Logger.Instance.Error( "Task.factory.startnew execution Exception था: " + e.Message + " Inner exc: " + e.InnerException?.InnerException );
                        }

                        // Any exception whose text contains this marker also ends the retries at
                        // once.
                        if( e.ToString().Contains( "0x786" ) ) {
                            retries = max_retries;
                        }


                        // The throw below leaves the loop, and the outer catch wraps this
                        // exception once more.
                        if( retries >= max_retries ) {
                            fail = false;
                            System.Threading.Thread.Sleep( 2000 );

                            var fails = string.Empty;
                            try {
                                // The response body is taken from the unwrapped
                                // WebRequestException, or null when there is none.
                                fails = ( (Simple.OData.Client.WebRequestException) e.InnerException?.InnerException )?.Response;
                            } catch {
                                fails = "(Request failure could not transformed to string)";
                            }
                            throw new Exception( string.Format( "Operation not allowed on server after several retries. Requested skip={0} and take={1}, with query {2}. Original query: {3}. Failure response: {4}. Have used {7} retries. Exception: {5}. Trace: {6}", skip, take, url, _original, fails, e.Message, e.ToString(), retries ) );
                        } else {
                            retries++;
                            Logging.Logger.Instance.Error( string.Format( "Operation failed, so trying again - Retry {0}", retries ) );
                        }
                    }
                } while ( fail );

                Logging.Logger.Instance.Info( "Response returned to developer" );

                BaseObjects.ManageProgress.SetCurrentAction( "Server sent response..." );

                // With take 500 and 120 rows returned, the page size becomes 120. With take null,
                // the lifted comparison is false and nothing changes.
                if( _currentView.Count() < take ) {
                    // Seems to be no more data on the server. Adjust total size based on current position
                    _pager.SetPageSize( _currentView.Count() );
                }
            } catch( AggregateException aggr ) {      // This is thrown when any exception happens on background threads. These exceptions are encapsulated in an AggregateException
                throw new Exception( string.Format( "Operation not allowed on server. Requested skip={0} and take={1}, with query {2}. Original query: {3}. Exception: {4}. Inner: {5}", skip, take, url, _original, aggr.Message, aggr.InnerException?.ToString() ), aggr );
            } catch( Exception e ) {
                throw new Exception( string.Format( "Operation not allowed on server. Requested skip={0} and take={1}, with query {2}. Original query: {3}. Exception: {4}. Inner: {5}", skip, take, url, _original, e.Message, e.ToString() ), e );
            }
        }
    }
}
