/*
 * File transfer action with a technical name and localized display name that can report
 * compatibility with another action.
 */
using galvotor.Library.Language.Objects;

namespace galvotor.Plugins.Base.FileTransfer.Interfaces
{
    public interface IFileTransferAction
    {
        string TechnicalName { get; }
        ILocalizedString DisplayName { get; }

        bool IsCompatibleWith(IFileTransferAction fileTransferAction);

    }
}
