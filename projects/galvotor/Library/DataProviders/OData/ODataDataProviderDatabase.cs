/*
 * Represents the single OData database. It owns a lazily built client helper, fetches the metadata
 * XML and turns that text into one schema. The connection's MetaDataLocation setting decides where
 * the metadata comes from: the remote service, a file, or a file that is refreshed from the
 * service when it is missing. DataProvider must be set before ClientHelper or Schemas is read,
 * because the helper is built from DataProvider.ConnectionString. Each step reports progress
 * through both the logger and ManageProgress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using galvotor.Library.BaseObjects;
using galvotor.Library.DataProviders.OData.Objects;
using galvotor.Library.Logging;
using Simple.OData.Client;

namespace galvotor.Library.DataProviders.OData
{
	public class ODataDataProviderDatabase : IDataProviderDatabase, IDataProviderObject
	{
		/// <summary>
		/// Built once, on first access, so a connection string changed afterwards does not reach
		/// the existing helper.
		/// </summary>
		private ODataClientHelper _clientWrapper;

		private ODataClient _oDataClient;

		/// <summary>
		/// Backing field for Name; nothing in this class assigns it.
		/// </summary>
		private string _odataUri;

		private IEnumerable<IDataProviderSchema> _schemasList;

		private IDataProvider _dataProvider;

		public ODataDataProviderDatabase()
		{
		}
		

		public string Name
		{
			get => _odataUri;
			set => _odataUri = value;
		}

		public IEnumerable<IDataProviderSchema> Schemas
		{
			// Loading is deferred until first read. A failed load yields an empty list, which is
			// not cached, so the next read tries again.
			get => _schemasList ?? (_schemasList = loadSchemas()) ?? new List<IDataProviderSchema>();
			// Assigning a list replaces the cache, and assigning null makes the next read load the
			// metadata again.
			set => _schemasList = value;
		}

		/// <summary>
		/// Throws NullReferenceException if DataProvider has not been set.
		/// </summary>
		public ODataClientHelper ClientHelper =>
			_clientWrapper ??
			(_clientWrapper = new ODataClientHelper(DataProvider.ConnectionString));

		public IDataProvider DataProvider
		{
			get => _dataProvider;
			set => _dataProvider = value;
		}

		public string TechnicalName => Name;

		/// <summary>
		/// Any failure while fetching or parsing metadata is logged and reported as the current
		/// action, and null is returned so that nothing is cached.
		/// </summary>
		private List<IDataProviderSchema> loadSchemas()
		{
			var schemas = new List<IDataProviderSchema>();
			string metadataText = null;
			try
			{
				metadataText = GetMetadataXml();
				Logger.Instance.Debug("Building metadata tree...");
				ManageProgress.SetCurrentAction("Building metadata tree...");
				// The whole metadata document becomes exactly one schema.
				var thisPackageSchema = ClientHelper.GetODataDataProviderSchema(metadataText, this);
				schemas.Add(thisPackageSchema);
				Logger.Instance.Debug("Ok metadata tree has been built.");
				ManageProgress.SetCurrentAction("Loaded data.");
				return schemas;
			}
			catch (Exception ex)
			{
				Logger.Instance.Info("Exception=" + ex.ToString() + " while loading metadata");
				ManageProgress.SetCurrentAction("Failed to load metadata: " + ex.Message);
				return null;
			}
		}

		public string GetMetadataXml()
		{
			var c = ClientHelper;
			string metadataXml;

			// UseDefault and any value not listed here download from the service without writing a
			// file.
			switch (c.ConnectionObject.MetaDataLocation)
			{
				case MetaDataLocationEnum.UseDefault:
				default:
				{
					Logger.Instance.Debug("Getting metadata from OData source...");
					ManageProgress.SetCurrentAction("Getting metadata from OData source...");
					// The call blocks on Result until the download finishes, and a failure inside
					// the task surfaces as an AggregateException.
					var task = new System.Threading.Tasks.Task<string>(() => c.GetMetadataFromOdataDataSource());
					task.Start();
					metadataXml = task.Result;
					break;
				}
				case MetaDataLocationEnum.File:
					Logger.Instance.Debug("Reading from with path = " +
					                      c.ConnectionObject.MetaDataLocationFile_FilePath +
					                      "...");
					ManageProgress.SetCurrentAction("Reading from with path = " +
					                                c.ConnectionObject.MetaDataLocationFile_FilePath +
					                                "...");
					// File mode does not check the path first, so an empty or missing path throws
					// here; loadSchemas catches that and logs it.
					metadataXml = File.ReadAllText(c.ConnectionObject.MetaDataLocationFile_FilePath);
					
					// A whitespace-only file falls back to downloading, and because the path is
					// non-empty, getMetadataFromOdataSource then overwrites the file with the
					// downloaded text.
					if (string.IsNullOrWhiteSpace(metadataXml))
					{
						Logger.Instance.Debug("Source file is empty so using remote OData source...");
						ManageProgress.SetCurrentAction("Source file is empty so using remote OData source...");
						metadataXml = getMetadataFromOdataSource(c);
					}

					break;
				case MetaDataLocationEnum.UseFileIfExistsElseDownloadAndUseAndSaveForNextTime:
				{
					// An empty path or a missing file goes straight to the download; with an empty
					// path, the download is returned but nothing is saved.
					if (string.IsNullOrEmpty(c.ConnectionObject.MetaDataLocationFile_FilePath) ||
					    !File.Exists(c.ConnectionObject.MetaDataLocationFile_FilePath))
					{
						metadataXml = getMetadataFromOdataSource(c);
					}
					else
					{
						Logger.Instance.Debug("Reading from with path = " +
						                      c.ConnectionObject.MetaDataLocationFile_FilePath +
						                      "...");
						ManageProgress.SetCurrentAction("Reading from with path = " +
						                                c.ConnectionObject.MetaDataLocationFile_FilePath +
						                                "...");
						metadataXml = File.ReadAllText(c.ConnectionObject.MetaDataLocationFile_FilePath);

						if (string.IsNullOrWhiteSpace(metadataXml))
						{
							Logger.Instance.Debug("Source file is empty so using remote OData source...");
							ManageProgress.SetCurrentAction("Source file is empty so using remote OData source...");
							metadataXml = getMetadataFromOdataSource(c);
						}
					}

					break;
				}
			}

			Logger.Instance.Debug("Returning metadata as string...");
			ManageProgress.SetCurrentAction("Returning metadata as string...");
			return metadataXml;
		}

		/// <summary>
		/// Downloads the metadata and writes it to the configured file when a path is set, so that
		/// the file-based modes can read it on later calls. The downloaded text is returned whether
		/// or not it was saved.
		/// </summary>
		private string getMetadataFromOdataSource(ODataClientHelper c)
		{
			Logger.Instance.Debug("Getting metadata from OData source => Saving to path = " +
			                      c.ConnectionObject.MetaDataLocationFile_FilePath + "...");
			ManageProgress.SetCurrentAction("Getting metadata from OData source => Saving to path...");
			var task = new System.Threading.Tasks.Task<string>(() => c.GetMetadataFromOdataDataSource());
			task.Start();
			var metadataXml = task.Result;

			if (!string.IsNullOrEmpty( c.ConnectionObject.MetaDataLocationFile_FilePath))
			{
				Logger.Instance.Debug("Writing OData Metadata to file = " + 
				                      c.ConnectionObject.MetaDataLocationFile_FilePath + "...");
				ManageProgress.SetCurrentAction("Writing OData Metadata to file...");
				// Replaces any existing content of the file.
				File.WriteAllText(c.ConnectionObject.MetaDataLocationFile_FilePath, metadataXml);
			}
			else
			{
				Logger.Instance.Info("NOT Saving to metadata file as empty file path.");
				ManageProgress.SetCurrentAction("NOT Saving to metadata file as empty file path.");
			}

			return metadataXml;
		}
	}
}
