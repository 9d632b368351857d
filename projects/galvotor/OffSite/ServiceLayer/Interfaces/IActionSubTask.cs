using System;
using System.Collections.Generic;

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// A sub task of an action: the profile object types it needs, whether its files keep a
    /// history, and the file lists it creates (see IMappingRegistrationService.RegisterActionSubTask).
    /// </summary>
    public interface IActionSubTask
    {
        List<Type> ProfileObjectTypes { get; set; }

        bool HasHistory { get; set; }

        List<FileListWithType> FileList { get; set; }
    }
}
