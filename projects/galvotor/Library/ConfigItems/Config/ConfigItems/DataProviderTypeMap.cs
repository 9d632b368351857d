/*
 * Maps each connection kind to the full name of its provider class and resolves that name to a
 * Type on every call through AssemblyFunctions.GetTypeFromFullyQualifiedName. No resolved Type is
 * cached in this class. The one-argument lookup is the base check for the two-argument one. That
 * check accepts a stored descriptor only when its type fits under the kind's class. Because the
 * table holds plain strings, a renamed or moved provider class is not caught at compile time and
 * only shows up as a null result.
 */
using galvotor.Library.Assemblies;
using galvotor.Library.DataProviders;
using System;
using System.Collections.Generic;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    /// <summary>
    /// The data provider class of each connection kind (the pairs the data-provider tree
    /// registers), so a configured connection creates its provider without registering its type
    /// first. The classes are looked up by name, so a provider that is not in the program gives
    /// null.
    /// </summary>
    public static class DataProviderTypeMap
    {
        /// <summary>
        /// Keys must be unique, because a duplicate kind in this initializer throws while the class
        /// is being initialized, and then every lookup fails. A kind with no entry here makes both
        /// lookups return null.
        /// </summary>
        private static readonly Dictionary<DataConnectionTypeEnum, string> providerTypeNames = new Dictionary<DataConnectionTypeEnum, string>
        {
            { DataConnectionTypeEnum.Odbc, "galvotor.Library.DataProviders.Odbc.OdbcDataProvider" },
            { DataConnectionTypeEnum.SqlServer, "galvotor.Library.DataProviders.Sql.SqlDataProvider" },
            { DataConnectionTypeEnum.Oracle, "galvotor.Library.DataProviders.OracleProvider.OracleDataProvider" },
            { DataConnectionTypeEnum.OleDb, "galvotor.Library.DataProviders.OleDb.OleDbDataProvider" },
            { DataConnectionTypeEnum.Excel, "galvotor.Library.DataProviders.Excel.ExcelDataProvider" },
            { DataConnectionTypeEnum.Text, "galvotor.Library.DataProviders.Text.TextDataProvider" },
            { DataConnectionTypeEnum.SapRfc, "galvotor.Library.DataProviders.SapRfc.SapRfcDataProvider" },
            { DataConnectionTypeEnum.Firebird, "galvotor.Library.DataProviders.Firebird.FirebirdDataProvider" },
            { DataConnectionTypeEnum.Interbase, "galvotor.Library.DataProviders.Interbase.InterbaseDataProvider" },
            { DataConnectionTypeEnum.AfasProfit, "galvotor.Library.DataProviders.Xml.AfasProfit.AfasProfitDataProvider" },
            { DataConnectionTypeEnum.MySql, "galvotor.Library.DataProviders.MySql.MySqlDataProvider" },
            { DataConnectionTypeEnum.TextFixedLength, "galvotor.Library.DataProviders.TextFixedLength.TextFixedLengthDataProvider" },
            { DataConnectionTypeEnum.Informix, "galvotor.Library.DataProviders.Informix.InformixDataProvider" },
            { DataConnectionTypeEnum.Db2, "galvotor.Library.DataProviders.DB2.DB2DataProvider" },
            { DataConnectionTypeEnum.FoxPro, "galvotor.Library.DataProviders.VisualFoxPro.VisualFoxProDataProvider" },
            { DataConnectionTypeEnum.SnelStartGatewayComSqlServer, "galvotor.Library.DataProviders.SnelStart.SqlSnelstartGatewayDataProvider" },
            { DataConnectionTypeEnum.OData, "galvotor.Library.DataProviders.OData.ODataDataProvider" },
            { DataConnectionTypeEnum.Advantage, "galvotor.Library.DataProviders.Advantage.AdvantageDataProvider" },
            { DataConnectionTypeEnum.WingsCloud, "galvotor.Library.DataProviders.WingsCloud.WingsCloudDataProvider" },
            { DataConnectionTypeEnum.ODataSAPS4HanaCloud, "galvotor.Library.DataProviders.OData.SAPS4HanaCloud.ODataSAPS4HanaCloudDataProvider" },
            { DataConnectionTypeEnum.CashWin, "galvotor.Library.DataProviders.CashWin.CashWinDataProvider" },
            { DataConnectionTypeEnum.bridaTor, "galvotor.Library.DataProviders.bridaTor.bridaTorDataProvider" },
            { DataConnectionTypeEnum.PostgreSQL, "galvotor.Library.DataProviders.PostgreSQL.PostgreSQLDataProvider" },
            { DataConnectionTypeEnum.SQLiteConnection, "galvotor.Library.DataProviders.SQLite.SQLiteConnectionDataProvider" },
            { DataConnectionTypeEnum.Btrieve, "galvotor.Library.DataProviders.Btrieve.BtrieveDataProvider" },
            { DataConnectionTypeEnum.XmlGeneric, "galvotor.Library.DataProviders.Xml.Generic.XmlGenericDataProvider" }
        };

        /// <summary>
        /// The provider class of the connection kind, or null when the kind has none.
        /// </summary>
        public static Type GetProviderType(DataConnectionTypeEnum dataConnectionType)
        {
            string typeName;
            // TryGetValue is used instead of the indexer, so an enum value with no mapping gives
            // null instead of a KeyNotFoundException.
            if (!providerTypeNames.TryGetValue(dataConnectionType, out typeName))
            {
                return null;
            }
            return AssemblyFunctions.GetTypeFromFullyQualifiedName(typeName);
        }

        /// <summary>
        /// The type a stored descriptor names (full or assembly-qualified name), when it is the
        /// provider class of the connection kind or derives from it; otherwise null.
        /// </summary>
        public static Type GetProviderType(DataConnectionTypeEnum dataConnectionType, string providerTypeDescriptor)
        {
            // The kind is checked first, so a descriptor is never resolved for a kind that has no
            // provider class.
            Type kindType = GetProviderType(dataConnectionType);
            // A null, empty or whitespace descriptor returns null before the resolver is called.
            if (kindType == null || string.IsNullOrWhiteSpace(providerTypeDescriptor))
            {
                return null;
            }

            Type descriptorType = AssemblyFunctions.GetTypeFromFullyQualifiedName(providerTypeDescriptor);
            // The descriptor's type must be the kind's class or derive from it, and it must also
            // implement IDataProvider. For example, with kind SqlServer the base is
            // SqlDataProvider: a subclass of it passes, while OdbcDataProvider gives null unless
            // it derives from SqlDataProvider.
            if (descriptorType == null || !kindType.IsAssignableFrom(descriptorType) || !typeof(IDataProvider).IsAssignableFrom(descriptorType))
            {
                return null;
            }
            // The descriptor's own type is returned rather than the kind's class, so a derived
            // class takes the place of the base.
            return descriptorType;
        }
    }
}
