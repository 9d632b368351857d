/*
 * Drives XmlDocumentDataReader over small XML and JSON files written to fresh temp folders. Each
 * test describes its file with an XmlFileDefinition: a search path, an optional record-name
 * filter, and fields given as path, name, converter and path type. It then initializes a reader
 * with that definition and drains it into rows. The tests cover path types, converters, missing
 * nodes, MaxRows and saved copies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using galvotor.Library.DataReaders.Xml.Generic;
using Xunit;
using Converter = galvotor.Library.DataReaders.Xml.Generic.XmlFieldDefinition.XmlNodeValueConverterTypeEnum;
using PathType = galvotor.Library.DataReaders.Xml.Generic.XmlFieldDefinition.XmlFieldPathTypeEnum;

namespace galvotor.Tests.DataProviders
{
    public class XmlDocumentDataReaderTests
    {
        private static IDataReader CreateReader(XmlFileDefinition definition)
        {
            var reader = new XmlDocumentDataReader();
            reader.InitXmlDocumentDataReader(definition);
            return reader;
        }

        /// <summary>
        /// Drains the reader into one array per record, sized by FieldCount, so values keep the
        /// order in which the fields were added.
        /// </summary>
        private static List<object[]> ReadAll(IDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }
            return rows;
        }

        [Fact]
        public void ReadsTheRecordsOfAnXmlFileThroughTheFieldPathsAndConverters()
        {
            var file = Path.Combine(TestFiles.NewFolder("xml"), "orders.xml");
            File.WriteAllText(file, "<export><orders>"
                + "<order id=\"7\"><customer><name>Ann</name></customer><total>10.50</total><date>2024-03-01</date>"
                + "<lines><line><sku>A</sku><qty>2</qty></line><line><sku>B</sku><qty>5</qty></line></lines></order>"
                + "<note>skipped</note>"
                + "<order id=\"8\"><customer><name>Bob</name></customer></order>"
                + "</orders></export>");
            // Records are the children of export/orders, and the name match keeps only order
            // elements, so the note between the two orders gives no row.
            var definition = new XmlFileDefinition { SourceFile = file, SearchPathList = "export/orders",
                RecordNameMatchRequired = true, RecordNameMatchRequiredValue = "order" };
            definition.AddField("@id", "Id");
            definition.AddField("customer/name", "Name");
            definition.AddField("total", "Total", Converter.DecimalConverter);
            definition.AddField("date", "Date", Converter.DateTimeConverter);
            // ArrayElementByCriteria reads qty under the child of lines that matches the
            // criterion. sku='B' selects the second line, so QtyB is the integer 5; sku!=null()
            // selects the first line with a sku ("2"), and sku!='A' the B line ("5").
            definition.AddField("lines[sku='B']/qty", "QtyB", Converter.IntConverter, PathType.ArrayElementByCriteria);
            // RealXPath takes the path as XPath under the record, naming the line element itself.
            definition.AddField("lines/line[sku='A']/qty", "QtyA", Converter.None, PathType.RealXPath);
            definition.AddField("lines[sku!=null()]/qty", "QtyFirst", Converter.None, PathType.ArrayElementByCriteria);
            definition.AddField("lines[sku!='A']/qty", "QtyNotA", Converter.None, PathType.ArrayElementByCriteria);

            using (var reader = CreateReader(definition))
            {
                // Type and ordinal are known before the first Read: Total, the third field added,
                // is decimal through its converter, and Date, the fourth, has ordinal 3.
                Assert.Equal(typeof(decimal), reader.GetFieldType(2));
                Assert.Equal(3, reader.GetOrdinal("Date"));
                var rows = ReadAll(reader);

                Assert.Equal(2, rows.Count);
                Assert.Equal(new object[] { "7", "Ann", 10.50m, new DateTime(2024, 3, 1), 5, "2", "2", "5" }, rows[0]);
                // Order 8 lacks every node but id and name, so those fields read as null whatever
                // their converter.
                Assert.Equal(new object[] { "8", "Bob", null, null, null, null, null, null }, rows[1]);
            }
        }

        [Fact]
        public void ReadsJsonObjectsAsRecordsUpToMaxRows()
        {
            var file = Path.Combine(TestFiles.NewFolder("json"), "items.json");
            // Three JSON objects follow one another without an enclosing array, and MaxRows 2
            // stops after Bob.
            File.WriteAllText(file, "{\"id\":1,\"name\":\"Ann\"},{\"id\":2,\"name\":\"Bob\"},{\"id\":3,\"name\":\"Cy\"}");
            var definition = new XmlFileDefinition { SourceFile = file, FileType = XmlFileDefinition.XmlFileTypeEnum.XmlJson,
                SearchPathList = XmlFileDefinition.XmlNodeName_list };
            definition.AddField("id", "Id", Converter.IntConverter);
            definition.AddField("name", "Name");
            var reader = new XmlDocumentDataReader { MaxRows = 2 };
            reader.InitXmlDocumentDataReader(definition);

            var rows = ReadAll(reader);

            Assert.Equal(new[] { new object[] { 1, "Ann" }, new object[] { 2, "Bob" } }, rows);
        }

        [Fact]
        public void RecordsOfAnotherNameDoNotCountTowardsMaxRows()
        {
            var file = Path.Combine(TestFiles.NewFolder("xml"), "mixed.xml");
            // The note elements sit between orders 1 and 2: had they counted towards MaxRows 2,
            // only order 1 would come back.
            File.WriteAllText(file, "<list><order><id>1</id></order><note/><note/><order><id>2</id></order><order><id>3</id></order></list>");
            var definition = new XmlFileDefinition { SourceFile = file, SearchPathList = "list",
                RecordNameMatchRequired = true, RecordNameMatchRequiredValue = "order" };
            definition.AddField("id", "Id");
            var reader = new XmlDocumentDataReader { MaxRows = 2 };
            reader.InitXmlDocumentDataReader(definition);

            Assert.Equal(new[] { new object[] { "1" }, new object[] { "2" } }, ReadAll(reader));
        }

        [Fact]
        public void AJsonFileIsReadAndCopiedWhenSavingCopiesIsOnUnderAnEnglishCulture()
        {
            var folder = TestFiles.NewFolder("json");
            var file = Path.Combine(folder, "items.json");
            File.WriteAllText(file, "{\"id\":1}");
            var definition = new XmlFileDefinition { SourceFile = file, FileType = XmlFileDefinition.XmlFileTypeEnum.XmlJson,
                SearchPathList = XmlFileDefinition.XmlNodeName_list, EnableSaveCopyDownloadFiles = true };
            definition.AddField("id", "Id", Converter.IntConverter);
            // The culture is changed only for the read and restored in finally, so a failing
            // assertion leaves no en-US culture behind for later tests.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal(new[] { new object[] { 1 } }, ReadAll(CreateReader(definition)));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            // The folder held only items.json, so a second file means the read saved one copy
            // beside it.
            Assert.Equal(2, Directory.GetFiles(folder).Length);
        }
    }
}
