/*
 * Marks the Galvotor Online target as a serializable transfer settings type with no fields.
 */
using galvotor.Library.Language.Objects.Attributes;


namespace galvotor.Common.Profile.ProfileObjectTypes
{
    using System.Runtime.Serialization;

    [DataContract]
    [LanguageDisplayName("Send to d-basics Portal")]
    public class GalvotorOnlineTransferSettings : Interfaces.IFileTransferSettings
    { }
}
