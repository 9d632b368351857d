using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;

using galvotor.Library.DataProviders.Btrieve.Objects;
using static galvotor.Library.Extensions.StringExtensions;
using galvotor.Library.Extensions;

namespace galvotor.Library.DataProviders.Btrieve.Helpers
{
	/// <summary>
	/// Provides an IDataReader interface over the records of a Btrieve file
	/// </summary>
	public class BtrieveDataReader : IDataReader
	{
		BtrieveFile _file;
		DataTable _SchemaTable;
		/// <summary>
		/// The order matters: GetDataset reads the field list from the opened file's query, so the
		/// file must be opened before the schema table is built.
		/// </summary>
		public BtrieveDataReader(BtrieveConnectionObject connectionObject, string commandText)
		{
			//Fills the .MaxRows and .QueryFields properties
			BtrieveQuery q = this.PrepareQuery(commandText);

			_file = new BtrieveFile();
			_file.Open(connectionObject, q);

			_SchemaTable = this.GetDataset();
		}

		BtrieveQuery PrepareQuery(string commandText)
		{
			// Matches one run of word characters or hyphens with whitespace on both sides, so a
			// name at the very start or end of the text needs surrounding blanks to match.
			string _NameBo = @"(\s+)" + @"(?<NameBo>[\w-]+)" + @"(\s+)";

			int maxRows;

			// Optional pair of empty delimiters such as "[]" or "''"; only the pair is matched,
			// not a name enclosed in them.
			string _NameDelimiter = @"(\[\]|\`\`|""\""|'')?";
			string _NameSeperator = @"\.";

			Match matchSQLStatement;
			BtrieveQuery query;
			string tableName = null;

			// -1 means no row limit; it stays so unless the pattern's first group matched.
			maxRows = -1;

			// Group numbers used below (1, 2, 3, 8, 10, 12, 15, 16) are positional and shift if
			// any group is added or removed before them.
			string SqlStatement = @"^(((" + _NameDelimiter + _NameBo + _NameDelimiter + _NameSeperator + _NameDelimiter + _NameBo + _NameDelimiter + @")|(" + _NameDelimiter + _NameBo + _NameDelimiter + @"))[\s]+)*(" + _NameDelimiter + _NameBo + @"(\.)" + _NameBo + _NameDelimiter + @")(([\s]+)" + _NameBo + _NameDelimiter + @")?(([\s]+)" + _NameBo + _NameDelimiter + @")?(\s*,\s*" + _NameDelimiter + @"==)*(\s*=\s*" + _NameDelimiter + @"key_Bo" + _NameDelimiter + @")*(([\s]+)" + _NameBo + _NameDelimiter + @")?(([\s]+)" + @"(?!(GROUP[\s]+BY|ORDER[\s]+BY|FROM|WHERE|HAVING|UNION)\b)" + _NameBo + _NameDelimiter + @")?(\s*,\s*" + _NameDelimiter + _NameBo + _NameDelimiter + @")*";

			try
			{
				// A two-second timeout stops a costly match from blocking; on timeout a
				// SyntaxErrorException is thrown instead of RegexMatchTimeoutException.
				matchSQLStatement = Regex.Match(commandText, SqlStatement, RegexOptions.None, new TimeSpan(0, 0, 2));
			}
			catch (RegexMatchTimeoutException ex)
			{
				throw new System.Data.SyntaxErrorException("Argument is out of range:" + commandText + Environment.NewLine + "Additional info: " + ex.ToString());
			}
			query = new BtrieveQuery();
			if (matchSQLStatement.Success)
			{
				// Group 8 supplies the table name, and later the file name or path opened by
				// BtrieveFile.
				tableName = matchSQLStatement.Groups[8].Value;
				query.From = tableName;
				if (matchSQLStatement.Groups[1].Success)
				{
					// Int32.Parse throws a FormatException or OverflowException if group 2 is not
					// a whole number that fits in an int.
					maxRows = Int32.Parse(matchSQLStatement.Groups[2].Value);
				}

				// A field list starting with "*" yields one field named "1" covering 6000 bytes
				// from offset 0 instead of named fields.
				if (matchSQLStatement.Groups[3].Value.StartsWith("*"))
				{
					query.QueryFields = new List<BtrieveQueryField>();
					query.QueryFields.Add(new BtrieveQueryField("1", "1", 0, 6000));
				}
				else
				{
					query.QueryFields = new List<BtrieveQueryField>();
					// Each comma-separated entry may hold several field definitions, one per line.
					foreach (string fieldNameAlias in matchSQLStatement.Groups[3].Value.Split(new char[] { ',' }))
					{
						string fieldName;
						string fieldNameAlt;
						int fieldStart;
						int fieldSize;

						// Entries that are empty, blank or only quotes are skipped.
						if (string.IsNullOrWhiteSpace(fieldNameAlias.Trim().Trim(new char[] { '"' })) == false)
						{
							// Splitting on both CR and LF leaves empty pieces between them, which
							// the blank check below discards.
							foreach (string x1 in fieldNameAlias.Split(Environment.NewLine.ToCharArray()))
							{
								if (string.IsNullOrWhiteSpace(x1) == false)
								{
									// Each line must be "name|alias|start|size", e.g.
									// "CUSTNO|Customer|0|8" reads 8 bytes from offset 0 into
									// column "Customer". Fewer than four parts throws
									// IndexOutOfRangeException; non-numeric start or size throws
									// FormatException.
									string[] x2 = x1.Split(new char[] { '|' });
									fieldName = x2[0].Trim();
									fieldNameAlt = x2[1].Trim();
									fieldStart = Int32.Parse(x2[2].Trim());
									fieldSize = Int32.Parse(x2[3].Trim());
									// The alias becomes the column name and the first part is
									// passed as the field name.
									query.QueryFields.Add(new BtrieveQueryField(fieldNameAlt, fieldName, fieldStart, fieldSize));
								}
							}
						}
					}
				}

				if (matchSQLStatement.Groups[10].Success == true)
				{
					// Any expression capture throws, so a command that fills group 10 with
					// captures cannot run.
					for (int ix = 0; ix < matchSQLStatement.Groups[12].Captures.Count; ix++)
					{
						string fieldExpressionValue = matchSQLStatement.Groups[16].Captures[ix].Value.ToString();
						string fieldExpressionAlias = matchSQLStatement.Groups[15].Captures[ix].Value.ToString();
						throw new NotImplementedException("CASTING TO BtrieveQueryField needed for: '" + fieldExpressionAlias + "'");
					}
				}
			}
			else
			{
				// Text the pattern does not match is rejected, and the message includes both the
				// command and the pattern.
				throw new System.Data.SyntaxErrorException("Uncomprehensible:" + commandText + Environment.NewLine + "Regex:" + Environment.NewLine + SqlStatement);
			}

			query.MaxRows = maxRows;

			// Only a leading "[" is removed, together with the last character.
			if (tableName.StartsWith("["))
			{
				tableName = tableName.Substring(1, tableName.Length - 1);
			}
			// Set again here so From holds the stripped name and not the raw one stored above.
			query.From = tableName;

			return query;
		}

		/// <summary>
		/// Builds the schema table for the fields of the query, using the
		/// Btrieve<->.NET datatype mapping.
		/// This is the only central place where to get the datatypes
		/// right.
		/// </summary>
		/// <returns>A .NET DataTable containing the schema table</returns>
		public DataTable GetDataset()
		{
			DataRow dr;
			DataTable schemaTable = new DataTable("SchemaTable");
			// Invariant culture keeps the table's sorting and comparisons independent of the
			// machine's locale.
			schemaTable.Locale = System.Globalization.CultureInfo.InvariantCulture;

			Type dataType;
			DataColumn sColumnName = new DataColumn(System.Data.Common.SchemaTableColumn.ColumnName, typeof(System.String));
			DataColumn sColOrdinal = new DataColumn(System.Data.Common.SchemaTableColumn.ColumnOrdinal, typeof(System.Int32));
			DataColumn sColSize = new DataColumn(System.Data.Common.SchemaTableColumn.ColumnSize, typeof(System.Int32));
			DataColumn sColNumPrec = new DataColumn(System.Data.Common.SchemaTableColumn.NumericPrecision, typeof(System.Int16));
			DataColumn sColNumScale = new DataColumn(System.Data.Common.SchemaTableColumn.NumericScale, typeof(System.Int16));
			DataColumn sColType = new DataColumn(System.Data.Common.SchemaTableColumn.DataType, typeof(System.Type));
			DataColumn sProviderType = new DataColumn(System.Data.Common.SchemaTableOptionalColumn.ProviderSpecificDataType, typeof(System.Type));
			DataColumn sNonVersionedProviderType = new DataColumn(System.Data.Common.SchemaTableColumn.NonVersionedProviderType, typeof(System.Int32));
			DataColumn sColProviderType = new DataColumn(System.Data.Common.SchemaTableColumn.ProviderType, typeof(System.Int32));
			DataColumn sIsLong = new DataColumn(System.Data.Common.SchemaTableColumn.IsLong, typeof(System.Boolean));
			DataColumn sColAllowDBNull = new DataColumn(System.Data.Common.SchemaTableColumn.AllowDBNull, typeof(System.Boolean));
			DataColumn sReadOnly = new DataColumn(System.Data.Common.SchemaTableOptionalColumn.IsReadOnly, typeof(System.Boolean));
			DataColumn sRowVersion = new DataColumn(System.Data.Common.SchemaTableOptionalColumn.IsRowVersion, typeof(System.Boolean));
			DataColumn sIsUnique = new DataColumn(System.Data.Common.SchemaTableColumn.IsUnique, typeof(System.Boolean));
			DataColumn sColIsKeyColumn = new DataColumn(System.Data.Common.SchemaTableColumn.IsKey, typeof(System.Boolean));
			DataColumn sIsAutoIncrement = new DataColumn(System.Data.Common.SchemaTableOptionalColumn.IsAutoIncrement, typeof(System.Boolean));
			DataColumn sIsHidden = new DataColumn(System.Data.Common.SchemaTableOptionalColumn.IsHidden, typeof(System.Boolean));
			DataColumn sBaseCatalog = new DataColumn(System.Data.Common.SchemaTableOptionalColumn.BaseCatalogName, typeof(System.String));
			DataColumn sBaseColSchema = new DataColumn(System.Data.Common.SchemaTableColumn.BaseSchemaName, typeof(System.String));
			DataColumn sBaseTableName = new DataColumn(System.Data.Common.SchemaTableColumn.BaseTableName, typeof(System.String));
			DataColumn sBaseColumnName = new DataColumn(System.Data.Common.SchemaTableColumn.BaseColumnName, typeof(System.String));
			DataColumn sBaseServerName = new DataColumn(System.Data.Common.SchemaTableOptionalColumn.BaseServerName, typeof(System.String));
			DataColumn sIsAliased = new DataColumn(System.Data.Common.SchemaTableColumn.IsAliased, typeof(System.Boolean));
			DataColumn sIsExpression = new DataColumn(System.Data.Common.SchemaTableColumn.IsExpression, typeof(System.Boolean));
			DataColumn sIsIdentity = new DataColumn("IsIdentity", typeof(System.Boolean));
			DataColumn sTypeName = new DataColumn("DataTypeName", typeof(System.String));
			DataColumn sTypeFullName = new DataColumn("DataTypeFullName", typeof(System.String));
			DataColumn sIsFixedLength = new DataColumn("IsFixedLength", typeof(System.Boolean));
			DataColumn sBaseTypeName = new DataColumn("BaseDataTypeName", typeof(System.String));

			// Defaults apply to rows whose cell is never set; every row below sets the ordinal
			// explicitly.
			sColOrdinal.DefaultValue = 0;
			sIsLong.DefaultValue = false;

			// The order of Add decides the column positions in the schema table that consumers
			// see.
			DataColumnCollection c = schemaTable.Columns;
			c.Add(sColumnName);
			c.Add(sColOrdinal);
			c.Add(sColSize);
			c.Add(sColNumPrec);
			c.Add(sColNumScale);
			c.Add(sIsUnique);
			c.Add(sColIsKeyColumn);
			c.Add(sBaseServerName);
			c.Add(sBaseCatalog);
			c.Add(sBaseColumnName);
			c.Add(sBaseColSchema);
			c.Add(sBaseTableName);
			c.Add(sColType);
			c.Add(sColAllowDBNull);
			c.Add(sColProviderType);
			c.Add(sIsAliased);
			c.Add(sIsExpression);
			c.Add(sIsIdentity);
			c.Add(sIsAutoIncrement);
			c.Add(sRowVersion);
			c.Add(sIsHidden);
			c.Add(sIsLong);
			c.Add(sReadOnly);
			c.Add(sProviderType);
			c.Add(sTypeName);
			c.Add(sTypeFullName);
			c.Add(sNonVersionedProviderType);
			c.Add(sIsFixedLength);
			c.Add(sBaseTypeName);

			// Sized to the field count, the number of rows added below.
			schemaTable.MinimumCapacity = this._file.Query.QueryFields.Count;

			int k = 0;
			foreach (BtrieveQueryField queryField in this._file.Query.QueryFields)
			{
				string columnName = queryField.ColumnName;
				string fieldTypeName = queryField.FieldTypeName;
				dataType = null;
				dr = schemaTable.NewRow();

				// The mapping from field type to .NET type is done only here; GetFieldType and
				// FieldCount read from this table.
				dataType = DataTypeConversionHelper.GetSystemTypeFromType(queryField.FieldType);
				dr[sColType] = dataType;
				dr[sBaseTypeName] = fieldTypeName;
				dr[sColumnName] = columnName;
				// Ordinals follow the order of QueryFields, which is also the order of the file
				// definition's fields, so reader indexes match record fields.
				dr[sColOrdinal] = k;
				dr[sTypeName] = dataType.Name;

				if (dataType == typeof(System.String))
				{
					// Strings and byte arrays report Int32.MaxValue as their size instead of the
					// declared byte length; other types leave ColumnSize unset.
					dr[sColSize] = System.Int32.MaxValue;
				}

				if (dataType == typeof(byte[]))
				{
					dr[sColSize] = System.Int32.MaxValue;
				}

				schemaTable.Rows.Add(dr);
				// Rows are committed so the table has no pending changes.
				dr.AcceptChanges();
				k++;
			}
			return schemaTable;
		}

		#region IDataReader Members

		/// <summary>
		/// Gets the value of the specified column as a boolean.
		/// </summary>
		/// <remarks>
		/// <para>You must call <see cref="Read"/> before calling this method.</para>
		/// </remarks>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <returns>
		/// <para>The value of the column.</para>
		/// </returns>
		/// <exception cref="InvalidCastException">
		/// <para>The specified cast is not valid.</para>
		/// </exception>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public bool GetBoolean(int i)
		{
			return _file.Btrieve.GetBoolean(i);
		}

		/// <summary>
		/// Returns the value of the specified column as a byte.
		/// </summary>
		/// <remarks>
		/// <para>This method is unsupported</para>
		/// </remarks>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		public byte GetByte(int i)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Copies bytes of the specified column of the current record into the
		/// buffer, or returns the column's length in bytes.
		/// </summary>
		/// <remarks>
		/// <para>When <paramref name="buffer"/> is null, no data is copied and the field length is returned.</para>
		/// </remarks>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <param name="fieldOffset">
		/// The offset within the field from which to start the data read.
		/// </param>
		/// <param name="buffer">
		/// The array in which to read the data.
		/// </param>
		/// <param name="bufferoffset">
		/// The offset within the buffer to start the read operation.
		/// </param>
		/// <param name="length">
		/// The maximum number of bytes to read.
		/// </param>
		/// <returns>
		/// <para>A <see cref="long"/> value representing the length of the
		/// field in bytes, or the number of bytes copied when a buffer is given.</para>
		/// </returns>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public long GetBytes(int i, long fieldOffset, Byte[] buffer,
		   int bufferoffset, int length)
		{
			// Without a buffer only the field's byte length is returned.
			byte[] data = _file.CurrentRecord.Fields[i].FieldValueBytes;
			long offset = data.Length;
			if (buffer == null)
				return offset;
			long count = Math.Min(length, offset - fieldOffset);
			if (count <= 0)
				return 0;
			Array.Copy(data, fieldOffset, buffer, bufferoffset, count);
			return count;
		}

		/// <summary>
		/// Returns the value of the specified column as a single character.
		/// </summary>
		/// <remarks>
		/// <para>This method is unsupported</para>
		/// </remarks>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		public char GetChar(int i)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Reads a stream of characters from the specified column.
		/// </summary>
		/// <remarks>
		/// <para>This method is unsupported</para>
		/// </remarks>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <param name="fieldoffset">
		/// The offset within the string or array field from which to start the data read.
		/// </param>
		/// <param name="buffer">
		/// The array in which to transfer character data.
		/// </param>
		/// <param name="bufferoffset">
		/// The offset within the buffer to start the copy operation.
		/// </param>
		/// <param name="length">
		/// The number of characters to copy into buffer.
		/// </param>
		public long GetChars(int i, long fieldoffset, Char[] buffer,
		   int bufferoffset, int length)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns a new <see cref="System.Data.IDataReader"/> for the column
		/// ordinal.
		/// </summary>
		/// <remarks>
		/// <para>This method is unsupported.</para>
		/// </remarks>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		public IDataReader GetData(int i)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Gets the data type information for the specified field.
		/// </summary>
		/// <remarks>
		/// <para>This method is unsupported.</para>
		/// </remarks>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		public string GetDataTypeName(int i)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Gets the value of the specified column as a DateTime object.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <returns>
		/// <para>The value of the column.</para>
		/// </returns>
		public DateTime GetDateTime(int i)
		{
			return _file.Btrieve.GetDateTime(i);
		}

		/// <summary>
		/// Gets the value of the specified column as a System.Decimal object.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <returns>
		/// <para>The value of the column.</para>
		/// </returns>
		/// <exception cref="InvalidCastException">
		/// <para>The specified cast is not valid.</para>
		/// </exception>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public decimal GetDecimal(int i)
		{
			return _file.Btrieve.GetDecimal(i);
		}


		/// <summary>
		/// Gets the value of the specified column as a double-precision floating
		/// point number.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <returns>
		/// <para>The value of the column.</para>
		/// </returns>
		/// <exception cref="InvalidCastException">
		/// <para>The specified cast is not valid.</para>
		/// </exception>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public double GetDouble(int i)
		{
			return _file.Btrieve.GetDouble(i);
		}

		/// <summary>
		/// Gets the <see cref="Type"/> that is the data type of the object.
		/// </summary>
		/// <param name="i">
		/// The column ordinal.
		/// </param>
		/// <returns>
		/// <para>The data type of the column.</para>
		/// </returns>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public Type GetFieldType(int i)
		{
			// The type comes from the schema table built once in the constructor, not from the
			// current record.
			return this.GetSchemaTable().Rows[i][System.Data.Common.SchemaTableColumn.DataType] as Type;
		}


		/// <summary>
		/// Gets the value of the specified column as a single-precision floating
		/// point number.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <returns>
		/// <para>The value of the column.</para>
		/// </returns>
		/// <exception cref="InvalidCastException">
		/// <para>The specified cast is not valid.</para>
		/// </exception>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public float GetFloat(int i)
		{
			return _file.Btrieve.GetFloat(i);
		}

		/// <summary>
		/// Returns the value of the specified field as a globally-unique identifier
		/// (<see cref="Guid"/>).
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <remarks>
		/// <para>This method is unsupported</para>
		/// </remarks>
		public Guid GetGuid(int i)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Gets the value of the specified column as a 16-bit signed integer.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <returns>
		/// <para>The value of the column.</para>
		/// </returns>
		/// <exception cref="InvalidCastException">
		/// <para>The specified cast is not valid.</para>
		/// </exception>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public short GetInt16(int i)
		{
			return _file.Btrieve.GetInt16(i);
		}

		/// <summary>
		/// Gets the value of the specified column as a 32-bit signed integer.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <returns>
		/// <para>The value of the column.</para>
		/// </returns>
		///<exception cref="System.InvalidCastException" >
		/// <para>The specified cast is not valid.</para>
		/// </exception>
		/// <exception cref="System.IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough FieldCount - 1.</para>
		/// </exception>
		public int GetInt32(int i)
		{
			return _file.Btrieve.GetInt32(i);
		}

		/// <summary>
		/// Gets the value of the specified column as a 64-bit signed integer.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <returns>
		/// <para>The value of the column.</para>
		/// </returns>
		/// <exception cref="InvalidCastException">
		/// <para>The specified cast is not valid.</para>
		/// </exception>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public long GetInt64(int i)
		{
			return _file.Btrieve.GetInt64(i);
		}

		/// <summary>
		/// Returns a <see cref="int">int</see> representing the column ordinal.
		/// </summary>
		/// <param name="name">
		/// The name of the column.
		/// </param>
		/// <remarks>
		/// <para>If the column name is not found, -1 is returned.</para>
		/// </remarks>
		/// <returns>
		/// <para>The zero-based column ordinal for the given column name.</para>
		/// </returns>
		public int GetOrdinal(string name)
		{
			// The search is a linear scan and case-sensitive; the first match wins, so with
			// duplicate aliases later columns cannot be found by name.
			DataTable dt = this.GetSchemaTable();
			int x = -1;
			for (int k = 0; k < dt.Rows.Count; k++)
			{
				if ((dt.Rows[k]["ColumnName"] as string) == name)
				{
					x = k;
					break;
				}
			}
			return x;
		}

		/// <summary>
		/// Gets the value of the specified column as a character string.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <remarks>
		/// <para>You must call <see cref="Read"/> before calling this method.</para>
		/// </remarks>
		/// <returns>
		/// <para>The value of the column.</para>
		/// </returns>
		/// <exception cref="InvalidCastException">
		/// <para>The specified cast is not valid.</para>
		/// </exception>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public string GetString(int i)
		{
			// Values come from the file reader, while nulls and byte lengths come from
			// CurrentRecord's fields.
			return _file.Btrieve.GetString(i);
		}

		/// <summary>
		/// Gets an <see cref="object"/> that is a representation of the underlying
		/// value.
		/// </summary>
		/// <param name="i">
		/// The column ordinal.
		/// </param>
		/// <returns>
		/// <para>The underlying value.</para>
		/// </returns>
		/// <exception cref="IndexOutOfRangeException">
		/// <para>The index passed was outside the range of 0 trough
		/// <see cref="FieldCount"/> - 1.</para>
		/// </exception>
		public object GetValue(int i)
		{
			return _file.Btrieve.GetValue(i);
		}
		#endregion

		#region IDataRecord Members

		/// <summary>
		/// Gets the column name given the zero-based column ordinal, as stored in
		/// the schema table.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		/// <returns>
		/// <see cref="string">String</see> representing the name of the specified
		/// column ordinal.
		/// </returns>
		public string GetName(int i)
		{
			return this.GetSchemaTable().Rows[i]["ColumnName"] as string;
		}


		/// <summary>
		/// Returns a <see cref="DataTable"/> that describes the column metadata of
		/// the <see cref="IDataReader"/>.
		/// </summary>
		/// <remarks>
		/// <para>Each row in the <see cref="DataTable"/> provides the
		/// metadata for a column of the result set.</para>
		/// </remarks>
		/// <returns>
		/// <para>A <see cref="DataTable"/> that describes the column metadata.</para>
		/// </returns>
		public DataTable GetSchemaTable()
		{
			return this._SchemaTable;
		}


		/// <summary>
		/// Gets all the attribute fields in the collection for the current row.
		/// </summary>
		/// <param name="values">
		/// An array of <see cref="object"/> to copy the attribute fields into.
		/// </param>
		/// <remarks>
		/// <para>Fields that are null are left untouched in the array.</para>
		/// </remarks>
		/// <returns>
		/// <para>The number of fields.</para>
		/// </returns>
		public int GetValues(Object[] values)
		{

			// values must hold at least FieldCount entries, or IndexOutOfRangeException is thrown.
			for (int i = 0; i < this.FieldCount; i++)
			{

				// Null fields leave the caller's existing array entry unchanged instead of writing
				// DBNull.
				if (!this.IsDBNull(i))
					values[i] = GetValue(i);
			}
			return this.FieldCount;
		}


		/// <summary>
		/// Gets a value that indicates whether the column contains non-existent or
		/// missing values.
		/// </summary>
		/// <param name="i">
		/// The zero-based column ordinal.
		/// </param>
		public bool IsDBNull(int i)
		{
			// AddFields always sets IsDBNull to false, so this returns false for every field read
			// from a record.
			return _file.CurrentRecord.Fields[i].IsDBNull;
		}
		#endregion

		#region IDataReader Members

		public bool NextResult()
		{
			// Only one result set exists.
			return false;
		}

		public bool Read()
		{
			bool x = false;
			if (_file != null)
			{
				x = _file.Read();
				// RecordIndex starts at 1, so a limit of 5 accepts records 1 to 5 and stops on the
				// sixth; 0 and -1 both mean no limit.
				if (x && _file.Query.MaxRows != 0 && _file.Query.MaxRows != -1 && _file.CurrentRecord.RecordIndex > _file.Query.MaxRows)
				{
					x = false;
				}
			}
			return x;
		}

		#endregion

		#region IDataRecord Members

		/// <summary>
		/// Gets the value of the specified column given the column ordinal.
		/// </summary>
		/// <remarks>
		/// <para>This indexer is unsupported.</para>
		/// </remarks>
		/// <param name="i">
		/// The column ordinal.
		/// </param>
		public object this[int i]
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Gets the value of the specified column given the column name.
		/// </summary>
		/// <remarks>
		/// <para>This indexer is unsupported.</para>
		/// </remarks>
		/// <param name="name">
		/// The column name.
		/// </param>
		public object this[String name]
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		#endregion

		#region IDataReader Members
		/// <summary>
		/// Gets a value indicating the depth of nesting for the current row.
		/// </summary>
		/// <remarks>
		/// <para>This property is unsupported.</para>
		/// </remarks>
		public int Depth
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Gets a boolean value indicating if the reader has been closed.
		/// </summary>
		/// <returns>
		/// <para>Always <c>false</c>.</para>
		/// </returns>
		public bool IsClosed
		{
			get
			{
				// Stays false even after Close or Dispose.
				return false;
			}
		}

		/// <summary>
		/// Gets the number of rows changed, inserted or deleted by execution of the
		/// SQL query.
		/// </summary>
		/// <remarks>
		/// <para>This property is unsupported.</para>
		/// </remarks>
		public int RecordsAffected
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Gets the number of columns in the result set.
		/// </summary>
		/// <returns>
		/// <para>The number of rows of the schema table.</para>
		/// </returns>
		public int FieldCount
		{
			// The count is fixed when the reader is built and does not depend on the current row.
			get { return this._SchemaTable.Rows.Count; }
		}

		/// <summary>
		/// Closes this instance.
		/// </summary>
		public void Close()
		{
			if (_file != null)
			{
				// BtrieveFile.Dispose clears its reader, so calling Close again does no further
				// work.
				_file.Dispose();
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes the object in use by the wrapper
		/// </summary>
		public void Dispose()
		{
			this.Close();
		}

		#endregion
	}
}
