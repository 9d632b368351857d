namespace galvotor.Library.Communication
{
    /// <summary>
    /// Header names of the HTTP transport: a request carrying the message header is a
    /// communication message; the others name the file sent or asked for.
    /// </summary>
    public static class StaticStringsHelper
    {
        public const string GalvotorMessageHeader = "GalvotorMessage";
        public const string GalvotorFileIdMessageHeader = "GalvotorFileId";
        public const string GalvotorGetStreamWithIdMessageHeader = "GalvotorGetStreamWithId";
    }
}
