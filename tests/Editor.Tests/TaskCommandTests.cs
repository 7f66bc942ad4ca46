/*
 * Tests the TaskCommand life cycle. Excute runs the worker delegate given to the constructor, and
 * ReportValue passes value and total to ValueReported listeners. Complate ends the task, and only
 * its first call sets Result and Message. A cancelled worker and a throwing worker both end
 * completed with a null Result.
 */
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Xunit;

namespace Editor.Tests
{
    public class TaskCommandTests
    {
        [Fact]
        public void The_first_completion_stands_and_progress_reaches_the_listener()
        {
            var reported = new List<double>();
            bool? seen = null;
            var task = new TaskCommand(new DBKey { Key = "1" }, "work", (t, args) =>
            {
                t.ReportValue(1, 2);
                t.Complate(true, null, "done");
                // This second Complate is ignored: Result stays true and Message stays "done".
                t.Complate(false, null, "again");
            }, ETaskType.Task, true);
            // Listeners get value and total; 1 of 2 gives the single recorded 0.5.
            task.ValueReported += (value, total) => reported.Add(value / total);
            task.Completed += t => seen = t.Result;

            task.Excute(new object[0]);

            Assert.Equal(new[] { 0.5 }, reported);
            Assert.True(seen);
            Assert.Equal("done", task.Message);
        }

        [Fact]
        public void A_cancelled_worker_completes_with_no_result_and_a_throwing_one_too()
        {
            var cancelled = new TaskCommand(null, "work", (t, args) =>
            {
                // The worker checks IsCancel itself and completes with a null result.
                if (t.IsCancel) { t.Complate(null, null, "cancel"); return; }
                t.Complate(true);
            }, ETaskType.Task, true) { IsCancel = true };
            cancelled.Excute(null);
            Assert.True(cancelled.IsCompleted);
            Assert.Null(cancelled.Result);

            // Excute must not let the exception escape; the task still ends completed, with a null
            // Result, and raises Finished.
            var broken = new TaskCommand(null, "work", (t, args) => throw new InvalidOperationException("x"), ETaskType.Task, true);
            var finished = false;
            broken.Finished += t => finished = true;
            broken.Excute(null);
            Assert.True(broken.IsCompleted);
            Assert.Null(broken.Result);
            Assert.True(finished);
        }
    }
}
