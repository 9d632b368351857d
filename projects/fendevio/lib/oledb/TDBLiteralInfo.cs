/*
 * Managed copy of one OLE DB literal description, filled by TDBLiteralInfo_Buffer.GetValues.
 */
namespace fendevio.lib.oledb {
    public sealed class TDBLiteralInfo {
        public string
            LiteralValue,
            InvalidChars,
            InvalidStartingChars;
        public DBLITERAL
            lt;
        public bool
            fSupported;
        public uint
            cchMaxLen;
    }
}
