/*
 * Names of the schema collections that can be requested from this provider. The first five are
 * read from the standard schema name objects, so they always match the names those objects define.
 * The rest are fixed strings for catalog, column, index, key, procedure, table and view metadata.
 * Being readonly fields rather than constants, they are read when the program runs, not copied
 * into callers at build time.
 */
namespace fendevio.data.oledb
{
    public static class OleDbMetaDataCollectionNames
    {
        /// <summary>
        /// Each value is set from the Name of the matching standard schema entry when the class is
        /// initialized.
        /// </summary>
        public static readonly   string  MetaDataCollections   = core.schema.std.Schema_Std__Names.MetaDataCollections  .Name;
        public static readonly   string  Restrictions          = core.schema.std.Schema_Std__Names.Restrictions         .Name;
        public static readonly   string  DataTypes             = core.schema.std.Schema_Std__Names.DataTypes            .Name;
        public static readonly   string  ReservedWords         = core.schema.std.Schema_Std__Names.ReservedWords        .Name;
        public static readonly   string  DataSourceInformation = core.schema.std.Schema_Std__Names.DataSourceInformation.Name;
        /// <summary>
        /// The names from here on are literals that the standard schema objects do not define.
        /// </summary>
        public static readonly   string  Catalogs              = "Catalogs";
        public static readonly   string  CharacterSets         = "CharacterSets";
        public static readonly   string  Collations            = "Collations";
        public static readonly   string  Columns               = "Columns";
        public static readonly   string  Indexes               = "Indexes";
        public static readonly   string  PrimaryKeys           = "PrimaryKeys";
        public static readonly   string  ForeignKeys           = "ForeignKeys";
        public static readonly   string  Procedures            = "Procedures";
        public static readonly   string  ProcedureColumns      = "ProcedureColumns";
        public static readonly   string  ProcedureParameters   = "ProcedureParameters";
        public static readonly   string  Tables                = "Tables";
        public static readonly   string  Views                 = "Views";
    }
}
