namespace galvotor.Library.UI.DataProviders.Helper
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Converters;
    using Model;
    using OffSiteEnvironment;

    #endregion

    /// <summary>
    /// Keeps the data sources the user added to the explorer in DataSources.json in the program's
    /// local folder, so they are shown again the next time.
    /// </summary>
    public static class DataSourceSelectionStorageHelper
    {
        private static FileInfo StoreFile => new FileInfo(Path.Combine(GalvotorFolders.LocalRootFolder.FullName, "DataSources.json"));

        /// <summary>
        /// The stored data sources in the order they were added; none when nothing is stored.
        /// </summary>
        public static List<DataSourceSelectionModel> GetStoredDataSources()
        {
            var file = StoreFile;
            if (!file.Exists)
            {
                return new List<DataSourceSelectionModel>();
            }

            return JsonConverter.DeserializeObject<List<DataSourceSelectionModel>>(File.ReadAllText(file.FullName)) ?? new List<DataSourceSelectionModel>();
        }

        public static void AddDataSourceToStore(DataSourceSelectionModel dataSource)
        {
            var dataSources = GetStoredDataSources();
            dataSources.Add(dataSource);
            Save(dataSources);
        }

        public static void RemoveDataSourceFromStoreById(Guid id)
        {
            Save(GetStoredDataSources().Where(x => x.Id != id).ToList());
        }

        private static void Save(List<DataSourceSelectionModel> dataSources)
        {
            File.WriteAllText(StoreFile.FullName, JsonConverter.SerializeObject(dataSources));
        }
    }
}
