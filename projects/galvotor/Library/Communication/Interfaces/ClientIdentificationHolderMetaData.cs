namespace galvotor.Library.Communication.Interfaces
{
    /// <summary>
    /// Info about a connected client, kept with its <see cref="ClientMetaData"/>.
    /// </summary>
    public class ClientIdentificationHolderMetaData
    {
        public ClientIdentificationHolderMetaData() { }
    }
}
