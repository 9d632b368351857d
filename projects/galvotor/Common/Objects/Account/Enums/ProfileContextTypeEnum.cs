// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Context a stored profile belongs to. NotSet is zero and is not a valid context.
    /// </summary>
    public enum ProfileContextTypeEnum
    {
        NotSet = 0,
        FileExport = 1,
        FileTransfer = 2,
        Schedule = 3,
    }
}
