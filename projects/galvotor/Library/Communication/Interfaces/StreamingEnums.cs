namespace galvotor.Library.Communication.Interfaces
{
    /// <summary>
    /// Which end of a stream connection a <see cref="StreamConnectionHolder"/> describes.
    /// </summary>
    public enum StreamingClientTypeEnum
    {
        Server = 0,
        Client
    }

    /// <summary>
    /// How a <see cref="StreamConnectionHolder"/> carries its items: an enumerable Stream, or a
    /// channel Reader/Writer.
    /// </summary>
    public enum StreamingTypeEnum
    {
        Enumerable = 0,
        Channel
    }
}
