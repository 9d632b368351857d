/*
 * Category identifiers numbered implicitly from 0 in declaration order, from NetProvider at 0 to
 * Std_Source at 18; inserting or reordering members changes every later value.
 */
namespace fendevio.data.oledb.core_ui
{
    enum CoreUI_DataCategoryID: int
    {
        NetProvider,
        IBProvider,
        IBProvider_CnCharsets,
        IBProvider_CnSettings,
        IBProvider_DataTypes,
        IBProvider_DbClient,
        IBProvider_IcuSupport,
        IBProvider_MetaData,
        IBProvider_Result,
        IBProvider_SQL,
        IBProvider_StmtPool,
        IBProvider_Transaction,
        Std_Advanced,
        Std_Data,
        Std_Initialization,
        Std_NamedConnectionString,
        Std_Security,
        Std_Services,
        Std_Source,
    }
}
