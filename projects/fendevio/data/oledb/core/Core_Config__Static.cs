/*
 * Compile-time limits: three cache caps of 64 entries, a resource list starting at 1024 with up to
 * 1024 entries scanned for reuse, two scroll-buffer caps of 1048576 (2^20) and two buffer sizes of
 * 65536.
 */
namespace fendevio.data.oledb.core
{
    static class Core_Config__Static
    {
        public const int ConnectionOptions__MaxCacheSize = 64;
        public const int ProgID_To_ClassID__MaxCacheSize = 64;
        public const int InitPropValues__MaxCacheSize = 64;

        public const int ResourceList__InitialSize = 1024;
        public const uint ResourceList__MaxScanForReUse = 1024;

        public const uint GetBytes_MaxSizeForScrollBuffer = 1048576;
        public const uint GetChars_MaxSizeForScrollBuffer = 1048576;

        public const int IBP_SS_WC_BufferSize = 65536;
        public const int SS_BufferSize = 65536;
    }
}
