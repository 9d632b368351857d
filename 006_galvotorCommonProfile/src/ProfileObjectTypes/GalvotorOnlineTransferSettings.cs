using galvotor.Library.Language.Objects.Attributes;

using galvotor.Common.Profile.Enums;

namespace galvotor.Common.Profile.ProfileObjectTypes
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Has no settings of its own, so validation relies entirely on the base manager.
    /// </summary>
    [DataContract]
    [LanguageDisplayName(name: "Send to d-basics Portal")]
    public class GalvotorOnlineTransferSettings : Interfaces.IFileTransferSettings
    { }
}
