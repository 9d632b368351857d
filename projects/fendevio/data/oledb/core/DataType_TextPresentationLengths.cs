/*
 * Text lengths per type as ushort constants, plus iUnexpected, an int of -1 that no ushort can
 * hold, which keeps it apart from every real length.
 */
namespace fendevio.data.oledb.core
{
    static class DataType_TextPresentationLengths
    {
        public const int iUnexpected = -1;

        public const ushort EMPTY = 0;
        public const ushort NULL = 0;

        /// <summary>
        /// Each integer width fits its longest decimal text: -128 is 4 characters, 255 is 3,
        /// -2147483648 is 11 and 4294967295 is 10.
        /// </summary>
        public const ushort I1 = 4;
        public const ushort I2 = 6;
        public const ushort I4 = 11;
        public const ushort I8 = 20;

        public const ushort UI1 = 3;
        public const ushort UI2 = 5;
        public const ushort UI4 = 10;
        public const ushort UI8 = 20;

        public const ushort R4 = 40;
        public const ushort R8 = 40;

        public const ushort CY = 21;

        public const ushort DECIMAL = 64;
        public const ushort NUMERIC = 64;

        public const ushort GUID = 38;
        public const ushort BOOL = 5;

        public const ushort DBDATE = 40;
        public const ushort DBTIME = 40;
        public const ushort DBTIME2 = 40;
        public const ushort DBTIMESTAMP = 40;
        public const ushort DBTIMESTAMPOFFSET = 40;

        public const ushort TimeSpan = 40;
    }
}
