/*
 * Converts the rows of a data connection into objects using one or more TabularDataDefinitions.
 * Convert validates each definition and merges their tab lists and check columns. It stores the
 * last definition's row filter in the provider's ExtendedProperties. It also gives each definition
 * an evaluator whose DocumentComplete handler turns a finished document into objects and adds them
 * to pendingItems. The returned sequence is lazy: matching tabs are read only while it is
 * enumerated, and pendingItems is drained and yielded after each pushed row. For fixed-length
 * connections the column layout comes from the first definition alone.
 */
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.TabularData.Evaluators;
using galvotor.Library.TabularData.Objects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace galvotor.Library.TabularData
{
    public partial class Converter
    {
        /// <summary>
        /// Shared between the DocumentComplete handlers, which add to it during PushRow, and
        /// CreateReaderEnumerable, which empties it after each pushed row.
        /// </summary>
        private List<object> pendingItems = new List<object>();

        public Converter()
        {
        }

        public IEnumerable Convert(DataConnectionConfigItem dataConnectionConfigItem, OrmTypeInfoContainer ormTypeInfoContainer, TabularDataDefinition definition)
        {
            return Convert(dataConnectionConfigItem, ormTypeInfoContainer, new List<TabularDataDefinition>() { definition });
        }

        /// <summary>
        /// Everything before the return runs at call time, so an invalid definition throws here
        /// before any row is read. Only the reading itself is deferred.
        /// </summary>
        public IEnumerable Convert(DataConnectionConfigItem dataConnectionConfigItem, OrmTypeInfoContainer ormTypeInfoContainer, List<TabularDataDefinition> definitions)
        {
            List<TabularDataTemplateEvaluator> tabularDataEvaluators = new List<TabularDataTemplateEvaluator>();
            List<DataProviderFixedLenghtColumn> fixedLenghtColumns = null;

            // if datasourceconnection is of type FixedLength then we need to create DataProviderFixedLenghtColumn
            if (dataConnectionConfigItem.Value.DataConnectionType == DataConnectionTypeEnum.FixedLength)
            {
                fixedLenghtColumns = new List<DataProviderFixedLenghtColumn>();
                // Pairs by position: the i-th FixedLengthColumnDefinition of the first definition
                // goes with the i-th property of its DataType, giving each column its name and
                // type.
                for (int i = 0; i < definitions[0].TabularDataTemplate.FixedLengthColumnDefinitions.Count(); i++)
                {
                    var fixedLengthColumnDefinition = definitions[0].TabularDataTemplate.FixedLengthColumnDefinitions[i];
                    var propertyInfo = definitions[0].DataType.GetProperties()[i];

                    fixedLenghtColumns.Add(
                        new DataProviderFixedLenghtColumn
                        {
                            Ordinal = fixedLengthColumnDefinition.Ordinal,
                            DataType = propertyInfo.PropertyType,
                            Name = propertyInfo.Name,
                            StartPosition = fixedLengthColumnDefinition.StartPosition,
                            LineNumber = fixedLengthColumnDefinition.LineNumber,
                            Length = fixedLengthColumnDefinition.Length
                        });
                }
            }

            List<String> tabsInDataProvider = new List<string>();
            List<int> columnsToCheckForAValue = new List<int>();
            string rowFilter = null;
            foreach (var definition in definitions)
            {
                ValidateDefinition(definition);
                // Each definition overwrites rowFilter, so the provider gets the last one's
                // filter, even when that is null.
                rowFilter = definition.RowFilter;

                if (definition.SpecificTabsToUse != null)
                {
                    // Tab names and check columns from all definitions are merged into one filter
                    // for the whole read.
                    tabsInDataProvider.AddRange(definition.SpecificTabsToUse);
                }

                if (definition.ColumnsToCheckForAValue != null)
                {
                    columnsToCheckForAValue.AddRange(definition.ColumnsToCheckForAValue);
                }

                TabularDataTemplateEvaluator tabularDataEvaluator = new TabularDataTemplateEvaluator(definition.TabularDataTemplate, definition.MaxBufferSize);
                // The handler captures this iteration's definition, so objects take the DataType
                // of the definition whose evaluator completed the document. A null
                // ormTypeInfoContainer passes a null type provider.
                tabularDataEvaluator.DocumentComplete += (sender, args) =>
                {
                    foreach (var x in TabularDataDocumentEvaluator.EvaluateDocument(ormTypeInfoContainer == null ? null : new ExtendedTypeProvider(ormTypeInfoContainer), definition, args.Document))
                    {
                        pendingItems.Add(x);
                    }
                };
                tabularDataEvaluators.Add(tabularDataEvaluator);
            }

            var tabularDataProvider = dataConnectionConfigItem.GetDataProvider() as TabularDataProviderBase;

            // check if extended property key is there, then update it else create it
            if (!tabularDataProvider.ExtendedProperties.ContainsKey("TabularData_RowFilter"))
            {
                tabularDataProvider.ExtendedProperties.Add("TabularData_RowFilter", rowFilter);
            }
            else
            {
                tabularDataProvider.ExtendedProperties["TabularData_RowFilter"] = rowFilter;
            }

            return CreateConvertedEnumerable(tabularDataProvider, tabularDataEvaluators, tabsInDataProvider, definitions, columnsToCheckForAValue.ToArray(), fixedLenghtColumns);
        }

        /// <summary>
        /// Opens one reader per table or view that passes the tab filter and yields converted
        /// objects as they arise.
        /// </summary>
        private IEnumerable CreateConvertedEnumerable(IDataProvider dataProvider, IEnumerable<TabularDataTemplateEvaluator> tabularDataEvaluators, List<string> tabsInDataProvider, List<TabularDataDefinition> definitions, int[] columnsToCheckForAValue, List<DataProviderFixedLenghtColumn> fixedLenghtColumns)
        {
            bool tabMatchFound = false;

            // iterate through databases
            foreach (var item in dataProvider.GetDatabases())
            {
                // iterate trough schemas
                foreach (var schema in item.Schemas)
                {
                    foreach (var tableOrView in schema.Tables.Cast<IDataProviderTableOrView>().Union(schema.Views))
                    {
                        // check if tab is filtered
                        if (tabsInDataProvider.Count > 0 && !tabsInDataProvider.Select(x => x.ToLower()).Contains(tableOrView.Name.ToLower()))
                        {
                            // do nothing since the tab isnt part of the exlusion list, we need to find another tab that is
                        }
                        else
                        {
                            // Set for every tab that passes the filter, even one that turns out to
                            // have no rows.
                            tabMatchFound = true;

                            // fixed length way
                            if (fixedLenghtColumns != null)
                            {
                                // read all records as strings
                                tableOrView.Columns = fixedLenghtColumns;
                                // The body runs once; the break after the foreach ends the loop.
                                while (true)
                                {
                                    foreach (var x in CreateReaderEnumerable(dataProvider.GetReader(tableOrView), tabularDataEvaluators, columnsToCheckForAValue))
                                    {
                                        yield return x;
                                    }

                                    // the reader itself moves on to its next result (CreateReaderEnumerable)
                                    break;
                                }
                            }
                            else
                            {
                                // tabular way
                                while (true)
                                {
                                    foreach (var x in CreateReaderEnumerable(dataProvider.GetReader(tableOrView), tabularDataEvaluators, columnsToCheckForAValue))
                                    {
                                        yield return x;
                                    }

                                    // the reader itself moves on to its next result (CreateReaderEnumerable)
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Checked only after all tabs are read, so the exception appears only if the caller
            // enumerates to the end and at least one definition sets AssertAnyTableExists.
            if (!tabMatchFound && definitions.Any(x => x.AssertAnyTableExists))
            {
                throw new InvalidOperationException("No table in the data provider matches the tabs to use.");
            }
        }

        /// <summary>
        /// rowCounter counts every row from this reader, skipped ones included, across result sets.
        /// It is passed to PushRow as the row's 0-based position.
        /// </summary>
        private IEnumerable CreateReaderEnumerable(IDataReader dataReader, IEnumerable<TabularDataTemplateEvaluator> tabularDataEvaluators, int[] columnsToCheckForAValue)
        {
            int rowCounter = 0;
            while (true)
            {
                // if reader returns false, we try to read next result
                if (!dataReader.Read())
                {
                    if (!dataReader.NextResult()) yield break;
                    if (!dataReader.Read()) yield break;
                }

                TabularDataRow tabularDataRow = new TabularDataRow();

                // All columns are copied here, unlike the capped read in
                // SingleRowTypeDefinitionFactory; DBNull becomes null.
                for (int i = 0; i < dataReader.FieldCount; i++)
                {
                    tabularDataRow.SetColumnValue(i, DBNull.Value.Equals(dataReader.GetValue(i)) ? null : dataReader.GetValue(i));
                }

                // A row is pushed when at least one evaluator accepts it and, if check columns are
                // set, not all of them are empty. With columns 0 and 3, a row with null in 0 and
                // "" in 3 is skipped, while "x" in 3 keeps it. An accepted row goes to every
                // evaluator.
                if (tabularDataEvaluators.Any(x => x.AcceptRow(tabularDataRow)) && (columnsToCheckForAValue == null || columnsToCheckForAValue.Length == 0 || !AreColumnsEmpty(tabularDataRow, columnsToCheckForAValue)))
                {
                    foreach (var tabularDataEvaluator in tabularDataEvaluators)
                    {
                        tabularDataEvaluator.PushRow(tabularDataRow, null, rowCounter);
                    }

                    // Snapshot then clear, so each object is handed out once and the list is empty
                    // before the next PushRow fills it.
                    var items = pendingItems.ToArray();
                    pendingItems.Clear();
                    foreach (var x in items)
                    {
                        yield return x;
                    }
                }

                rowCounter++;
            }
        }

        /// <summary>
        /// True only when every listed column is empty; one non-empty column keeps the row.
        /// </summary>
        private bool AreColumnsEmpty(TabularDataRow tabularDataRow, int[] columnsToCheckForAValue)
        {
            for (int i = 0; i < columnsToCheckForAValue.Length; i++)
            {
                int columnNocountingByZero = columnsToCheckForAValue[i];
                object columnValue = tabularDataRow.GetColumnValue(columnNocountingByZero);

                if (!IsEmptyValue(columnValue)) return false;
            }

            return true;
        }

        /// <summary>
        /// Only null and the empty string count as empty. Whitespace such as " " and a numeric zero
        /// are values.
        /// </summary>
        private bool IsEmptyValue(object columnValue)
        {
            if (columnValue == null) return true;
            if (columnValue.GetType() == typeof(string) && string.IsNullOrEmpty(columnValue.ToString())) return true;
            return false;
        }

        private static void ValidateDefinition(TabularDataDefinition definition)
        {
            if (definition.TabularDataTemplate == null)
            {
                throw new Exception("TabularDataTemplate is not set");
            }
            if (definition.DataType == null)
            {
                throw new Exception("DataType is not set");
            }
        }
    }
}
