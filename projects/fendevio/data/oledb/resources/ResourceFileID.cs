/*
 * Four resource names as dotted strings: ErrMessageID and ErrSourceID under error_services, and
 * CoreUI_DataCategoryID and CoreUI_DescriptionID under core_ui.attributes.
 */
namespace fendevio.data.oledb.resources
{
    static class ResourceFileID
    {
        public const string error_messages = "fendevio.data.oledb.source.error_services.ErrMessageID";
        public const string error_sources = "fendevio.data.oledb.source.error_services.ErrSourceID";

        public const string core_ui__category = "fendevio.data.oledb.source.oledb_client.core_ui.attributes.CoreUI_DataCategoryID";
        public const string core_ui__description = "fendevio.data.oledb.source.oledb_client.core_ui.attributes.CoreUI_DescriptionID";
    }
}
