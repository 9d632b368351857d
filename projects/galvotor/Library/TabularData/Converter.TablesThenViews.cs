/*
 * Turns the rows of a data provider's tables, and then its views, into a lazy stream of objects
 * produced by template evaluators. CreateConvertedEnumerable walks databases, schemas, tables and
 * then views, and skips those not named in the filter. It hands each reader to
 * CreateReaderEnumerable, which feeds each row to every evaluator and then yields and clears
 * whatever the shared pendingItems list holds. The same evaluators and the same pendingItems list
 * serve every table and view in turn.
 */
using galvotor.Library.DataProviders;
using galvotor.Library.TabularData.Evaluators;
using galvotor.Library.TabularData.Helper;
using galvotor.Library.TabularData.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace galvotor.Library.TabularData
{
    public partial class Converter
    {
        private IEnumerable<object> CreateReaderEnumerable(IDataReader reader, List<TabularDataTemplateEvaluator> evaluators, int[] emptyColumnIndexes)
        {
            var rowNumber = 0;
            // Rows are tested for emptiness only when at least one column index is given.
            var skipEmptyRows = emptyColumnIndexes != null && emptyColumnIndexes.Length != 0;

            while (reader.Read())
            {
                var row = ReaderHelper.ConvertToTabularDataRow(rowNumber, reader);

                // The number rises before the emptiness check, so a skipped row still uses up a
                // number: if row 0 is empty, the next row is numbered 1. Numbering restarts at 0
                // for each reader.
                rowNumber = rowNumber + 1;

                if (skipEmptyRows && this.AreColumnsEmpty(row, emptyColumnIndexes))
                {
                    continue;
                }

                foreach (var evaluator in evaluators)
                {
                    evaluator.Evaluate(row);
                }

                // Items are yielded only after every evaluator has seen the row. The list is
                // cleared only once the consumer moves past the last item, so stopping enumeration
                // partway leaves those items in pendingItems.
                foreach (var item in this.pendingItems)
                {
                    yield return item;
                }

                this.pendingItems.Clear();
            }

            // This runs once per reader, after its last row, and its items are flushed the same
            // way as row items.
            foreach (var evaluator in evaluators)
            {
                evaluator.EvaluateEndOfTable();
            }

            foreach (var item in this.pendingItems)
            {
                yield return item;
            }

            this.pendingItems.Clear();
        }

        private IEnumerable<object> CreateConvertedEnumerable(IDataProvider dataProvider, IEnumerable<string> tableOrViewNamesOrNull, List<TabularDataDefinition> templateDefinitions, List<IDataProviderColumn> columnsOrNull, int[] emptyColumnIndexes, List<TabularDataTemplateEvaluator> evaluators)
        {
            var assertAnyTableExists = 0;
            var assertAnyTableNotExists = 0;
            var definitionCount = 0;

            foreach (var templateDefinition in templateDefinitions)
            {
                definitionCount = definitionCount + 1;

                if (templateDefinition.AssertAnyTableExists)
                {
                    assertAnyTableExists = assertAnyTableExists + 1;
                }
                else
                {
                    assertAnyTableNotExists = assertAnyTableNotExists + 1;
                }
            }
                        
            // Either every definition sets AssertAnyTableExists or none does. With three
            // definitions of which two set it, 2 differs from 3 and the exception is thrown. An
            // empty list passes with no assertion. Because this is an iterator, the check runs on
            // the first MoveNext, not when the method is called.
            if (assertAnyTableExists > 0 && definitionCount != assertAnyTableExists)
            {
                throw new Exception("Combination of AssertAnyTableExists for ==> " + dataProvider.GetType().Name);
            }

            var anyTableWasFound = false;
            var assertAnyTable = assertAnyTableExists > 0;

            foreach (var database in dataProvider.GetDatabases())
            {
                foreach (var schema in database.Schemas)
                {
                    foreach (var table in schema.Tables)
                    {
                        if (CollectionHelper.HasItems(tableOrViewNamesOrNull) && !tableOrViewNamesOrNull.Where(x => x == table.Name).Any())
                        {
                            continue;
                        }

                        // A given column list replaces Columns on the provider's table object
                        // before its reader is opened. Views keep their own columns.
                        table.Columns = columnsOrNull ?? table.Columns;

                        anyTableWasFound = true;

                        using (var reader = dataProvider.GetReader(table))
                        {
                            foreach (var item in this.CreateReaderEnumerable(reader, evaluators, emptyColumnIndexes))
                            {
                                yield return item;
                            }
                        }
                    }

                    // Views are read after all tables of the same schema, but they do not set
                    // anyTableWasFound.
                    foreach (var view in schema.Views)
                    {
                        if (CollectionHelper.HasItems(tableOrViewNamesOrNull) && !tableOrViewNamesOrNull.Where(x => x == view.Name).Any())
                        {
                            continue;
                        }

                        using (var viewReader = dataProvider.GetReader(view))
                        {
                            foreach (var item in this.CreateReaderEnumerable(viewReader, evaluators, emptyColumnIndexes))
                            {
                                yield return item;
                            }
                        }
                    }
                }
            }

            // This is raised only after everything has been streamed, and only if no table
            // matched; views that match do not prevent it.
            if (assertAnyTable && !anyTableWasFound)
            {
                throw new Exception("Could not find any Table: " + string.Join(", ", dataProvider.GetDatabases().Select(x => x.Name).ToList()));
            }
        }
    }
}
