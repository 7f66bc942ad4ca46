/*
 * Tests report downloads and the readers of what they store. WriteReport places CSV lines in the
 * platform folder under reports and the account's Key, where Download is expected to find them.
 * Download gets a date range and keeps only the lines inside it. The static Read methods, or
 * GetCenterTable with a date range, then read back what was stored. Further tests cover a wider
 * range after a narrower one, a cancelled task and the range check.
 */
using System.Data;
using Editor.BLL.EditorDB;
using Editor.BLL.Report;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests
{
    public class ReportTests
    {
        private static void WriteReport(DBKey aKey, string aFile, params string[] aLines)
        {
            string folder = Path.Combine(EditorConfig.PlatformFolder, "reports", aKey.Key);
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, aFile), aLines);
        }

        private static TaskCommand Task(DBKey aKey)
        {
            return new TaskCommand(aKey, "report", null, ETaskType.Background, true);
        }

        [Fact]
        public void The_account_report_download_keeps_only_the_range_and_the_views_read_it()
        {
            DBKey key = TestData.NewAccount("report");
            WriteReport(key, "account.csv", "date,keyword,queryword,region,impressions,clicks,cost",
                "2026-12-01,shoes,red shoes,北京,100,10,5.5",
                "2026-12-02,shoes,shoes,上海,50,4,2",
                "2026-12-09,boots,boots,北京,70,7,3");

            // Only the first two CSV lines fall in the downloaded range. Over a wider read range,
            // the totals are 100 + 50 = 150 and 10 + 4 = 14; the third line's 70 and 7 were never
            // stored.
            Assert.True(new BAccountReport(Task(key)).Download(new DateTime(2026, 12, 1), new DateTime(2026, 12, 2)));

            DataTable total = BAccountReport.ReadTotal(key, new DateTime(2026, 11, 1), new DateTime(2026, 12, 31));
            Assert.Equal(150L, Convert.ToInt64(total.Rows[0]["展现"]));
            Assert.Equal(14L, Convert.ToInt64(total.Rows[0]["点击"]));
            // Reading back a single day gives one row: the region of the first CSV line.
            DataTable regions = BAccountReport.ReadRegions(key, new DateTime(2026, 12, 1), new DateTime(2026, 12, 1));
            Assert.Single(regions.Rows);
            Assert.Equal("北京", regions.Rows[0]["地域"]);
        }

        [Fact]
        public void The_editor_report_download_gives_each_listed_item_its_figures_for_the_range()
        {
            DBKey key = TestData.NewAccount("editor report");
            long plan = BPlan.Insert(key, new MPlan { ID = 501, Name = "p" });
            long group = BGroup.Insert(key, new MGroup { PlanUUID = plan, ID = 601, Name = "g" });
            BKeyword.Insert(key, new MKeyword { GroupUUID = group, ID = 7001, Word = "a" });
            BKeyword.Insert(key, new MKeyword { GroupUUID = group, ID = 7002, Word = "b" });
            WriteReport(key, "editor.csv", "date,type,id,impressions,clicks,cost",
                "2026-12-03,Keyword,7001,30,3,1.5",
                "2026-12-04,Keyword,7001,10,1,0.5",
                "2026-12-20,Keyword,7002,99,9,9");

            // Keyword 7001 has two lines inside the range, so its clicks are 3 + 1 = 4. Keyword
            // 7002's only line lies outside the range, so its clicks cell stays DBNull even though
            // the read range covers that day.
            Assert.True(new BEditorReport(Task(key)).Download(new DateTime(2026, 12, 1), new DateTime(2026, 12, 10), false));

            DataTable rows = BKeyword.GetCenterTable(key, EDataType.Account, -1, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));
            DataRow a = rows.Select("Word = 'a'")[0];
            DataRow b = rows.Select("Word = 'b'")[0];
            Assert.Equal(4L, Convert.ToInt64(a["点击"]));
            Assert.Equal(DBNull.Value, b["点击"]);
        }

        [Fact]
        public void A_wider_range_than_the_one_held_is_downloaded_without_being_forced()
        {
            DBKey key = TestData.NewAccount("editor report wider");
            long plan = BPlan.Insert(key, new MPlan { ID = 502, Name = "p" });
            long group = BGroup.Insert(key, new MGroup { PlanUUID = plan, ID = 602, Name = "g" });
            BKeyword.Insert(key, new MKeyword { GroupUUID = group, ID = 7003, Word = "c" });
            WriteReport(key, "editor.csv", "date,type,id,impressions,clicks,cost",
                "2026-12-03,Keyword,7003,30,3,1.5",
                "2026-12-20,Keyword,7003,99,9,9");
            Assert.True(new BEditorReport(Task(key)).Download(new DateTime(2026, 12, 1), new DateTime(2026, 12, 10), false));

            // The second call widens the end of the range, with the last argument still false.
            // Clicks of 3 + 9 = 12 show that the line outside the first range was fetched this
            // time.
            Assert.True(new BEditorReport(Task(key)).Download(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31), false));

            DataTable rows = BKeyword.GetCenterTable(key, EDataType.Account, -1, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));
            Assert.Equal(12L, Convert.ToInt64(rows.Rows[0]["点击"]));
        }

        [Fact]
        public void A_cancelled_download_is_not_completed_as_done()
        {
            DBKey key = TestData.NewAccount("report cancel");
            WriteReport(key, "account.csv", "date,keyword,queryword,region,impressions,clicks,cost",
                "2026-12-01,shoes,red shoes,北京,100,10,5.5");
            TaskCommand task = Task(key);
            task.IsCancel = true;

            // Download returns false for a task that was cancelled beforehand.
            Assert.False(new BAccountReport(task).Download(new DateTime(2026, 12, 1), new DateTime(2026, 12, 2)));
            // Complate is still called with true and a message, yet the task ends completed with a
            // null Result.
            task.Complate(true, null, "报表-下载完成");

            Assert.True(task.IsCompleted);
            Assert.Null(task.Result);
        }

        [Fact]
        public void A_range_that_ends_before_it_starts_is_refused()
        {
            // An end one day before the start gives a non-null result. Start and end on the same
            // day give null, so a one-day range is accepted.
            Assert.NotNull(BAccountReport.ValidateRange(1, new DateTime(2026, 12, 5), new DateTime(2026, 12, 4)));
            Assert.Null(BAccountReport.ValidateRange(1, new DateTime(2026, 12, 4), new DateTime(2026, 12, 4)));
        }
    }
}
