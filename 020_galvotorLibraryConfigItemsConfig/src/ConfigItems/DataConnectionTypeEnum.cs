using galvotor.Library.Language.Objects;

using galvotor;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    /// <summary>
    /// Connection kinds are numbered explicitly from 0 to 27 without gaps. None is 0, so an
    /// unassigned field of this type holds None.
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
        XmlGeneric = 27
    }
}
