/*
 * Streams a window of rows from the tables and views of a data provider, numbering them with one
 * absolute counter that keeps running across tables. Each matching table or view gets its own
 * reader, and rows are read until the counter passes the highest wanted number. Only the chosen
 * rows are converted to TabularDataRow and yielded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.TabularData;
using galvotor.Library.TabularData.Context;
using galvotor.Library.TabularData.Helper;
using galvotor.Library.TabularData.Objects;
using galvotor.Library.TabularData.Evaluators;
using galvotor.Library.DataProviders;

namespace galvotor.Library.TabularData.Config
{
    public static partial class SingleRowTypeDefinitionFactory
    {
        public static IEnumerable<TabularDataRow> EnumerableTabularDataRows(IDataProvider dataProvider, IEnumerable<string> tableOrViewNamesOrNull, int start, int take, int absoluteRowNumberStart, bool assertAnyTableExists)
        {
            // end is inclusive, so start 10 and take 5 give 14.
            var end = start + take - 1;
            // Reading goes on to the larger limit so that a start row lying past the window is
            // still reached; a window of 10 to 14 with absoluteRowNumberStart 20 reads to row 20.
            var startEndMax = Math.Max(absoluteRowNumberStart, end);
            // The counter is never reset per table, so numbering continues across tables, and
            // reading ends in every later table once the limit has been reached.
            var currentAbsoluteRowNumber = 0;
            var anyTableExists = false;

            foreach (var database in dataProvider.GetDatabases())
            {
                foreach (var schema in database.Schemas)
                {
                    var tablesOrViews = schema.Tables.Cast<IDataProviderTableOrView>().Union(schema.Views);

                    foreach (var tableOrView in tablesOrViews)
                    {
                        if (CollectionHelper.HasItems(tableOrViewNamesOrNull) && !tableOrViewNamesOrNull.Where(x => x == tableOrView.Name).Any())
                        {
                            continue;
                        }

                        anyTableExists = true;
                        using (var reader = dataProvider.GetReader(tableOrView))
                        for (; currentAbsoluteRowNumber <= startEndMax; currentAbsoluteRowNumber++)
                        {
                            if (!reader.Read())
                            {
                                break;
                            }

                            // A row is yielded if it is the start row or lies inside the window;
                            // row 3 with a window of 10 to 14 is yielded alone before the window.
                            if (currentAbsoluteRowNumber == absoluteRowNumberStart || (currentAbsoluteRowNumber >= start && currentAbsoluteRowNumber <= end))
                            {
                                yield return ReaderHelper.ConvertToTabularDataRow(currentAbsoluteRowNumber, reader);
                            }                            
                        }
                    }
                }
            }

            // This is checked only after all loops finish, so the exception surfaces at the end of
            // enumeration.
            if (assertAnyTableExists && !anyTableExists)
            {
                throw new InvalidOperationException("No table or view matching the given names exists.");
            }
        }
    }
}
