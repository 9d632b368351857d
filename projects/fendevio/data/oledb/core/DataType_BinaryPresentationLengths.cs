/*
 * Holds only iUnexpected, -1, a negative int marker.
 */
namespace fendevio.data.oledb.core
{
    static class DataType_BinaryPresentationLengths
    {
        public const int iUnexpected = -1;
    }
}
