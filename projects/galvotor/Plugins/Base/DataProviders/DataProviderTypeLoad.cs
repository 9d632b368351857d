/*
 * Records the Type object of each data provider class in its own private instance field, covering
 * relational databases, file formats, SAP, OData services and several accounting back ends. Every
 * field is set by a typeof initializer that runs when an instance is constructed, so building one
 * needs every listed provider type to resolve. The class has no public members, and no code within
 * it reads these fields.
 */
using System;

using galvotor.Library.DataProviders.Odbc;
using galvotor.Library.DataProviders.OleDb;
using galvotor.Library.DataProviders.Sql;
using galvotor.Library.DataProviders.OracleProvider;
using galvotor.Library.DataProviders.SapRfc;
using galvotor.Library.DataProviders.Firebird;
using galvotor.Library.DataProviders.Interbase;
using galvotor.Library.DataProviders.Xml.AfasProfit;
using galvotor.Library.DataProviders.MySql;
using galvotor.Library.DataProviders.TextFixedLength;
using galvotor.Library.DataProviders.Informix;
using galvotor.Library.DataProviders.DB2;
using galvotor.Library.DataProviders.VisualFoxPro;
using galvotor.Library.DataProviders.SnelStart;
using galvotor.Library.DataProviders.OData;
using galvotor.Library.DataProviders.WingsCloud;
using galvotor.Library.DataProviders.OData.SAPS4HanaCloud;
using galvotor.Library.DataProviders.CashWin;
using galvotor.Library.DataProviders.bridaTor;
using galvotor.Library.DataProviders.PostgreSQL;
using galvotor.Library.DataProviders.Advantage;
using galvotor.Library.DataProviders.Btrieve;
using galvotor.Library.DataProviders.Xml.Generic;

namespace galvotor.Plugins.Base.DataProviders
{
    public class DataProviderTypeLoad
    {
        System.Type odbcProviderType = typeof(OdbcDataProvider);
        System.Type oleDbProviderType = typeof(OleDbDataProvider);
        System.Type sqlProviderType = typeof(SqlDataProvider);
        System.Type oracleProviderType = typeof(OracleDataProvider);
        System.Type sapRfcProviderType = typeof(SapRfcDataProvider);
        System.Type firebirdProviderType = typeof(FirebirdDataProvider);
        System.Type interbaseProviderType = typeof(InterbaseDataProvider);
        System.Type afasProfitProviderType = typeof(AfasProfitDataProvider);
        System.Type mySqlProviderType = typeof(MySqlDataProvider);
        System.Type textFixedLengthProviderType = typeof(TextFixedLengthDataProvider);
        System.Type informixProviderType = typeof(InformixDataProvider);
        System.Type db2ProviderType = typeof(DB2DataProvider);
        System.Type visualFoxProProviderType = typeof(VisualFoxProDataProvider);
        /// <summary>
        /// The field name says snelstart gateway, and the type it holds is the Sql-prefixed
        /// provider from the SnelStart namespace.
        /// </summary>
        System.Type snelstartGatewayProviderType = typeof(SqlSnelstartGatewayDataProvider);
        System.Type oDataProviderType = typeof(ODataDataProvider);
        System.Type wingsCloudProviderType = typeof(WingsCloudDataProvider);
        /// <summary>
        /// Comes from an OData sub-namespace and is kept apart from the generic OData provider type
        /// stored two fields above.
        /// </summary>
        System.Type sapS4HanaCloudProviderType = typeof(ODataSAPS4HanaCloudDataProvider);
        System.Type cashWinProviderType = typeof(CashWinDataProvider);
        /// <summary>
        /// The field is named sqliteDbProviderType, but it holds the bridaTorDataProvider type from
        /// the bridaTor namespace.
        /// </summary>
        System.Type sqliteDbProviderType = typeof(bridaTorDataProvider);
        System.Type postgreSqlProviderType = typeof(PostgreSQLDataProvider);
        System.Type advantageProviderType = typeof(AdvantageDataProvider);
        System.Type btrieveProviderType = typeof(BtrieveDataProvider);
        /// <summary>
        /// The generic XML provider sits beside the AfasProfit provider, which comes from a more
        /// specific Xml namespace.
        /// </summary>
        System.Type xmlGenericProviderType  = typeof(XmlGenericDataProvider);
    }
}
