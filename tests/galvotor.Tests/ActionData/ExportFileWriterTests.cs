/*
 * Tests the export writers (delimited text, XML, JSON, export-object holders and Excel) by writing
 * the sample debtors and reading the result back. Each file-based test makes a new temp folder and
 * an AccountManagerFile holder with a file name. It writes through a writer, calls FlushAndClose,
 * then reads the file through ExportedFileStreamReader, passing the same folder and holder. The
 * export classes at the top carry the attributes that choose each written name and form. The Excel
 * tests build an in-memory ExcelPackage instead of using the action file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using galvotor.Library.Attributes.Excel;
using galvotor.Library.Attributes.Field;
using galvotor.Library.Attributes.Json;
using galvotor.Library.Attributes.Support;
using galvotor.Library.Attributes.Xml;
using galvotor.Library.BaseObjects;
using galvotor.Library.Export;
using galvotor.Library.FileHandlers;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.OffSite.Objects.ActionDataClasses.Files;
using galvotor.OffSite.Objects.ActionDataClasses.Helpers;
using Newtonsoft.Json.Linq;
using OfficeOpenXml;
using Xunit;

namespace galvotor.Tests.ActionData
{
    /// <summary>
    /// An export object as a plugin defines one: the attributes say how each field is written.
    /// </summary>
    [XmlNode(RootName = "Debtor")]
    public class DebtorExport
    {
        /// <summary>
        /// CanNotBeEmpty is what makes a record with an empty Code fail validation, so the text and
        /// JSON tests see WriteObject report ShouldSkip for it. XmlAttribute puts Code on the
        /// Debtor element rather than in a child.
        /// </summary>
        [FieldName("Code")]
        [XmlAttribute]
        [JsonElement]
        [CanNotBeEmpty]
        public string Code { get; set; }

        [FieldName("Name")]
        [XmlElement]
        [JsonElement]
        public string Name { get; set; }

        /// <summary>
        /// FieldName makes the property appear as "Limit" in headers, elements and JSON members.
        /// The tests expect 12.5m and 300m to be written as "12.5" and "300".
        /// </summary>
        [FieldName("Limit")]
        [XmlElement]
        [JsonElement]
        public decimal CreditLimit { get; set; }
    }

    /// <summary>
    /// Used only to check that a uint property is written by the XML writer (Count 7 gives "7").
    /// </summary>
    [XmlNode(RootName = "Stock")]
    public class StockExport
    {
        [FieldName("Count")]
        [XmlElement]
        public uint Count { get; set; }
    }

    /// <summary>
    /// The worksheet attribute has no name, so the sheet is expected to take the class name
    /// "StockSheetExport".
    /// </summary>
    [ExcelWorksheet]
    public class StockSheetExport
    {
        [FieldName("Count")]
        public uint Count { get; set; }
    }

    /// <summary>
    /// No XmlNode here: this type is written only by the JSON writer, where JsonList turns Debtors
    /// into an array of nested DebtorExport objects.
    /// </summary>
    public class DebtorGroupExport
    {
        [FieldName("Group")]
        [JsonElement]
        public string Group { get; set; }

        [FieldName("Region")]
        [JsonElement]
        public short Region { get; set; }

        [FieldName("Id")]
        [JsonElement]
        public Guid Id { get; set; }

        [FieldName("Debtors")]
        [JsonList]
        public List<DebtorExport> Debtors { get; set; }
    }

    /// <summary>
    /// The export writers: each writes its records into the action's file (one
    /// password-protected zip per action-data record under the export folder) and the file
    /// reads back through ExportedFileStreamReader.
    /// </summary>
    public class ExportFileWriterTests
    {
        /// <summary>
        /// The ampersand in "Anna &amp; Co" must come back unchanged from every format, including
        /// after XML parsing.
        /// </summary>
        static readonly DebtorExport[] Debtors =
        {
            new DebtorExport { Code = "D1", Name = "Anna & Co", CreditLimit = 12.5m },
            new DebtorExport { Code = "D2", Name = "Bert", CreditLimit = 300m },
        };

        /// <summary>
        /// A GUID-named folder per test keeps the runs apart, so AnExistingFileIsNotOverwritten
        /// starts without the file.
        /// </summary>
        static DirectoryInfo NewExportFolder()
        {
            var folder = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "galvotor-export-" + Guid.NewGuid().ToString("N")));
            folder.Create();
            return folder;
        }

        static IActionDataHolder<ActionDataFileClass> NewFile(string fileName)
        {
            IActionDataHolder<ActionDataFileClass> file = new AccountManagerFile();
            file.Data.FileName = fileName;
            return file;
        }

        /// <summary>
        /// The reader must get the same folder and holder the writer used to find the written file;
        /// it is disposed before the text is returned.
        /// </summary>
        static string ReadBack(DirectoryInfo folder, IActionDataHolder<ActionDataFileClass> file)
        {
            using (var reader = new ExportedFileStreamReader(folder, file))
            {
                return reader.Reader.ReadToEnd();
            }
        }

        [Fact]
        public void TheTextWriterWritesADelimitedFileWithAHeader()
        {
            var folder = NewExportFolder();
            var file = NewFile("debtors.csv");
            var handler = new AttributeHandler();
            // Delimiter and LineSeparator are set explicitly so the expected string is exact and
            // does not depend on the platform's newline.
            var writer = new ExportTextFileWriter(folder, ref file) { Delimiter = ";", LineSeparator = "\n" };
            writer.WriteHeaderFromPropertyNames<DebtorExport>(true, handler);
            foreach (var debtor in Debtors)
            {
                writer.WriteObject(debtor, handler);
            }
            // A record that fails its validation (empty code) is skipped.
            var result = writer.WriteObject(new DebtorExport { Code = "", Name = "nobody" }, handler);
            writer.FlushAndClose();

            // The skipped record adds no line: the expected text has the header plus two rows,
            // each ending in the separator, e.g. D1 gives "D1;Anna & Co;12.5\n".
            Assert.True(result.ShouldSkip());
            Assert.Equal("Code;Name;Limit\nD1;Anna & Co;12.5\nD2;Bert;300\n", ReadBack(folder, file));
        }

        [Fact]
        public void TheXmlWriterWritesAttributesAndElements()
        {
            var folder = NewExportFolder();
            var file = NewFile("debtors.xml");
            var handler = new AttributeHandler();
            var writer = new ExportXmlFileWriter();
            writer.OpenFromAction(folder, file, false);
            // The Debtors element wraps the records so the document has a single root holding one
            // Debtor element per record, as XmlNode's RootName names it.
            writer.WriteStartElement("Debtors");
            foreach (var debtor in Debtors)
            {
                writer.WriteObject(debtor, handler);
            }
            writer.WriteEndElement();
            writer.FlushAndClose();

            var debtors = XDocument.Parse(ReadBack(folder, file)).Root.Elements("Debtor").ToList();
            Assert.Equal(new[] { "D1", "D2" }, debtors.Select(d => (string)d.Attribute("Code")));
            Assert.Equal(new[] { "Anna & Co", "Bert" }, debtors.Select(d => (string)d.Element("Name")));
            Assert.Equal(new[] { "12.5", "300" }, debtors.Select(d => (string)d.Element("Limit")));
        }

        [Fact]
        public void TheXmlWriterWritesAnUnsignedNumber()
        {
            var folder = NewExportFolder();
            var file = NewFile("stock.xml");
            var writer = new ExportXmlFileWriter();
            writer.OpenFromAction(folder, file, false);
            // Without a wrapping element, the Stock element itself is the document root, hence
            // Root.Element("Count").
            writer.WriteObject(new StockExport { Count = 7 }, new AttributeHandler());
            writer.FlushAndClose();

            Assert.Equal("7", (string)XDocument.Parse(ReadBack(folder, file)).Root.Element("Count"));
        }

        [Fact]
        public void TheJsonWriterWritesAnArrayOfObjectsWithNestedLists()
        {
            var folder = NewExportFolder();
            var file = NewFile("debtors.json");
            var handler = new AttributeHandler();
            var id = Guid.NewGuid();
            // With WriteAsArrayOfObjects and the name "Groups", the test expects a top-level
            // object whose "Groups" member is an array of the written records.
            var writer = new ExportJsonFileWriter(folder, file) { WriteAsArrayOfObjects = true, WriteAsArrayOfObjectsName = "Groups" };
            // A record that fails its validation (empty code) is skipped.
            Assert.True(writer.WriteObject(new DebtorExport { Code = "", Name = "nobody" }, handler).ShouldSkip());
            // The rejected DebtorExport above leaves no entry, so Single() at the read finds only
            // this group; a skip would otherwise make it fail.
            writer.WriteObject(new DebtorGroupExport { Group = "North", Region = 3, Id = id, Debtors = Debtors.ToList() }, handler);
            writer.FlushAndClose();

            var group = (JObject)JObject.Parse(ReadBack(folder, file))["Groups"].Single();
            Assert.Equal("North", (string)group["Group"]);
            Assert.Equal(3, (short)group["Region"]);
            Assert.Equal(id, (Guid)group["Id"]);
            Assert.Equal(new[] { "D1", "D2" }, group["Debtors"].Select(d => (string)d["Code"]));
            Assert.Equal(12.5m, (decimal)group["Debtors"][0]["Limit"]);
        }

        [Fact]
        public void TheObjectWriterWritesExportObjectHoldersThatReadBackAsObjects()
        {
            var folder = NewExportFolder();
            var file = NewFile("debtors.eoh");
            // Unlike the other writers, this one is typed to the record class and takes no
            // AttributeHandler.
            var writer = new ExportObjectFileWriter<DebtorExport>(folder, ref file);
            foreach (var debtor in Debtors)
            {
                writer.WriteObject(debtor);
            }
            writer.FlushAndClose();

            var read = new List<DebtorExport>();
            using (var reader = new ExportedFileStreamReader(folder, file))
            using (var xml = XmlReader.Create(reader.FileStream))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(ExportObjectHolder));
                // The reader is moved to the first holder element. Each Deserialize call consumes
                // one whole element, and the loop stops at the first node that is not another
                // ExportObjectHolder element.
                xml.ReadToFollowing("ExportObjectHolder");
                while (xml.NodeType == XmlNodeType.Element && xml.Name == "ExportObjectHolder")
                {
                    // The holder's D member carries the record as JSON, which is turned back into
                    // a DebtorExport.
                    read.Add(JsonObjectHandler.DeserializeFromJson<DebtorExport>(((ExportObjectHolder)serializer.Deserialize(xml)).D));
                }
            }

            Assert.Equal(new[] { "Anna & Co", "Bert" }, read.Select(d => d.Name));
            Assert.Equal(new[] { 12.5m, 300m }, read.Select(d => d.CreditLimit));
        }

        [Fact]
        public void TheExcelWriterWritesAWorksheetTable()
        {
            var path = Path.Combine(NewExportFolder().FullName, "debtors.xlsx");
            using (var package = new ExcelPackage())
            {
                // DebtorExport has no worksheet attribute, so the sheet is expected to be
                // "Sheet_1", with a header row of field names and one row per record.
                new ExportExcelFileWriter().AddWorksheetTable(package, Debtors);
                package.SaveAs(new FileInfo(path));
            }

            using (var package = new ExcelPackage(new FileInfo(path)))
            {
                var sheet = package.Workbook.Worksheets.Single();
                Assert.Equal("Sheet_1", sheet.Name);
                Assert.Equal(new object[] { "Code", "Name", "Limit" }, new[] { sheet.Cells[1, 1].Value, sheet.Cells[1, 2].Value, sheet.Cells[1, 3].Value });
                Assert.Equal("Anna & Co", sheet.Cells[2, 2].Value);
                // Cell (3,3) is Bert's Limit; it is compared as a double because the numeric type
                // read back from the saved file need not be decimal.
                Assert.Equal(300d, Convert.ToDouble(sheet.Cells[3, 3].Value));
            }
        }

        [Fact]
        public void AWorksheetAttributeWithoutANameNamesTheSheetAfterTheClass()
        {
            using (var package = new ExcelPackage())
            {
                new ExportExcelFileWriter().AddWorksheetTable(package, new[] { new StockSheetExport { Count = 3 } });
                Assert.Equal(nameof(StockSheetExport), package.Workbook.Worksheets.Single().Name);
            }
        }

        [Fact]
        public void AnExistingFileIsNotOverwritten()
        {
            var folder = NewExportFolder();
            var file = NewFile("debtors.csv");
            // The first writer creates and closes an empty debtors.csv; constructing a second
            // writer for the same holder and folder must then throw.
            new ExportTextFileWriter(folder, ref file).FlushAndClose();

            var error = Assert.Throws<Exception>(() => new ExportTextFileWriter(folder, ref file));
            Assert.Contains("should not be overwritten", error.Message);
        }
    }
}
