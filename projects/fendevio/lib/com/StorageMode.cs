/*
 * Lists the STGM flags used to open structured storage; access, sharing and transaction bits are
 * ORed together. DIRECT, READ and Read are all 0, so they are what remains when no other bit of
 * their group is set.
 */
using System;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/aa380337(v=vs.85).aspx
    [FlagsAttribute]
    public enum StorageMode : UInt32
    {
        DIRECT = 0x00000000,
        TRANSACTED = 0x00010000,
        SIMPLE = 0x08000000,

        /// <summary>
        /// Pick one access value and one sharing value. For example, READWRITE | SHARE_EXCLUSIVE is
        /// 0x2 | 0x10 = 0x12. SHARE_DENY_READ (0x30) contains the bits of both SHARE_DENY_WRITE and
        /// SHARE_EXCLUSIVE, so compare the sharing field as a whole rather than bit by bit.
        /// </summary>
        READ = 0x00000000,
        WRITE = 0x00000001,
        READWRITE = 0x00000002,

        SHARE_DENY_NONE = 0x00000040,
        SHARE_DENY_READ = 0x00000030,
        SHARE_DENY_WRITE = 0x00000020,
        SHARE_EXCLUSIVE = 0x00000010,

        PRIORITY = 0x00040000,

        DELETEONRELEASE = 0x04000000,
        Read = READ
    }
}
