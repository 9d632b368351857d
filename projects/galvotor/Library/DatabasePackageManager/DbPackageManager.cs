/*
 * Exports database tables and views into one password-protected zip archive, with two entries for
 * each object. CreatePackage first registers a progress element for each table or view with
 * ManageProgress. It then opens an EncryptedZipHandler and calls HandleTable for each object that
 * has columns, skipping fully qualified names it has already handled. HandleTable writes every row
 * as a BinaryFormatter-serialized object array into a ".dat" entry, then writes a JSON ".info"
 * entry with the column metadata and the row count. PackageManagerId names the archive and is also
 * its password, so it must be set before CreatePackage if a known name is wanted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using galvotor.Library.Assemblies;
using galvotor.Library.BaseObjects;
using galvotor.Library.Converters;
using galvotor.Library.DatabasePackageManager.Objects;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.Encryption;

namespace galvotor.Library.DatabasePackageManager
{
    public class DbPackageManager
    {
        /// <summary>
        /// Null until the property is first read or set; the getter fills it lazily, so the id
        /// stays stable across later reads.
        /// </summary>
        private Guid? _packageManagerId;

        public Guid PackageManagerId
        {
            get
            {
                // Reading the property twice without setting it returns the same Guid both times,
                // because the first read stores it.
                if (_packageManagerId == null)
                {
                    _packageManagerId = Guid.NewGuid();

                }

                return _packageManagerId.Value;
            }
            set
            {
                _packageManagerId = value;
            }
        }
        /// <summary>
        /// Returns the archive file, named after PackageManagerId with no extension, inside
        /// location. Entries that are not DataProviderTableOrView are ignored, and dataProviders is
        /// enumerated twice, once for progress and once for writing.
        /// </summary>
        public FileInfo CreatePackage(DirectoryInfo location, IEnumerable<DataProviders.IDataProviderObject> dataProviders)
        {
            // The full list of progress elements is built before any work starts; these names must
            // match the ones later passed to StartingProgessElement.
            var progressElementsCollection = new List<ProgressElements>();
            foreach (var o in dataProviders)
            {
                if (!(o is DataProviderTableOrView)) continue;
                var table = (DataProviderTableOrView)o;
                var pe = new ProgressElements();
                pe.Name = CreateTableOrViewName(table);
                progressElementsCollection.Add(pe);
            }
            // ManageProgress is used through static members, so its progress state is shared
            // rather than held per instance.
            ManageProgress.ProgressElementsCollection = progressElementsCollection;
            FileInfo returnFile = null;
            EncryptedZipHandler packFile = null;
            try
            {
                ManageProgress.Start("Start packaging ...");
                if (!Directory.Exists(location.FullName))
                {
                    Directory.CreateDirectory(location.FullName);
                }

                // The id is fixed after its first read, so the file name and the password are the
                // same string.
                returnFile = new FileInfo(Path.Combine(location.FullName, PackageManagerId.ToString()));
                var password = PackageManagerId.ToString();
                var handledTables = new List<DataProviderTableOrView>();
                packFile = new EncryptedZipHandler(returnFile, password, false);
                foreach (var o in dataProviders)
                {
                    if (!(o is DataProviderTableOrView)) continue;
                    var table = (DataProviderTableOrView)o;
                    var tableOrViewName = CreateTableOrViewName(table);
                    ManageProgress.StartingProgessElement(tableOrViewName);
                    ManageProgress.SetCurrentAction("Prozessing " + tableOrViewName);
                    // Tables without columns, and any later object whose FullyQualifiedName was
                    // already handled, still get progress start and end calls but write no
                    // entries.
                    if (table.Columns != null && table.Columns.Any() && !handledTables.Where(x => x.FullyQualifiedName.Equals(table.FullyQualifiedName)).Any())
                    {
                        HandleTable(packFile, table);
                        handledTables.Add(table);
                    }
                    ManageProgress.EndedProgressElement(tableOrViewName);
                }
            }
            finally
            {
                // Also runs when an exception is thrown, so progress is ended and the archive is
                // closed; the exception still propagates and no file is returned.
                ManageProgress.End();
                packFile?.Close();
                packFile = null;
            }
            return returnFile;
        }

        /// <summary>
        /// For schema "dbo" and table "Orders" this gives "[dbo].[Orders]"; an empty or null schema
        /// name gives "[Orders]".
        /// </summary>
        string CreateTableOrViewName(DataProviderTableOrView table)
        {
            var schemaName = string.Empty;
            if (!String.IsNullOrEmpty(table.ParentSchema.Name))
            {
                schemaName = "[" + table.ParentSchema.Name + "].";
            }
            schemaName = schemaName + "[" + table.Name + "]";
            return schemaName;
        }
        void HandleTable(EncryptedZipHandler packFile, DataProviderTableOrView table)
        {
            var tableData = new TableOrViewDescriptor();
            tableData.Name = table.Name;
            tableData.FullyQualifiedName = table.FullyQualifiedName;
            tableData.TechnicalName = table.TechnicalName;
            tableData.IsTable = table is DataProviderTable;
            if (table.ParentSchema != null)
            {
                tableData.Schema = table.ParentSchema.Name;
            }
            foreach (var column in table.Columns)
            {
                ColumnDescriptor cd = new ColumnDescriptor();
                cd.Name = column.Name;
                cd.Ordinal = column.Ordinal;
                cd.TechnicalName = column.TechnicalName;
                // The column type is stored as a string from
                // AssemblyFunctions.GetFullyQualifiedName rather than as a Type object.
                cd.TypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(column.DataType);
                tableData.Columns.Add(cd);
            }
            // Entry names come from Schema and Name, so schema "dbo" and table "Orders" give
            // "dbo.Orders.dat" and "dbo.Orders.info".
            var fStream = packFile.AddFile(tableData.Schema + "." + tableData.Name + ".dat");
            var formatter = new BinaryFormatter();
            long recordCount;
            var length = tableData.Columns.Count();
            // One buffer is reused for every row, and values are read by position 0 to length-1,
            // so the reader's column order must match tableData.Columns.
            var d = new object[length];
            using (var dr = table.ParentSchema.Database.DataProvider.GetReader(table.ParentSchema.Database.DataProvider.GetSelectStatement(table, 0)))
            {
                recordCount = 0;
                while (dr.Read())
                {
                    for (var i = 0; i < length; i++)
                    {
                        d[i] = dr.GetValue(i);
                    }
                    // Each row is a separate object[] appended to the same stream, so reading it
                    // back means deserializing repeatedly, NumberOfRecords times.
                    formatter.Serialize(fStream, d);
                    recordCount++;
                }
            }

            // The data entry is flushed before NumberOfRecords is set and the .info entry is
            // written, so the stored count equals the rows serialized.
            packFile.FlushFileStream(fStream);
            tableData.NumberOfRecords = recordCount;

            fStream = packFile.AddFile(tableData.Schema + "." + tableData.Name + ".info");
            JsonConverter.Serialize(tableData, fStream);
            packFile.FlushFileStream(fStream);
        }

    }
}
