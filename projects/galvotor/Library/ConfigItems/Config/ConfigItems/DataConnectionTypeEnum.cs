/*
 * Gives each kind of data connection a fixed numeric code from 0 to 49, then adds alias names that
 * resolve to those same codes.
 */
using galvotor.Library.Language.Objects;

using galvotor;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    /// <summary>
    /// Connection kinds are numbered explicitly from 0 without gaps. None is 0, so an unassigned
    /// field of this type holds None. The names at the end are the other spellings the callers use
    /// for the same kinds.
    /// </summary>
    public enum DataConnectionTypeEnum
    {
        None = 0,
        KnownConnection = 1,
        Odbc = 2,
        SqlServer = 3,
        OleDb = 4,
        FoxPro = 5,
        Excel = 6,
        Text = 7,
        SapRfc = 8,
        Firebird = 9,
        Interbase = 10,
        AfasProfit = 11,
        MySql = 12,
        TextFixedLength = 13,
        Informix = 14,
        Db2 = 15,
        Oracle = 16,
        SnelStartGatewayComSqlServer = 17,
        OData = 18,
        Advantage = 19,
        WingsCloud = 20,
        ODataSAPS4HanaCloud = 21,
        CashWin = 22,
        bridaTor = 23,
        PostgreSQL = 24,
        SQLiteConnection = 25,
        Btrieve = 26,
        XmlGeneric = 27,
        AbstractConnection = 28,
        DotNetDataProvider = 29,
        JsonWebService = 30,
        XmlWebService = 31,
        RestService = 32,
        CustomService = 33,
        Assembly = 34,
        CsvFile = 35,
        Json = 36,
        RawText = 37,
        ClipboardText = 38,
        FTP = 39,
        IMAP = 40,
        POP = 41,
        SMTP = 42,
        AS2 = 43,
        Ping = 44,
        Traceroute = 45,
        WebSocket = 46,
        OraclePackage = 47,
        EmbeddedTextContent = 48,
        /// <summary>
        /// XesLog holds 49, the highest code; since every value is written out, adding a member
        /// anywhere leaves existing numbers unchanged.
        /// </summary>
        XesLog = 49,

        /// <summary>
        /// Each alias equals its target, so comparisons treat both names alike and a switch cannot
        /// have a case for both. Turning such a value into text may give either name.
        /// </summary>
        Undefined = None,
        Xml = XmlGeneric,
        DataProvider = KnownConnection,
        SQL = SqlServer,
        OLEDB = OleDb,
        VisualFoxPro = FoxPro,
        TextFile = Text,
        TextFileFixedWidth = TextFixedLength,
        /// <summary>
        /// TextFixedLength has two aliases, so three names share code 13.
        /// </summary>
        FixedLength = TextFixedLength,
        MySQL = MySql,
        DB2 = Db2,
        SnelStart = SnelStartGatewayComSqlServer,
        ODataSapAgs = OData,
        ODataSapCloud = ODataSAPS4HanaCloud,
        /// <summary>
        /// ODataSAPS4HanaCloud also has two aliases, both equal to 21.
        /// </summary>
        SAPS4HanaCloud = ODataSAPS4HanaCloud,
        CashWinCloud = CashWin,
        /// <summary>
        /// renlariaSQLite is another name for bridaTor, code 23.
        /// </summary>
        renlariaSQLite = bridaTor,
        PostgreSql = PostgreSQL,
        SQLite = SQLiteConnection
    }
}
