using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;

using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.Btrieve.Helpers;
using galvotor.Library.DataProviders.Btrieve.Objects;

namespace galvotor.Library.DataProviders.Btrieve
{
	/// <summary>
	/// Reads Btrieve data files through the Btrieve engine (wbtrv32.dll): the connection string holds
	/// the data directory (BtrieveConnectionObject), a query names a file and the fields to cut from
	/// its records (see BtrieveDataReader).
	/// </summary>
	public class BtrieveDataProvider : BaseDataProvider, IDataProvider, IConnectionStringBuilderProvider
	{
		string _ConnectionString = string.Empty;
		int _CommandTimeout = 100;

		public BtrieveDataProvider()
		{ }

		public string ConnectionString
		{
			get { return _ConnectionString; }
			set { _ConnectionString = value; }
		}

		public int CommandTimeout
		{
			get { return _CommandTimeout; }
			set { _CommandTimeout = value; }
		}

		public DbConnectionStringBuilder CreateConnectionStringBuilder()
		{
			return new BtrieveConnectionStringBuilder();
		}

		/// <summary>
		/// The settings of the current connection string.
		/// </summary>
		public BtrieveConnectionObject GetConnectionObject()
		{
			var builder = new BtrieveConnectionStringBuilder();
			builder.ConnectionString = _ConnectionString;
			return builder.GetConnectionObject();
		}

		public IDataReader GetReader(string commandText)
		{
			return new BtrieveDataReader(GetConnectionObject(), commandText);
		}

		/// <summary>
		/// Btrieve queries take no parameters; the command is read as it is.
		/// </summary>
		public IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
		{
			return GetReader(commandText);
		}

		public IDataReader GetReader(IDataProviderTableOrView tableOrView)
		{
			return GetReader(GetSelectStatement(tableOrView, 0));
		}

		/// <summary>
		/// One database: the data directory.
		/// </summary>
		public IEnumerable<IDataProviderDatabase> GetDatabases()
		{
			return new List<IDataProviderDatabase>()
			{
				new BtrieveDataProviderDatabase() { Name = GetConnectionObject().DataDirectory, DataProvider = this }
			};
		}

		/// <summary>
		/// SELECT [TOP n] field, field ... FROM file, each field written as name|type|start|size; a
		/// table without a query of its own selects *.
		/// </summary>
		public string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
		{
			string top = maxItems > 0 ? string.Format("TOP {0} ", maxItems) : string.Empty;
			string fields = "*";
			var btrieveTable = item as BtrieveDataProviderTable;
			if (btrieveTable?.SourceFile?.Query?.QueryFields != null)
			{
				fields = string.Join("," + Environment.NewLine, btrieveTable.SourceFile.Query.QueryFields.Select(f => string.Format("{0}|{1}|{2}|{3}", f.ColumnName, f.FieldTypeName, f.FieldStart, f.FieldSize)));
			}
			return "SELECT " + top + fields + " FROM " + item.FullyQualifiedName;
		}

		/// <summary>
		/// Opens the first file of the data directory through the engine and reads its first record.
		/// </summary>
		public IDataProviderTestConnectionResponse TestConnection()
		{
			try
			{
				BtrieveConnectionObject connectionObject = GetConnectionObject();
				string fileName = Directory.EnumerateFiles(connectionObject.DataDirectory).FirstOrDefault();
				if (fileName == null)
				{
					throw new FileNotFoundException("The data directory holds no file: " + connectionObject.DataDirectory);
				}

				var query = new BtrieveQuery()
				{
					From = Path.GetFileName(fileName),
					QueryFields = new List<BtrieveQueryField>() { new BtrieveQueryField(DataTypeConversionHelper.BtrieveQueryFieldTypeIndex, "RecordIndex", 1, 0) },
					MaxRows = 1
				};
				using (var file = new BtrieveFile())
				{
					file.Open(connectionObject, query);
					file.Read();
				}
				return new DataProviderTestConnectionResponse(true, string.Empty, null);
			}
			catch (Exception ex)
			{
				return new DataProviderTestConnectionResponse(ex);
			}
		}
	}
}
