/*
 * Checks that LIFOTaskTimer keeps only the newest waiting request. While the first task blocks in
 * the callback, two more are added; once it is released, only the third runs. The events hand
 * control between the test thread and the timer's thread. The first task finds its TaskCancel flag
 * set by the time it is released, and the skipped second task is marked cancelled too.
 */
using Editor.Domain.Common.TaskQueue;
using Xunit;

namespace Editor.Tests
{
    public class LIFOTaskTimerTests
    {
        [Fact]
        public void Of_the_requests_queued_while_one_runs_only_the_newest_runs_next()
        {
            var started = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            var done = new ManualResetEventSlim();
            var ran = new List<string>();
            var timer = new LIFOTaskTimer(state =>
            {
                var name = (string)((object[])state.TaskParam)[0];
                if (name == "first") { started.Set(); release.Wait(); }
                lock (ran) ran.Add(name + (state.TaskCancel ? ":cancelled" : ""));
                if (name == "third") done.Set();
            });

            var first = new LIFOTaskState(new object[] { "first" });
            timer.AddTask(first);
            Assert.True(started.Wait(5000));
            var second = new LIFOTaskState(new object[] { "second" });
            timer.AddTask(second);
            timer.AddTask(new LIFOTaskState(new object[] { "third" }));
            release.Set();

            Assert.True(done.Wait(5000));
            Assert.Equal(new[] { "first:cancelled", "third" }, ran);
            Assert.True(second.TaskCancel);
        }
    }
}
