/*
 * Builds a TabularDataDefinition for tables where each row maps to one object. The overload that
 * takes a data provider reads the header row and first data row of each matching tab. From those
 * rows it derives one field mapping per column: the name comes from the header, the type from the
 * data values, and duplicate names are made unique. It writes these mappings into the config. The
 * other overload turns the config's mappings into a template of per-column processor chains. It
 * takes the row type from an ORM descriptor or, failing that, compiles a class with one property
 * per mapping.
 */
using galvotor.Library.Compilation;
using galvotor.Library.Compilation.Helpers;
using galvotor.Library.Compilation.Objects;
using galvotor.Library.DataProviders;
using galvotor.Library.Generics;
using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Processors;
using galvotor.Library.Mapping.Processors.BoolProcessors;
using galvotor.Library.Mapping.Processors.ConvertProcessors;
using galvotor.Library.Mapping.Processors.StringProcessors;
using galvotor.Library.Orm.CustomFields;
using galvotor.Library.Orm.CustomFields.Objects.Config;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.TabularData.Objects;
using galvotor.Library.TabularData.Processors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace galvotor.Library.TabularData.Config
{
    public static partial class SingleRowTypeDefinitionFactory
    {
        /// <summary>
        /// Replaces config.FieldMappings with the inferred mappings, so any mappings already on the
        /// config are lost and the caller's config object is changed.
        /// </summary>
        public static TabularDataDefinition CreateDefinition(SingleRowTypeConfig config, IDataProvider provider, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            // we need to read header row and first data row

            List<string> tabsInDataProvider = new List<string>();
            // SpecificTabToUse is a ';'-separated list, so "Sales;Costs" gives two tab names. An
            // empty or whitespace value leaves the list empty, which ReadTabularRows treats as
            // "read every tab".
            if (!string.IsNullOrWhiteSpace(config.SpecificTabToUse))
            {
                tabsInDataProvider.AddRange(config.SpecificTabToUse.Split(';'));
            }

            // Reads at most the header row and first data row from each matching tab; the 30 is the
            // most columns copied per row, not a row limit.
            List<TabularDataRow> dataRows = ReadTabularRows(provider, config.HeaderRow, config.FirstDataRow, 30, tabsInDataProvider).ToList();

            // get first none empty header row
            var headerRow = dataRows.Where(x => x.ColumnCount > 0 && x.GetColumnValue(0) != null && x.GetColumnValue(0).ToString() != String.Empty).FirstOrDefault();

            // filter away empty data rows
            var dataRow = dataRows.Where(x => x.ColumnCount > 0 && x.GetColumnValue(0) != null && x.GetColumnValue(0).ToString() != String.Empty).ToList();

            // create fieldMappings and append them to config
            config.FieldMappings = BuildFieldMappings(headerRow, dataRow);


            // Hands over to the overload below, which works from the mappings just stored on the
            // config.
            return CreateDefinition(config, ormTypeInfoContainer);
        }


        /// <summary>
        /// Assembles the definition from a config whose mappings are already set and reads no data,
        /// which is why DefinitionFactory can call it directly.
        /// </summary>
        public static TabularDataDefinition CreateDefinition(SingleRowTypeConfig config, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            var definition = new TabularDataDefinition();
            definition.MaxBufferSize = 0;
            definition.TabularDataTemplate = CreateTemplate(config);

            if (!string.IsNullOrWhiteSpace(config.SpecificTabToUse))
            {
                definition.SpecificTabsToUse = new List<string>(config.SpecificTabToUse.Split(';'));
            }

            if (!string.IsNullOrWhiteSpace(config.ColumnsToCheckForAValue))
            {
                // "0;3" becomes [0, 3]. Int32.Parse throws FormatException for any part that is
                // not an integer, including the empty part left by a trailing ';'.
                definition.ColumnsToCheckForAValue = new List<int>(config.ColumnsToCheckForAValue.Split(';').Select(x => Int32.Parse(x)));
            }

            definition.AssertAnyTableExists = config.AssertAnyTableExists;

            definition.RowFilter = config.RowFilter;

            Type type = null;
            // An ORM descriptor takes precedence. If it resolves to null, the ?? below falls back
            // to compiling a type from the mappings.
            if (!String.IsNullOrEmpty(config.DataTypeOrmTypeDescriptor))
            {
                type = ormTypeInfoContainer.GetTypeFromOrmTypeDescriptor(config.DataTypeOrmTypeDescriptor);
            }

            // With no FieldMappings, CompileRowType returns null and DataType stays null, which
            // Converter.ValidateDefinition rejects.
            definition.DataType = type ?? CompileRowType(config.FieldMappings);
            return definition;
        }

        /// <summary>
        /// Adds one DataFieldExpression and one FixedLengthColumnDefinition per mapping, in mapping
        /// order. Converter pairs FixedLengthColumnDefinitions[i] with the i-th property of
        /// DataType by position, so both lists must keep the order of the compiled properties.
        /// </summary>
        private static TabularDataTemplate CreateTemplate(SingleRowTypeConfig config)
        {
            TabularDataTemplate template = new TabularDataTemplate();
            template.StartPredicate = CreateStartPredicate(config);
            // A null Path makes TabularDataDocumentEvaluator write the fields directly onto the
            // created object instead of a nested one.
            template.EndPredicate = null;
            template.Path = null;

            if (config.FieldMappings != null)
            {
                foreach (var fieldMapping in config.FieldMappings)
                {
                    DataFieldExpression dataFieldExpression = new DataFieldExpression();
                    dataFieldExpression.Expression = ExpressionBuilder.CreateProcessor<ColumnValueProcessor>(builder => { builder.Add(x => x.Column, fieldMapping.Ordinal); });

                    if (fieldMapping.TrimStyle == TrimStyleEnum.LeftAndRight)
                    {
                        // Trimming is given the column read as its input, so it happens before any
                        // type conversion below.
                        dataFieldExpression.Expression = ExpressionBuilder.CreateProcessor<TrimStartAndEndProcessor>(builder => { builder.Add<string>(x => x.Value, dataFieldExpression.Expression); });
                    }

                    // The conversion takes the expression built so far as its Value. For example,
                    // Ordinal 2 with LeftAndRight and Decimal gives decimal conversion of the
                    // trimmed value of column 2.
                    switch (fieldMapping.TypeConversion)
                    {
                        case TypeConversionEnum.Decimal:
                            dataFieldExpression.Expression = ExpressionBuilder.CreateProcessor<ConvertToDecimalProcessor>(builder => { builder.Add<string>(x => x.Value, dataFieldExpression.Expression); });
                            break;
                        case TypeConversionEnum.Int:
                            dataFieldExpression.Expression = ExpressionBuilder.CreateProcessor<ConvertToInt64Processor>(builder => { builder.Add<string>(x => x.Value, dataFieldExpression.Expression); });
                            break;
                        case TypeConversionEnum.Date:
                            dataFieldExpression.Expression = ExpressionBuilder.CreateProcessor<ConvertToDateTimeProcessor>(builder =>
                            {
                                builder.Add<string>(x => x.Value, dataFieldExpression.Expression);
                            });
                            break;
                        case TypeConversionEnum.None: break;
                        // An unlisted enum value stops template creation instead of leaving the
                        // field unconverted.
                        default: throw new NotSupportedException("Unsupported TypeConversionEnum value: " + fieldMapping.TypeConversion);
                    }

                    // CreateCompilePropertyDefinitions uses the same PropertyName, so each path
                    // names a property of the compiled type.
                    dataFieldExpression.Path = fieldMapping.PropertyName;
                    template.DataFieldExpressions.Add(dataFieldExpression);

                    template.FixedLengthColumnDefinitions.Add(new FixedLengthColumnDefinition
                    {
                        Length = fieldMapping.Length,
                        LineNumber = fieldMapping.LineNumber,
                        StartPosition = fieldMapping.StartPosition,
                        Ordinal = fieldMapping.Ordinal
                    });
                }
            }

            return template;
        }

        private static MappingObject CreateStartPredicate(SingleRowTypeConfig config)
        {
            return ExpressionBuilder.CreateProcessor<AndProcessor>(
                bool1 =>
                {
                });
        }

        /// <summary>
        /// Returns null when there are no mappings, which leaves DataType null in the caller.
        /// </summary>
        private static Type CompileRowType(List<FieldMapping> fieldMappings)
        {
            if (fieldMappings == null) return null;
            List<CompilePropertyDefinition> propDefs = CreateCompilePropertyDefinitions(fieldMappings);

            // The namespace embeds the current UTC time down to millionths of a second.
            // Compilations made at different times therefore get distinct full type names, even
            // though the class name is fixed.
            string namespaceName = $"CreatedByTabularDataConfig_{DateTime.UtcNow:yyyyMMddHHmmssffffff}";
            CompileClassDefinition classDef = new CompileClassDefinition();
            classDef.ClassName = "TabularDataClass";
            classDef.CompilePropertyDefinitions = propDefs.ToList();
            CompileNameSpaceDefinition nameSpace = new CompileNameSpaceDefinition();
            nameSpace.NameSpaceName = namespaceName;
            nameSpace.CompileClassDefinitions.Add(classDef);
            // The ?. gives null when Compile returns null; otherwise the type is looked up by
            // namespace plus class name.
            return CompilationClass.Compile($"{ClassBuilder.BuildClassString(nameSpace)}")?.GetType($"{namespaceName}.{classDef.ClassName}");
        }

        /// <summary>
        /// Creates one mapping per column, up to the widest of the header row and the read rows. A
        /// 4-column header with a 6-column data row gives 6 mappings, and the last two pass a null
        /// header value plus their index to DataReaderHelper.CorrectPropertyName. rawDatas uses the
        /// same first-column filter as firstRow, so it also holds the header row when that row was
        /// read.
        /// </summary>
        private static List<FieldMapping> BuildFieldMappings(TabularDataRow firstRow, List<TabularDataRow> rawDatas)
        {
            List<FieldMapping> ret = new List<FieldMapping>();
            var numberOfColumns = Math.Max(firstRow?.ColumnCount ?? 0, rawDatas.Max(x => x.ColumnCount));
            for (int i = 0; i < numberOfColumns; i++)
            {
                FieldMapping data = new FieldMapping();
                data.Ordinal = i;
                data.PropertyName = DataReaderHelper.CorrectPropertyName(firstRow?.GetColumnValue(i)?.ToString()?.Trim(), i);
                data.FieldType = InferFieldType(rawDatas, i);
                // Only String columns get both-side trimming.
                data.TrimStyle = data.FieldType == FieldTypeEnum.String ? TrimStyleEnum.LeftAndRight : TrimStyleEnum.None;

                ret.Add(data);
            }

            // manipulate proprty names in fields to make the names unique
            MakePropertyNamesUnique(ret);


            return ret;
        }

        /// <summary>
        /// Walks backwards and gives each mapping whose name another mapping shares the first free
        /// suffix _1, _2 and so on. A, A, B becomes A, A_1, B. A, A, A becomes A, A_2, A_1: the
        /// later ones are renamed first, so the first is already unique when its turn comes.
        /// </summary>
        private static void MakePropertyNamesUnique(List<FieldMapping> mappings)
        {
            for (int i = mappings.Count - 1; i >= 0; i--)
            {
                FieldMapping mapping = mappings[i];
                string newPropertyName = mapping.PropertyName;

                int suffixNumber = 1;
                // x != mapping compares references, so a mapping never clashes with itself.
                while (mappings.Any(x => x != mapping && x.PropertyName == newPropertyName))
                {
                    newPropertyName = $"{mapping.PropertyName}_{suffixNumber}";
                    suffixNumber++;
                }

                mapping.PropertyName = newPropertyName;
            }
        }

        private static List<CompilePropertyDefinition> CreateCompilePropertyDefinitions(List<FieldMapping> data)
        {
            List<CompilePropertyDefinition> ret = new List<CompilePropertyDefinition>();
            foreach (var field in data)
            {
                // A requested conversion overrides the inferred type, so the compiled property
                // matches what the conversion processor in CreateTemplate produces: Date gives
                // DateTime, Decimal gives Decimal, Int gives Int64, and None keeps FieldType.
                var fieldType = field.FieldType;
                switch (field.TypeConversion)
                {
                    case TypeConversionEnum.Date:
                        fieldType = FieldTypeEnum.DateTime;
                        break;
                    case TypeConversionEnum.Decimal:
                        fieldType = FieldTypeEnum.Decimal;
                        break;
                    case TypeConversionEnum.Int:
                        fieldType = FieldTypeEnum.Int64;
                        break;
                }

                CompilePropertyDefinition compilePropertyDefinition = new CompilePropertyDefinition();
                compilePropertyDefinition.Ordinal = field.Ordinal;
                compilePropertyDefinition.PropertyName = field.PropertyName;
                compilePropertyDefinition.PropertyType = FieldTypeConverter.GetTypeByFieldTypeEnum(fieldType);
                ret.Add(compilePropertyDefinition);
            }

            return ret;
        }

        /// <summary>
        /// Collects the distinct runtime types of the non-null values at this ordinal across the
        /// rows. No values or more than one type gives String; exactly one type is passed through
        /// GetNullableType and mapped by FieldTypeConverter. A column holding a double in one row
        /// and a string in another becomes String.
        /// </summary>
        private static FieldTypeEnum InferFieldType(List<TabularDataRow> rawDatas, int ordinal)
        {
            var fieldTypes = rawDatas.Where(x => ordinal < x.ColumnCount && x.GetColumnValue(ordinal) != null).Select(x => x.GetColumnValue(ordinal).GetType()).Distinct().ToList();
            if (fieldTypes.Count == 0) return FieldTypeEnum.String;
            if (fieldTypes.Count == 1) return FieldTypeConverter.GetFieldTypeEnumByType(fieldTypes[0].GetNullableType());
            return FieldTypeEnum.String;
        }

        /// <summary>
        /// Yields rows from each matching tab until both the header row and the first data row have
        /// been passed; only the rows at these two positions are returned.
        /// </summary>
        private static IEnumerable<TabularDataRow> ReadTabularRows(IDataProvider dataProvider, int firstHeaderRow, int firstDataRow, int numberOfColumns, List<string> tabsInDataProvider)
        {
            // increase the firstHeaderRow and firstDataRow with one to match the counter sarting on 0
            firstHeaderRow = firstHeaderRow + 1;
            firstDataRow = firstDataRow + 1;

            // iterate through databases
            foreach (var item in dataProvider.GetDatabases())
            {
                // iterate trough schemas
                foreach (var schema in item.Schemas)
                {
                    // Tables and views are both candidates, and the filter below compares names in
                    // lower case, so "sales" matches a tab named "Sales".
                    foreach (var tableOrView in schema.Tables.Cast<IDataProviderTableOrView>().Union(schema.Views))
                    {
                        // check if tab is filtered
                        if (tabsInDataProvider.Count > 0 && !tabsInDataProvider.Select(x => x.ToLower()).Contains(tableOrView.Name.ToLower()))
                        {
                            continue;
                        }

                        // The using disposes the reader also when the loop breaks after the target
                        // rows or the caller stops enumerating.
                        using (IDataReader idr = dataProvider.GetReader(tableOrView))
                        {


                        // Counts from 1 to match the shifted positions. With HeaderRow 0 and
                        // FirstDataRow 1, records 1 and 2 are yielded; after record 2 the counter
                        // is 3, which passes both, so reading stops.
                        int recordCounter = 1;

                        while (true)
                        {
                            // When the current result is exhausted the reader moves to the next
                            // result; with no row left the tab ends.
                            if (!idr.Read() && !(idr.NextResult() && idr.Read())) break;

                            // create empty TabularDataRow and append values into it
                            TabularDataRow tabularDataRow = new TabularDataRow();
                            for (int columnIndex = 0; columnIndex < Math.Min(numberOfColumns, idr.FieldCount); columnIndex++)
                            {
                                // DBNull is stored as null, so empty cells count as missing
                                // values.
                                tabularDataRow.SetColumnValue(columnIndex, DBNull.Value.Equals(idr[columnIndex]) ? null : idr[columnIndex]);
                            }

                            // return TabularDataRow if it is the header row or the first data row and increment record counter
                            if (firstHeaderRow == recordCounter || firstDataRow == recordCounter)
                            {
                                // A single yield covers both positions, so equal header and data
                                // positions return the row once.
                                yield return tabularDataRow;
                            }

                            recordCounter++;

                            // break if the records counter has reached the row range
                            if (recordCounter > firstHeaderRow && recordCounter > firstDataRow) break;
                        }
                        }
                    }
                }
            }
        }
    }
}
