/*
 * Describes one Btrieve table for the data-provider layer: its name, whether it is unavailable,
 * its parent schema and the BtrieveFile it reads from. FullyQualifiedName and TechnicalName both
 * give back the plain table name, and Columns always yields an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Btrieve.Objects;
using galvotor.Library.DataProviders.Btrieve.Helpers;

namespace galvotor.Library.DataProviders.Btrieve
{
	public partial class BtrieveDataProviderTable: IDataProviderTable
	{
		BtrieveFile sourceFile;
		public BtrieveFile SourceFile
		{
			get { return sourceFile; }
		}
		/// <summary>
		/// SourceFile has no public setter, so only code in this assembly can attach the file,
		/// through this method.
		/// </summary>
		internal void SetSourceFile(BtrieveFile value)
		{
			sourceFile = value;
		}
		string tableName;
		bool unavailable;
		IDataProviderSchema schemaOwner;
		public BtrieveDataProviderTable()
		{ }

		public string Name
		{
			get
			{
				return tableName;
			}

			set
			{
				tableName = value;
			}
		}

		/// <summary>
		/// No schema prefix is added, so this is the same text as Name.
		/// </summary>
		public string FullyQualifiedName
		{
			get
			{
				return tableName;
			}

			set
			{
				throw new NotImplementedException();
			}
		}

		public bool IsUnavailable
		{
			get
			{
				return unavailable;
			}

			set
			{
				unavailable = value;
			}
		}

		public IDataProviderSchema ParentSchema
		{
			get
			{
				return schemaOwner;
			}

			set
			{
				schemaOwner = value;
			}
		}

		public IEnumerable<IDataProviderColumn> Columns
		{
			get
			{
				return Enumerable.Empty<IDataProviderColumn>();
			}

			set
			{
				throw new NotImplementedException();
			}
		}

		public string TechnicalName
		{
			get
			{
				return this.Name;
			}
		}
	}
}
