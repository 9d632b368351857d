using galvotor.Common.Objects.Account;

namespace galvotor.Common.UI.Scheduling.Model
{
    /// <summary>
    /// One schedule as the schedule views show and edit it.
    /// </summary>
    public class ScheduleModel
    {
        public ScheduleModel()
        {
        }

        public ScheduleModel(OfflineSchedule offlineSchedule)
        {
            OfflineSchedule = offlineSchedule;
        }

        public OfflineSchedule OfflineSchedule { get; set; }
    }
}
