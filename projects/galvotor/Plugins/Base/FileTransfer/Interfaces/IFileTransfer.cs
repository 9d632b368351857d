/*
 * Describes a file transfer through its settings and the list of action data holders it carries.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.Plugins.Base.FileTransfer.Configuration;
using System.Collections.Generic;

namespace galvotor.Plugins.Base.FileTransfer.Interfaces
{
    public interface IFileTransfer
    {
        IFileTransferSettings Settings { get; }

        List<IActionDataHolder> ActionDatas { get; }      
    }
}
