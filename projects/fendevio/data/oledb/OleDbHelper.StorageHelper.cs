/*
 * Unsigned mode constants: access values READ, WRITE and READWRITE are 0 to 2, and the four
 * sharing values are multiples of 16.
 */
namespace fendevio.data.oledb
{
    public static class OleDbStorageMode
    {
        public const uint READ = 0;
        public const uint WRITE = 1;
        public const uint READWRITE = 2;
        public const uint SHARE_DENY_NONE = 64;
        public const uint SHARE_DENY_READ = 48;
        public const uint SHARE_DENY_WRITE = 32;
        public const uint SHARE_EXCLUSIVE = 16;
    }
}
