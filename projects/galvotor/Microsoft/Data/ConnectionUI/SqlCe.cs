using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Data.ConnectionUI
{
    /// <summary>
    /// Provides visual properties to configure for connecting to Microsoft SQL Server Compact.
    /// </summary>
    public class SqlCe
    {
        private static DataSource _dataSource;
        private static DataProvider _dataProvider;

        /// <summary>
        /// Returns an object that has the user interface properties for the Microsoft SQL Server Compact data source.
        /// </summary>
        public static DataSource SqlCeDataSource
        {
            get
            {
                // Created on first access and then reused; the data source and its provider are
                // built together.
                if (_dataSource == null)
                {
                    _dataSource = new DataSource(ResourceStringDecoder.GetString(556560722), ResourceStringDecoder.GetString(556560704));
                    _dataSource.Providers.Add(SqlCeDataProvider);
                }
                return _dataSource;
            }
        }

        /// <summary>
        /// Returns an object that has the user interface properties of a data provider for Microsoft SQL Server Compact.
        /// </summary>
        public static DataProvider SqlCeDataProvider
        {
            get
            {
                if (_dataProvider == null)
                {
                    var projectFileExtensions = new Dictionary<string, string>();
                    // Maps the data source name to the file-extension text from e.bg.
                    projectFileExtensions.Add(SqlCeDataSource.Name, e.bg());
                    if (_dataProvider != null)
                        return _dataProvider;
                    var controls = new Dictionary<string, Type>();
                    controls.Add(string.Empty, typeof(c));
                    _dataProvider = new DataProvider(ResourceStringDecoder.GetString(556560747), e.bf(), ResourceStringDecoder.GetString(556560722), e.bg(), typeof(Microsoft.SqlServerCe.Client.SqlCeConnection), projectFileExtensions, controls, typeof(SqlCeConnectionProperties));
                }
                return _dataProvider;
            }
        }
    }
}
