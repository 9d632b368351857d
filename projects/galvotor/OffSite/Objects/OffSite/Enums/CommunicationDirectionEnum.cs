/*
 * Two directions, upload (0) and download (1); an unset field reads upload.
 */
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.OffSite.Enums
{
    [PublicAPI]
    public enum CommunicationDirectionEnum
    {
        upload,
        download
    }
}
