using System;

namespace galvotor.Library.DataProviders.WingsCloud
{
    /// <summary>
    /// Implementation of an IDataProviderColumn
    /// </summary>
    public class WingsCloudDataProviderColumn : IDataProviderColumn
    {
        /// <summary>
        /// Simple holder whose values are set by whoever builds the column list; nothing is
        /// validated.
        /// </summary>
        private string columnName;
        private Type dataType;
        private int ordinal;
        private IDataProviderTableOrView parentColumnHolder;
        /// <summary>
        /// Name of the column
        /// </summary>
        public string Name { get => columnName; set => columnName = value; }
        /// <summary>
        /// Type of the column
        /// </summary>
        public Type DataType { get => dataType; set => dataType = value; }
        /// <summary>
        /// Position of the column
        /// </summary>
        public int Ordinal { get => ordinal; set => ordinal = value; }
        /// <summary>
        /// Parent of the column
        /// </summary>
        public IDataProviderTableOrView ParentColumnHolder { get => parentColumnHolder; set => parentColumnHolder = value; }
        /// <summary>
        /// Technical name (is always name)
        /// </summary>
        public string TechnicalName => Name;
    }
}
