namespace fendevio.data.oledb.core.schema.std.builders
{
    using System;
    using System.Data;
    using System.Data.Common;
    using fendevio.data.oledb;
    using fendevio.data.oledb.core;
    using fendevio.data.oledb.core.engines;
    using fendevio.data.oledb.structure;

    internal static class Schema_Std__Builder__DataSourceInformation
    {
        #region /* Information about Dataset Schema for DataSourceInformation: 'Table',
        public static DataTable build(OleDbConnection ownerConnection, Core_Connection__Opened coreConnection, Schema_Std__Descr MetaDataCollectionDescr, object[] restrictionValues)
        {
            //  В примере: Collection: 'DataSourceInformation'
            // Коллекция 'DataSourceInformation' обязательно должна быть возвращена методом 'GetSchema' без ограничений.
            // Это ограничение имеет место и при работе с MSSQL:
            // http://support.microsoft.com/kb/897125
            // Если указать ограничения, получим исключение: An OleDbException was unhandled
            // You cannot set restrictions on the 'DataSourceInformation' schema rowset... (http://msdn.microsoft.com/en-us/library/system.data.common.dbconnection.getschema%28v=VS.90%29.aspx)....

            #region Формирование: 'Table'

            DataTable ret = new DataTable(MetaDataCollectionDescr.Name); // 1.Table.

            #region Колонки таблицы
            DataColumnCollection tcolCollection = ret.Columns; // Collection of DataTable.Columns


            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.CompositeIdentifierSeparatorPattern /*     */, Structure_TypeCache.TypeOf__System_String /* default */);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.DataSourceProductName /*                  */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.DataSourceProductVersion /*               */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.DataSourceProductVersionNormalized /*     */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.GroupByBehavior /*                        */, Structure_TypeCache.TypeOf__SystemDataCommon_GroupByBehavior);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.IdentifierPattern /*                      */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.IdentifierCase /*                         */, Structure_TypeCache.TypeOf__SystemDataCommon_IdentifierCase);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.OrderByColumnsInSelect /*                 */, Structure_TypeCache.TypeOf__System_Boolean /* false */);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.ParameterMarkerFormat /*                  */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.ParameterMarkerPattern /*                 */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.ParameterNameMaxLength /*                 */, Structure_TypeCache.TypeOf__System_Int32);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.ParameterNamePattern /*                   */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.QuotedIdentifierPattern /*                */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.QuotedIdentifierCase /*                   */, Structure_TypeCache.TypeOf__SystemDataCommon_IdentifierCase);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.StatementSeparatorPattern /*              */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.StringLiteralPattern /*                   */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.SupportedJoinOperators /*                 */, Structure_TypeCache.TypeOf__SystemDataCommon_SupportedJoinOperators);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_ParameterPrefix /*                   */, Structure_TypeCache.TypeOf__System_String);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_ParameterPrefixInName /*             */, Structure_TypeCache.TypeOf__System_Boolean /* false */);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_SupportsAnsi92Sql /*                 */, Structure_TypeCache.TypeOf__System_Boolean /* false */);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderClassID /*              */, Structure_TypeCache.TypeOf__System_Guid /* DBNull.Value */);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderVersion /*              */, Structure_TypeCache.TypeOf__System_String /* DBNull.Value */);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderFileName /*             */, Structure_TypeCache.TypeOf__System_String/* DBNull.Value */);
            tcolCollection.Add(Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderFriendlyName /*         */, Structure_TypeCache.TypeOf__System_String /* DBNull.Value */);


            #endregion

            #region Формирование строки таблицы
            DataRow trow = ret.NewRow();

            var engine = EngineSvcUtils.QuerySvc<EngineSvc__FillSchemaRow>(coreConnection.Dangerous__GetEngineSvcProvider(), EngineSvcID.EngineSvc__FillSchemaRow__DataSourceInformation);

            engine.DefineAdditionalColumns(tcolCollection);
            engine.FillSchemaRow(ownerConnection, coreConnection, trow);

            trow[Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderClassID /*              */] = coreConnection.Dangerous__GetOleDbProviderClassID();

            {
                var DSInfo = coreConnection.Dangerous__GetDataSourceInfo(ownerConnection);

                trow[Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderVersion /*          */] = DSInfo.Get__OLEDB_Provider_Version_N().GetAsDBValue();
                trow[Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderFileName /*         */] = DSInfo.Get__OLEDB_Provider_FileName_N().GetAsDBValue();
                trow[Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderFriendlyName /*     */] = DSInfo.Get__OLEDB_Provider_FriendlyName_N().GetAsDBValue();
            }

            ret.Rows.Add(trow); // 1) Table.
            #endregion
            #endregion
            return ret;
        }
        #endregion
    }
}//                                                                                                namespace_fendevio.data.oledb.core.schema.std.builders ---
