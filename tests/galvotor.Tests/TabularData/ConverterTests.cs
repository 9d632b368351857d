/*
 * Runs Converter over files reached through configured data connections: semicolon text,
 * fixed-length text and an OfficeOpenXml workbook. Each row becomes an instance of the
 * definition's generated DataType. The helpers build connection config items and definitions the
 * same way for every source. Convert flattens each row into its property values joined by "|", so
 * whole result lists can be compared as strings. Other tests cover path templates, skipping rows
 * with empty checked columns, missing tabs, field names taken from a header row, and field path
 * validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Library.Assemblies;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DataProviders.Excel;
using galvotor.Library.DataProviders.Text;
using galvotor.Library.DataProviders.TextFixedLength;
using galvotor.Library.Orm.CustomFields.Objects.Config;
using galvotor.Library.TabularData;
using galvotor.Library.TabularData.Config;
using galvotor.Library.TabularData.Objects;
using galvotor.Library.TabularData.Validators;
using OfficeOpenXml;
using Xunit;

namespace galvotor.Tests.TabularData
{
    public class ConverterTests
    {
        /// <summary>
        /// A random folder per call keeps test files apart; the folders are not removed afterwards.
        /// </summary>
        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "tabular_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// A configured connection as the connection editor stores it: kind, provider class by
        /// assembly-qualified name, connection string.
        /// </summary>
        static DataConnectionConfigItem Connection(DataConnectionTypeEnum kind, Type providerType, string connectionString)
        {
            var item = new DataConnectionConfigItem();
            item.DataConnectionType = kind;
            // The provider is referenced by assembly-qualified name, so the connection resolves
            // its provider class as a stored connection would.
            item.ProviderTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(providerType);
            item.SetConnectionString(connectionString, null);
            return item;
        }

        /// <summary>
        /// Files are read with ';' as delimiter and in the order given; the tests below treat each
        /// file as a tab named by its file name.
        /// </summary>
        static DataConnectionConfigItem TextConnection(params string[] files)
        {
            var connection = new TextConnectionObject { Delimiter = ';' };
            connection.FileLocations.AddRange(files);
            var builder = new TextConnectionStringBuilder();
            builder.SetTextConnectionObject(connection);
            return Connection(DataConnectionTypeEnum.TextFile, typeof(TextDataProvider), builder.ConnectionString);
        }

        /// <summary>
        /// Every field is typed String and any conversion comes from TypeConversion; start and
        /// length matter only for fixed-length sources and are 0 otherwise.
        /// </summary>
        static FieldMapping Field(int ordinal, string name, TrimStyleEnum trim = TrimStyleEnum.None, TypeConversionEnum conversion = TypeConversionEnum.None, int start = 0, int length = 0)
        {
            return new FieldMapping { Ordinal = ordinal, PropertyName = name, FieldType = FieldTypeEnum.String, TrimStyle = trim, TypeConversion = conversion, StartPosition = start, Length = length };
        }

        static TabularDataDefinition Definition(SingleRowTypeConfig config)
        {
            return DefinitionFactory.CreateDefinition(config, null);
        }

        /// <summary>
        /// Each row object becomes its DataType's property values joined by "|" in the order
        /// GetProperties returns them, with null written as "null"; an empty string stays empty, as
        /// the "B2|" below shows.
        /// </summary>
        static List<string> Convert(DataConnectionConfigItem connection, TabularDataDefinition definition)
        {
            return new Converter().Convert(connection, null, definition).Cast<object>()
                .Select(row => string.Join("|", definition.DataType.GetProperties().Select(p => p.GetValue(row)?.ToString() ?? "null")))
                .ToList();
        }

        [Fact]
        public void TextFixedLengthAndExcelDocumentsBecomeTypedRows()
        {
            var dir = NewFolder();

            var csv = Path.Combine(dir, "items.csv");
            // The second row's Name is padded with spaces and only that field is trimmed, while
            // Amount "12.5" is converted to decimal.
            File.WriteAllText(csv, "A1; Ann ;12.5\nB2;Bob;7\n");
            var textDefinition = Definition(new SingleRowTypeConfig
            {
                FieldMappings = new List<FieldMapping> { Field(0, "Code"), Field(1, "Name", TrimStyleEnum.LeftAndRight), Field(2, "Amount", conversion: TypeConversionEnum.Decimal) }
            });

            var fixedFile = Path.Combine(dir, "items.txt");
            // Worked through the mappings below: positions 0–1 give Code "A1", 2–6 give a
            // five-character name trimmed of its trailing spaces, and 7–10 give "0012", which
            // converts to the int 12.
            File.WriteAllText(fixedFile, "A1Ann  0012\nB2Bob  0007\n");
            var fixedConnection = new TextFixedLengthConnectionObject();
            fixedConnection.FileLocations.Add(fixedFile);
            var fixedBuilder = new TextFixedLengthConnectionStringBuilder();
            fixedBuilder.SetTextConnectionObject(fixedConnection);
            var fixedDefinition = Definition(new SingleRowTypeConfig
            {
                FieldMappings = new List<FieldMapping> { Field(0, "Code", start: 0, length: 2), Field(1, "Name", TrimStyleEnum.LeftAndRight, start: 2, length: 5), Field(2, "Amount", conversion: TypeConversionEnum.Int, start: 7, length: 4) }
            });

            var workbook = Path.Combine(dir, "items.xlsx");
            using (var package = new ExcelPackage(new FileInfo(workbook)))
            {
                package.Workbook.Worksheets.Add("Notes").Cells["A1"].Value = "not an item";
                var sheet = package.Workbook.Worksheets.Add("Items");
                // Columns A, B and C are ordinals 0, 1 and 2, and the amounts are stored as
                // numbers rather than text.
                sheet.Cells["A1"].Value = "A1"; sheet.Cells["B1"].Value = "Ann"; sheet.Cells["C1"].Value = 12;
                sheet.Cells["A2"].Value = "B2"; sheet.Cells["B2"].Value = "Bob"; sheet.Cells["C2"].Value = 7;
                package.Save();
            }
            var excelConnection = new ExcelConnectionObject();
            excelConnection.FileLocations.Add(workbook);
            var excelBuilder = new ExcelConnectionStringBuilder();
            excelBuilder.SetExcelConnectionObject(excelConnection);
            var excelDefinition = Definition(new SingleRowTypeConfig
            {
                SpecificTabToUse = "Items",
                FieldMappings = new List<FieldMapping> { Field(0, "Code"), Field(1, "Name"), Field(2, "Amount", conversion: TypeConversionEnum.Int) }
            });

            var text = Convert(TextConnection(csv), textDefinition);
            var fixedLength = Convert(Connection(DataConnectionTypeEnum.TextFileFixedWidth, typeof(TextFixedLengthDataProvider), fixedBuilder.ConnectionString), fixedDefinition);
            var excel = Convert(Connection(DataConnectionTypeEnum.Excel, typeof(ExcelDataProvider), excelBuilder.ConnectionString), excelDefinition);

            // The same rows arrive from all three sources; the text source keeps 12.5 because its
            // Amount is decimal, while the other two use Int.
            Assert.Equal(new[] { "A1|Ann|12.5", "B2|Bob|7" }, text);
            // Decimal conversion must give Amount a decimal property type, nullable or not.
            Assert.Equal(typeof(decimal), Nullable.GetUnderlyingType(textDefinition.DataType.GetProperty("Amount").PropertyType) ?? textDefinition.DataType.GetProperty("Amount").PropertyType);
            Assert.Equal(new[] { "A1|Ann|12", "B2|Bob|7" }, fixedLength);
            Assert.Equal(new[] { "A1|Ann|12", "B2|Bob|7" }, excel);

            // A template with a path writes its fields onto the object it creates below the row.
            var pathDefinition = Definition(new SingleRowTypeConfig { FieldMappings = new List<FieldMapping> { Field(1, "Name", TrimStyleEnum.LeftAndRight) } });
            // The template path and the Order type are set after the definition is built, so the
            // mapped Name is written onto the Customer object created below each Order rather than
            // onto the row itself.
            pathDefinition.TabularDataTemplate.Path = "Customer";
            pathDefinition.DataType = typeof(Order);
            Assert.Equal(new[] { "Ann", "Bob" }, new Converter().Convert(TextConnection(csv), null, pathDefinition).Cast<Order>().Select(x => x.Customer.Name));
        }

        public class Order { public Party Customer { get; set; } }

        public class Party { public string Name { get; set; } }

        [Fact]
        public void RowsWhoseCheckedColumnsAreAllEmptyAreSkipped()
        {
            var csv = Path.Combine(NewFolder(), "gaps.csv");
            // Column 0 is the only checked column: ";y" and ";" have an empty code and are
            // skipped, while "B2;" stays even though its second column is empty.
            File.WriteAllText(csv, "A1;x\n;y\n;\nB2;\n");
            var definition = Definition(new SingleRowTypeConfig
            {
                ColumnsToCheckForAValue = "0",
                FieldMappings = new List<FieldMapping> { Field(0, "Code"), Field(1, "Note") }
            });

            Assert.Equal(new[] { "A1|x", "B2|" }, Convert(TextConnection(csv), definition));
        }

        [Fact]
        public void AMissingTabIsAnErrorOnlyWhenTheDefinitionAssertsATable()
        {
            var csv = Path.Combine(NewFolder(), "one.csv");
            File.WriteAllText(csv, "A1\n");
            // The named tab does not exist among the connection's files.
            var config = new SingleRowTypeConfig { SpecificTabToUse = "elsewhere.csv", FieldMappings = new List<FieldMapping> { Field(0, "Code") } };

            // Without AssertAnyTableExists the missing tab just gives no rows.
            Assert.Empty(Convert(TextConnection(csv), Definition(config)));

            config.AssertAnyTableExists = true;
            // With AssertAnyTableExists set on the same config, the missing tab throws
            // InvalidOperationException instead.
            Assert.Throws<InvalidOperationException>(() => Convert(TextConnection(csv), Definition(config)));
        }

        [Fact]
        public void TheHeaderRowAboveTheFirstDataRowNamesTheFields()
        {
            var csv = Path.Combine(NewFolder(), "named.csv");
            File.WriteAllText(csv, "Code;Name\nA1;Ann\n");
            // An empty tab before it leaves its rows where they are.
            var empty = Path.Combine(Path.GetDirectoryName(csv), "empty.csv");
            File.WriteAllText(empty, "");
            // A tab that ends before the first data row is read as far as it goes.
            var notes = Path.Combine(Path.GetDirectoryName(csv), "notes.csv");
            File.WriteAllText(notes, "not an item\n");
            // No FieldMappings are given; building the definition fills config.FieldMappings from
            // row 0 of the tab that has data.
            var config = new SingleRowTypeConfig { HeaderRow = 0, FirstDataRow = 1 };

            // The returned definition is not used: the assertion reads the mappings written into
            // the config passed in.
            SingleRowTypeDefinitionFactory.CreateDefinition(config, TextConnection(empty, csv, notes).GetDataProvider(), null);

            Assert.Equal(new[] { "Code", "Name" }, config.FieldMappings.Select(x => x.PropertyName));
        }

        [Fact]
        public void AFieldPathMustBeMadeOfPropertyNames()
        {
            var validator = new PathValidator();

            // "[]" marks a list segment and is accepted; an empty segment and a segment starting
            // with a digit are rejected.
            Assert.True(validator.ValidateFieldExpressionPath("Invoice.Lines[].Amount").IsSuccessful);
            Assert.False(validator.ValidateFieldExpressionPath("Invoice..Amount").IsSuccessful);
            Assert.False(validator.ValidateFieldExpressionPath("Invoice.1Amount").IsSuccessful);
        }
    }
}
