using System;

namespace galvotor.Library.DataProviders.OData.Helpers
{
    /// <summary>
    /// One column of a query result: the source property of the entity, the name it is shown
    /// under and its position.
    /// </summary>
    public class ODataColumnMapping
    {
        public int Ordinal { get; set; }

        /// <summary>The name of the result column.</summary>
        public string Alias { get; set; }

        /// <summary>The property of the entity the values come from.</summary>
        public string SourceField { get; set; }

        /// <summary>The same as <see cref="SourceField"/>: the name that goes into $select.</summary>
        public string SourceColumn => SourceField;

        public ODataDataProviderColumn ODataDataProviderColumn { get; set; }

        /// <summary>When set, the column is read as this type instead of the metadata's.</summary>
        public Type ConvertToType { get; set; }
    }
}
