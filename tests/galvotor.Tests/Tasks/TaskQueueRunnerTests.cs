/*
 * Checks that TaskQueueRunnerPostPoned.RunAll still returns, with the results of both tasks, when
 * the completion callback of one task throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using galvotor.Library.Tasks;
using Xunit;

namespace galvotor.Tests.Tasks
{
    public class TaskQueueRunnerTests
    {
        [Fact]
        public void RunAllEndsAndRunsTheRestWhenACallbackThrows()
        {
            var runner = new TaskQueueRunnerPostPoned<int>(new TaskQueueRunnerSettings { MaxThreads = 1 });
            // The task is handed over unstarted, and its callback throws on completion.
            runner.AddTask(new Task<int>(() => 1), (result, exception) => { throw new InvalidOperationException("callback"); });
            runner.AddTask(new Task<int>(() => 2));

            // RunAll runs on another thread so that a hang is caught by the timed Wait rather than
            // blocking the test run.
            Task<List<TaskQueueRunnerResult<int>>> run = Task.Run(() => runner.RunAll());

            Assert.True(run.Wait(TimeSpan.FromSeconds(10)), "RunAll did not end");
            // The results are sorted because the order in which they come back is not what is
            // being checked.
            Assert.Equal(new[] { 1, 2 }, run.Result.Select(r => r.Result).OrderBy(n => n));
        }
    }
}
