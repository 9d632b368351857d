/*
 * Re-exposes column names for schema metadata tables under an OLE DB class, grouped by collection,
 * with each nested class copying field by field the string from the matching Columns class of
 * Schema_Std__Names. Nothing here computes or checks a value, and every field is a static readonly
 * string set once by its nested class's type initializer before first use. Because the fields are
 * readonly rather than const, callers read them at run time, so a change in Schema_Std__Names
 * reaches callers without recompiling them. For the same reason, these names cannot appear in
 * switch case labels or attribute arguments.
 */
using fendevio.data.oledb.core.schema.std;

namespace fendevio.data.oledb
{
    /// <summary>
    /// Outer container with no fields of its own, so code reaches a name through a nested class,
    /// for example OleDbMetaDataCollectionColumnNames.DataTypes.TypeName.
    /// </summary>
    public static class OleDbMetaDataCollectionColumnNames
    {
        /// <summary>
        /// The fields here are column names only: NumberOfRestrictions and NumberOfIdentifierParts
        /// do not hold counts, which must be read from a table row using these names.
        /// </summary>
        public static class MetaDataCollections
        {
            public static readonly string CollectionName = Schema_Std__Names.MetaDataCollections.Columns.CollectionName;
            public static readonly string NumberOfRestrictions = Schema_Std__Names.MetaDataCollections.Columns.NumberOfRestrictions;
            public static readonly string NumberOfIdentifierParts = Schema_Std__Names.MetaDataCollections.Columns.NumberOfIdentifierParts;
        }
        /// <summary>
        /// This CollectionName is a separate field from MetaDataCollections.CollectionName and is
        /// copied from the Restrictions entry of the source, so use the one that matches the table
        /// being read.
        /// </summary>
        public static class Restrictions
        {
            public static readonly string CollectionName = Schema_Std__Names.Restrictions.Columns.CollectionName;
            public static readonly string RestrictionName = Schema_Std__Names.Restrictions.Columns.RestrictionName;
            public static readonly string RestrictionDefault = Schema_Std__Names.Restrictions.Columns.RestrictionDefault;
            public static readonly string RestrictionNumber = Schema_Std__Names.Restrictions.Columns.RestrictionNumber;
        }
        /// <summary>
        /// The largest group here, but field order carries no meaning, since each name is copied on
        /// its own and none depends on another.
        /// </summary>
        public static class DataTypes
        {
            public static readonly string TypeName = Schema_Std__Names.DataTypes.Columns.TypeName;
            public static readonly string ProviderDbType = Schema_Std__Names.DataTypes.Columns.ProviderDbType;
            public static readonly string ColumnSize = Schema_Std__Names.DataTypes.Columns.ColumnSize;
            public static readonly string CreateFormat = Schema_Std__Names.DataTypes.Columns.CreateFormat;
            public static readonly string CreateParameters = Schema_Std__Names.DataTypes.Columns.CreateParameters;
            /// <summary>
            /// DataType sits among the other DataTypes names as a plain string like the rest; this
            /// class neither reads nor converts what that column holds.
            /// </summary>
            public static readonly string DataType = Schema_Std__Names.DataTypes.Columns.DataType;
            public static readonly string IsAutoIncrementable = Schema_Std__Names.DataTypes.Columns.IsAutoIncrementable;
            public static readonly string IsBestMatch = Schema_Std__Names.DataTypes.Columns.IsBestMatch;
            public static readonly string IsCaseSensitive = Schema_Std__Names.DataTypes.Columns.IsCaseSensitive;
            public static readonly string IsFixedLength = Schema_Std__Names.DataTypes.Columns.IsFixedLength;
            public static readonly string IsFixedPrecisionScale = Schema_Std__Names.DataTypes.Columns.IsFixedPrecisionScale;
            public static readonly string IsLong = Schema_Std__Names.DataTypes.Columns.IsLong;
            public static readonly string IsNullable = Schema_Std__Names.DataTypes.Columns.IsNullable;
            public static readonly string IsSearchable = Schema_Std__Names.DataTypes.Columns.IsSearchable;
            public static readonly string IsSearchableWithLike = Schema_Std__Names.DataTypes.Columns.IsSearchableWithLike;
            public static readonly string IsUnsigned = Schema_Std__Names.DataTypes.Columns.IsUnsigned;
            public static readonly string MaximumScale = Schema_Std__Names.DataTypes.Columns.MaximumScale;
            public static readonly string MinimumScale = Schema_Std__Names.DataTypes.Columns.MinimumScale;
            public static readonly string IsConcurrencyType = Schema_Std__Names.DataTypes.Columns.IsConcurrencyType;
            public static readonly string IsLiteralSupported = Schema_Std__Names.DataTypes.Columns.IsLiteralSupported;
            public static readonly string LiteralPrefix = Schema_Std__Names.DataTypes.Columns.LiteralPrefix;
            public static readonly string LiteralSuffix = Schema_Std__Names.DataTypes.Columns.LiteralSuffix;
            public static readonly string NativeDataType = Schema_Std__Names.DataTypes.Columns.NativeDataType;
        }
        /// <summary>
        /// This group holds a single column name.
        /// </summary>
        public static class ReservedWords
        {
            public static readonly string ReservedWord = Schema_Std__Names.ReservedWords.Columns.ReservedWord;
        }
        /// <summary>
        /// This group mixes the standard column names with FENDEVIO_ names and a nested ISC group,
        /// and all three parts copy from DataSourceInformation.Columns in the source.
        /// </summary>
        public static class DataSourceInformation
        {
            public static readonly string CompositeIdentifierSeparatorPattern = Schema_Std__Names.DataSourceInformation.Columns.CompositeIdentifierSeparatorPattern;
            public static readonly string DataSourceProductName = Schema_Std__Names.DataSourceInformation.Columns.DataSourceProductName;
            public static readonly string DataSourceProductVersion = Schema_Std__Names.DataSourceInformation.Columns.DataSourceProductVersion;
            public static readonly string DataSourceProductVersionNormalized = Schema_Std__Names.DataSourceInformation.Columns.DataSourceProductVersionNormalized;
            public static readonly string GroupByBehavior = Schema_Std__Names.DataSourceInformation.Columns.GroupByBehavior;
            public static readonly string IdentifierPattern = Schema_Std__Names.DataSourceInformation.Columns.IdentifierPattern;
            public static readonly string IdentifierCase = Schema_Std__Names.DataSourceInformation.Columns.IdentifierCase;
            public static readonly string OrderByColumnsInSelect = Schema_Std__Names.DataSourceInformation.Columns.OrderByColumnsInSelect;
            public static readonly string ParameterMarkerFormat = Schema_Std__Names.DataSourceInformation.Columns.ParameterMarkerFormat;
            public static readonly string ParameterMarkerPattern = Schema_Std__Names.DataSourceInformation.Columns.ParameterMarkerPattern;
            public static readonly string ParameterNameMaxLength = Schema_Std__Names.DataSourceInformation.Columns.ParameterNameMaxLength;
            public static readonly string ParameterNamePattern = Schema_Std__Names.DataSourceInformation.Columns.ParameterNamePattern;
            public static readonly string QuotedIdentifierPattern = Schema_Std__Names.DataSourceInformation.Columns.QuotedIdentifierPattern;
            public static readonly string QuotedIdentifierCase = Schema_Std__Names.DataSourceInformation.Columns.QuotedIdentifierCase;
            public static readonly string StatementSeparatorPattern = Schema_Std__Names.DataSourceInformation.Columns.StatementSeparatorPattern;
            public static readonly string StringLiteralPattern = Schema_Std__Names.DataSourceInformation.Columns.StringLiteralPattern;
            public static readonly string SupportedJoinOperators = Schema_Std__Names.DataSourceInformation.Columns.SupportedJoinOperators;

            /// <summary>
            /// The FENDEVIO_ columns below are extra DataSourceInformation columns from the same
            /// source. Other providers' schema tables won't have them, so code shared across
            /// providers should check the table contains the column before reading it.
            /// </summary>
            public static readonly string FENDEVIO_ParameterPrefix = Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_ParameterPrefix;
            public static readonly string FENDEVIO_ParameterPrefixInName = Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_ParameterPrefixInName;
            public static readonly string FENDEVIO_SupportsAnsi92Sql = Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_SupportsAnsi92Sql;
            /// <summary>
            /// The OleDbProvider fields only name columns for provider details; this class does not
            /// read or fill those details.
            /// </summary>
            public static readonly string FENDEVIO_OleDbProviderClassID = Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderClassID;
            public static readonly string FENDEVIO_OleDbProviderVersion = Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderVersion;
            public static readonly string FENDEVIO_OleDbProviderFileName = Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderFileName;
            public static readonly string FENDEVIO_OleDbProviderFriendlyName = Schema_Std__Names.DataSourceInformation.Columns.FENDEVIO_OleDbProviderFriendlyName;

            /// <summary>
            /// Nested one level deeper than the other groups, mirroring the ISC class under
            /// DataSourceInformation.Columns in the source, so it is reached as
            /// DataSourceInformation.ISC.DatabaseDialect.
            /// </summary>
            public static class ISC
            {
                // for Firebird databases
                public static readonly string DatabaseDialect = Schema_Std__Names.DataSourceInformation.Columns.ISC.DatabaseDialect;
                /// <summary>
                /// The database dialect and the connection dialect copy different source entries,
                /// so code that compares the two must read both columns.
                /// </summary>
                public static readonly string ConnectionDialect = Schema_Std__Names.DataSourceInformation.Columns.ISC.ConnectionDialect;

                //reference: http://www.firebirdsql.org/file/documentation/reference_manuals/fblangref25-en/html/fblangref25-databases-ods.html
                public static readonly string DatabaseOdsVersion = Schema_Std__Names.DataSourceInformation.Columns.ISC.DatabaseOdsVersion;
                /// <summary>
                /// This is the last name in the class and, like the others, holds only a column
                /// name, so any page size or on-disk structure version must be read from a table
                /// row using these names.
                /// </summary>
                public static readonly string DatabasePageSize = Schema_Std__Names.DataSourceInformation.Columns.ISC.DatabasePageSize;
            }
        }
    }
}
