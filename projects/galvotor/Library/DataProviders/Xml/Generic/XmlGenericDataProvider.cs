/*
 * Provides a generic XML data provider that stores a connection string and a command timeout. It
 * parses the connection string into an XmlGenericConnectionObject whenever one is needed. Its only
 * database is a single XmlGenericDatabase, created on first use. A reader for a command text is an
 * XmlGenericFileReader built over this provider. GetSelectStatement builds a command and
 * serializes it to text. The command's file definition comes from the first sample of a
 * SampleProvider in the saved-search mode, and otherwise from two fixed fields.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Security.Cryptography;
using System;
using Newtonsoft.Json.Linq;
using RestSharp;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Modes.AbasErp;
using galvotor.Library.DataProviders.Xml.Generic.Modes.AdfinityOnline;
using galvotor.Library.DataProviders.Xml.Generic.Modes.EasyBill;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Economic;
using galvotor.Library.DataProviders.Xml.Generic.Modes.ExactFinancialsRest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Inventive;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Logic4;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Octopus;
using galvotor.Library.DataProviders.Xml.Generic.Modes.SnelStart;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Unit4Erp;
using galvotor.Library.DataProviders.Xml.Generic.Modes.VismaEAccounting;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Xero;
using galvotor.Library.DataReaders.Xml.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic
{
	public class XmlGenericDataProvider : BaseDataProvider, IDataProvider, IConnectionStringBuilderProvider
    {
	    private XmlGenericDatabase database;
	    private string connectionString = string.Empty;
	    /// <summary>
	    /// Starts at 1440. This class only stores the value and returns it through CommandTimeout.
	    /// </summary>
	    private int commandTimeout = 1440;

		public XmlGenericDataProvider()
        {

        }

        public string ConnectionString
        {
            get
            {
                return this.connectionString;
            }
            set
            {
                this.connectionString = value;
            }
        }

        public int CommandTimeout
        {
            get
            {
                return this.commandTimeout;
            }
            set
            {
                this.commandTimeout = value;
            }
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new XmlGenericConnectionStringBuilder();
        }

        /// <summary>
        /// Parses ConnectionString afresh through a new builder on every call, so a changed
        /// ConnectionString takes effect at the next call.
        /// </summary>
        private XmlGenericConnectionObject GetConnectionObject()
        {
            XmlGenericConnectionObject result = new XmlGenericConnectionObject();
            XmlGenericConnectionStringBuilder temp = new XmlGenericConnectionStringBuilder();
            temp.ConnectionString = this.ConnectionString;
            result = temp.GetConnectionObject();
            return result;
        }

	    /// <summary>
	    /// The database is created once and cached, so every GetDatabases call returns the same
	    /// instance. Its DataProvider points back to this provider.
	    /// </summary>
	    private XmlGenericDatabase GetDatabase()
	    {
		    if (this.database == null)
            {
	            this.database = new XmlGenericDatabase
	            {
		            DataProvider = this
	            };
            }
		    return this.database;
        }

        public IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            return new List<IDataProviderDatabase>(){this.GetDatabase()};
	    }

        IDataReader IDataProvider.GetReader(string command)
        {
			// Each call creates a new XmlGenericFileReader from this provider and the command text
			// as given.
			return new XmlGenericFileReader(this,command);
		}

        IDataReader IDataProvider.GetReader(string command, IList<CommandParameter> args)
        {
            throw new NotImplementedException();
        }

        IDataReader IDataProvider.GetReader(IDataProviderTableOrView tableOrView)
        {
            throw new NotImplementedException();
        }

	    public string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
	    {
		    Objects.XmlGenericCommand result = new Objects.XmlGenericCommand();

		    // In this branch GetConnectionObject runs twice, reparsing ConnectionString each time.
		    // The sample list must not be empty, because index 0 of an empty List throws. Both the
		    // file definition and the download definition come from that first sample.
		    if (this.GetConnectionObject().Mode == XmlGenericConnectionObject.XmlGenericMode.NetSuite_SavedSearch)
		    {
			    SampleProvider store = new SampleProvider();
			    Objects.Sample sample = store.GetSamples(this.GetConnectionObject())[0];
			
			    result.XmlFileDefinition = sample.XmlFileDefinition;
			    result.DownloadDefinition = sample.CommandText;
		    }
		    else
		    {
			    // Other modes get a fixed definition with two element fields from ClientTexts
			    // paths. The first is an alias column converted as a string and the second a value
			    // column converted as an int.
			    result.XmlFileDefinition = new XmlFileDefinition();
			    result.XmlFileDefinition.Fields = new List<XmlFieldDefinition>();
			    result.XmlFileDefinition.Fields.Add(new XmlFieldDefinition()
			    {
				    SourcePathType = XmlFieldDefinition.XmlFieldPathTypeEnum.Element, 
				    ColumnAlias = ClientTexts.ColumnAlias, 
				    SourceXPath = ClientTexts.SourceXPath,
				    XmlValueConverterType = XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringFromSamlVal
			    });
			    result.XmlFileDefinition.Fields.Add(new XmlFieldDefinition()
			    {
				    SourcePathType = XmlFieldDefinition.XmlFieldPathTypeEnum.Element,
				    ColumnAlias = ClientTexts.ColumnValue,
				    SourceXPath = ClientTexts.IntValue,
				    XmlValueConverterType =XmlFieldDefinition.XmlNodeValueConverterTypeEnum.IntFromSamlVal
			    });
		    }

		    // Serializes the whole command, with its file definition and any download definition,
		    // into one command text string.
		    return XmlGenericHelper.SerializeCommandToCommandTexxt(result);
	    }

	    public IDataProviderTestConnectionResponse TestConnection()
        {
            return new DataProviderTestConnectionResponse(false ,ClientTexts.TestConnection, new NotImplementedException());
        }
    }
}
