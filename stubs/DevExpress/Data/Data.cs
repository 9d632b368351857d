// Stand-in for DevExpress (DevExpress.Data), written from the project's callers.
using System.Collections.Generic;

namespace DevExpress.Data
{
    /// <summary>Value type of a grid column whose values come from CustomUnboundColumnData; Bound reads the row's property.</summary>
    public enum UnboundColumnType
    {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object
    }

    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>A field offered by the filter control; nested fields hang below it as children.</summary>
    public interface IBoundProperty
    {
        List<IBoundProperty> Children { get; }
    }
}

namespace DevExpress.Data.Helpers
{
    public static class ServerModeCore
    {
        /// <summary>
        /// When true, text comparisons of the grid's find panel ignore letter case for every kind of data source.
        /// </summary>
        public static bool DefaultForceCaseInsensitiveForAnySource { get; set; }
    }
}
