/*
 * Settable state of an OffSite database session: ids, workflow, auto-execute stages, flags, four
 * timestamps, a status with its description, a version and two paths. AutoExecuteTypes is a flags
 * enum, so Import | Export gives 5; Status names may share one value, as Work and Created do.
 */
using galvotor.OffSite.Objects.OffSite.Enums;
using JetBrains.Annotations;
using System;

namespace galvotor.OffSite.Objects.OffSite
{
    [PublicAPI]
    public interface IOffSiteDatabaseSession
    {
        string Id { get; set; }
        string WorkflowId { get; set; }
        string WorkflowName { get; set; }
        AutoExecuteTypesEnum AutoExecuteTypes { get; set; }
        bool IsActive { get; set; }
        string CreatedBySessionId { get; set; }
        bool IsDeleted { get; set; }
        DateTimeOffset LastActiveTime { get; set; }
        DateTimeOffset LocalTimeStamp { get; set; }
        DateTimeOffset ServerTimeStamp { get; set; }
        DateTimeOffset StartTime { get; set; }
        OffSiteDatabaseSessionStatusEnum Status { get; set; }
        string StatusDescription { get; set; }
        long Version { get; set; }
        string DatabasePath { get; set; }
        string ApplicationPath { get; set; }

    }
}
