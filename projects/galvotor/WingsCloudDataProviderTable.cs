using System.Collections.Generic;

using System.Linq;
using System.Xml;

using galvotor.Library.DataProviders;

/// <summary>
///		Represents a table of a WingsCloud database, provided by the WingsCloudDataProvider.
/// </summary>
internal sealed partial class WingsCloudDataProviderTable : IDataProviderTable, IDataProviderTableOrView, IDataProviderObject
{
	private System.Xml.XmlDocument document;
	private System.Xml.XmlNode node;
	private string tableName;
	private bool hasError;
	private string remarks;
	private IDataProviderSchema schema;


	///	<summary>
	///		Returns the XML document of this table.
	///	</summary>
	public System.Xml.XmlDocument GetDocument()
	{
		return document;
	}

	/// <summary>
	///		Sets the XML document of this table.
	/// </summary>
	internal void SetDocument(System.Xml.XmlDocument value)
	{
		document = value;
	}

	///	<summary>
	///		Returns the XML node of this table.
	/// </summary>
	public System.Xml.XmlNode GetNode()
	{
		return node;
	}

	/// <summary>
	///		Sets the XML node of this table.
	/// </summary>
	internal void SetNode(System.Xml.XmlNode value)
	{
		node = value;
	}

	/// <summary>
	///		Returns the name of this table on the server.
	/// </summary>
	public string Name
	{
		get { return tableName; }
		set { tableName = value; }
	}

	/// <summary>
	///		Returns the name by which this table should be referenced - is identical to <see cref="Name"/> in this provider.
	/// </summary>
	public string FullyQualifiedName
	{
		get { return tableName; }
		// The name is always derived from Name, so it cannot be set on its own.
		set { throw (new System.NotSupportedException()); }
	}

	///	<summary>
	///		Returns whether this table is in error.
	///	</summary>
	public bool GetHasError()
	{
		return hasError;
	}

	///	<summary>
	///		Sets whether this table is in error.
	///	</summary>
	public void SetHasError(bool value)
	{
		hasError = value;
	}

	///	<summary>
	///		Returns the remarks stored for this table.
	///	</summary>
	public string GetRemarks()
	{
		return remarks;
	}

	/// <summary>
	///		Sets the remarks stored for this table.
	/// </summary>
	public void SetRemarks(string value)
	{
		remarks = value;
	}

	/// <summary>
	///		Returns the Schema that encapsulates this very table instance.
	/// </summary>
	public IDataProviderSchema ParentSchema
	{
		get { return schema; }
		set { schema = value; }
	}
	
	/// <summary>
	///		Returns the columns of this table.
	/// </summary>
	public IEnumerable<IDataProviderColumn> Columns
	{
		get
		{
			// Columns without a name are dropped and the rest sorted by name, so the order never
			// follows the source order.
			return
				from IDataProviderColumn column
				in this.GetDataProviderColumns()
				where column.Name != null
				orderby column.Name ascending
				select column;
		}
		set
		{
			throw (new System.NotSupportedException());
		}
	}

	/// <summary>
	///		Internally returns the same as Name.
	/// </summary>
	public string TechnicalName
	{
		get { return this.Name; }
	}

	//infer CLR type from the prefixed type name of a schema element
	private System.Type ResolveClrType(string type)
	{
		// Expects a prefixed name such as "xs:int"; a name without a colon throws
		// IndexOutOfRangeException, and only the part after the first colon is compared,
		// case-insensitively.
		switch (type.Split(':')[1].ToLower())
		{
			case "bool":
			case "boolean":
				{
					return typeof(bool);
				}
			case "unsignedbyte":
			case "unsignedshort":
			case "unsignedint":
			case "byte":
			case "short":
			case "int":
				{
					// All integer kinds up to unsignedInt map to nullable int, so unsignedInt
					// values above int.MaxValue will not fit.
					return typeof(int?);
				}
			case "unsignedlong":
			case "long":
				{
					// unsignedLong shares long, so values above long.MaxValue will not fit.
					return typeof(long?);
				}
			case "decimal":
				{
					return typeof(decimal?);
				}
			case "double":
			case "float":
				{
					return typeof(double?);
				}
			// Both names give DateTime; they are matched in lowercase, so "dateTime" becomes
			// "datetime".
			case "date":
			case "datetime":
				{
					return typeof(System.DateTime?);
				}
			// Duration, partial dates, time and anyURI are kept as text rather than parsed.
			case "duration":
			case "gmonth":
			case "gmonthday":
			case "gday":
			case "gyear":
			case "gyearmonth":
			case "time":
			case "anyuri":
			case "string":
				{
					return typeof(string);
				}
			default:
				{
					// Any type name not listed here stops resolution with an exception rather than
					// falling back to string.
					throw (new System.NotSupportedException());
				}
		}
	}
}
