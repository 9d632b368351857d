using galvotor.Common.Objects.Scheduling;
using galvotor.Common.Scheduling;
using Xunit;

namespace galvotor.Tests.App
{
    /// <summary>
    /// The Scheduler registers the program's scheduled run (App.exe with the account's and the
    /// user's arguments) with the Windows Task Scheduler, through the TaskScheduler package. This
    /// system has no Task Scheduler: the package's TaskService fails in its type initializer
    /// (NotSupportedException "The Task Scheduler library version for this system cannot be
    /// determined"), which also ends the test runner with an error, so only the description is
    /// tested here.
    /// </summary>
    public class SchedulerTests
    {
        [Fact]
        public void TheScheduledRunIsDescribedWithTheProgramAndTheArgumentsOfTheAccountAndUser()
        {
            var scheduler = new Scheduler("/opt/offsite/App.exe", "App", new ApplicationStartObject { AccountId = "a1", UserId = "u1" });

            Assert.Equal(@"/opt/offsite/App.exe\r\n-AccountId=a1 -UserId=u1\r\n/opt/offsite", scheduler.GetTaskDescriptionForCreation("ignored"));
        }
    }
}
