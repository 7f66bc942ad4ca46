/*
 * Tests pasting plans, keywords and ideas the way the copy, cut and paste commands do it. Clip
 * fills the shared clip buffer of CopyCutPasteHelper and reads it back. The matching Paste is then
 * called with a target account and, below plan level, a list of target groups. Results are read
 * through GetCenterTable, and the checks are that a copy keeps the source, a cut removes it,
 * misses and a cancel write nothing, and the clipboard export gives the expected text.
 */
using System.Data;
using Editor.BLL.EditorDB;
using Editor.BLL.ImportExport.Export;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests
{
    /// <summary>Paste as the copy, cut and paste commands reach it: the clip buffer, then B*.Paste.</summary>
    public class CopyPasteTests
    {
        /// <summary>
        /// Reads column 0 of each row as a long, which relies on the UUID being the first column of
        /// a center table.
        /// </summary>
        private static List<long> Uuids(DataTable aTable) => aTable.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r[0])).ToList();

        /// <summary>
        /// Values are sorted so the comparison does not depend on row order. Duplicates are kept,
        /// so two pasted copies show up twice.
        /// </summary>
        private static List<string> Column(DataTable aTable, string aColumn) => aTable.Rows.Cast<DataRow>().Select(r => r[aColumn].ToString()).OrderBy(x => x).ToList();

        private static CopyCutPasteModel Clip(CopyCutPasteType aType, EDataType aKind, DBKey aKey, params long[] aUuids)
        {
            // SetData has to come before GetData. GetData returns the clip just stored, and Paste
            // then receives it as its model.
            CopyCutPasteHelper.SetData(aType, aKind, aKey, aUuids.ToList());
            return CopyCutPasteHelper.GetData();
        }

        [Fact]
        public void A_copied_plan_is_pasted_with_its_groups_and_their_keywords_and_the_source_is_kept()
        {
            DBKey key = TestData.NewAccount("copy plan");
            long plan = BPlan.Insert(key, new MPlan { ID = 11, Name = "shoes", Budget = 50, OnlineStatus = EOnlineStatus.Online });
            long group = BGroup.Insert(key, new MGroup { ID = 12, PlanUUID = plan, Name = "red" });
            BKeyword.Insert(key, new MKeyword { ID = 13, GroupUUID = group, Word = "red shoes" });

            // The source plan has ID 11, budget 50 and status Online. The asserts below expect the
            // copy to keep the name and budget but to have ID 0 and OnlineStatus Local.
            Assert.True(BPlan.Paste(null, key, Clip(CopyCutPasteType.COPY, EDataType.PLAN, key, plan)));

            // With EDataType.Account and -1, the center table spans the whole account, so two rows
            // mean the source plus exactly one copy.
            DataTable plans = BPlan.GetCenterTable(key, EDataType.Account, -1);
            Assert.Equal(2, plans.Rows.Count);
            Assert.Contains(plan, Uuids(plans));
            long copy = Uuids(plans).Single(u => u != plan);
            MPlan pasted = BPlan.GetByIndex(key, copy, null);
            Assert.Equal(("shoes", 50d, 0L, EOnlineStatus.Local), (pasted.Name, pasted.Budget, pasted.ID, pasted.OnlineStatus));
            DataTable groups = BGroup.GetCenterTable(key, EDataType.Plan, copy);
            Assert.Equal(new List<string> { "red" }, Column(groups, DBColumnName.MGroup.Name));
            // The pasted group has the source's name under a new UUID. The keyword under it is
            // copied too, and the source plan keeps its own keyword.
            Assert.NotEqual(group, Uuids(groups).Single());
            Assert.Equal(new List<string> { "red shoes" }, Column(BKeyword.GetCenterTable(key, EDataType.Plan, copy), "Word"));
            Assert.Equal(new List<string> { "red shoes" }, Column(BKeyword.GetCenterTable(key, EDataType.Plan, plan), "Word"));
        }

        [Fact]
        public void A_cut_plan_is_pasted_and_the_source_goes_to_the_recycle_bin_with_its_groups()
        {
            DBKey key = TestData.NewAccount("cut plan");
            long plan = BPlan.Insert(key, new MPlan { Name = "hats" });
            long group = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "caps" });
            long keyword = BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "cap" });

            // After the cut, the account holds one plan, one group and one keyword, all with new
            // UUIDs. The source group and keyword no longer come back from GetByIndex.
            Assert.True(BPlan.Paste(null, key, Clip(CopyCutPasteType.CUT, EDataType.PLAN, key, plan)));

            long moved = Uuids(BPlan.GetCenterTable(key, EDataType.Account, -1)).Single();
            Assert.NotEqual(plan, moved);
            Assert.Equal(new List<string> { "caps" }, Column(BGroup.GetCenterTable(key, EDataType.Account, -1), DBColumnName.MGroup.Name));
            Assert.Equal(new List<string> { "cap" }, Column(BKeyword.GetCenterTable(key, EDataType.Account, -1), "Word"));
            Assert.Null(BGroup.GetByIndex(key, group, null));
            Assert.Null(BKeyword.GetByIndex(key, keyword, null));
        }

        [Fact]
        public void Keywords_are_pasted_into_each_of_two_groups_kept_on_copy_and_removed_on_cut()
        {
            DBKey key = TestData.NewAccount("keywords");
            long plan = BPlan.Insert(key, new MPlan { Name = "p" });
            long source = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "source" });
            long a = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "a" });
            long b = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "b" });
            long k1 = BKeyword.Insert(key, new MKeyword { GroupUUID = source, Word = "one", Price = 1.5 });
            long k2 = BKeyword.Insert(key, new MKeyword { GroupUUID = source, Word = "two" });

            // Copying k1 and k2 into groups a and b gives each group its own pair. The source
            // group still lists k1 and k2, in their order.
            Assert.True(BKeyword.Paste(null, key, new List<long> { a, b }, Clip(CopyCutPasteType.Copy, EDataType.KEYWORD, key, k1, k2)));
            Assert.Equal(new List<string> { "one", "two" }, Column(BKeyword.GetCenterTable(key, EDataType.Group, a), "Word"));
            Assert.Equal(new List<string> { "one", "two" }, Column(BKeyword.GetCenterTable(key, EDataType.Group, b), "Word"));
            Assert.Equal(new List<long> { k1, k2 }, Uuids(BKeyword.GetCenterTable(key, EDataType.Group, source)));

            // Cutting k1 into both groups adds one more "one" to each and leaves only k2 in the
            // source, so group a then lists one, one, two.
            Assert.True(BKeyword.Paste(null, key, new List<long> { a, b }, Clip(CopyCutPasteType.Cut, EDataType.KEYWORD, key, k1)));
            Assert.Equal(new List<long> { k2 }, Uuids(BKeyword.GetCenterTable(key, EDataType.Group, source)));
            Assert.Equal(new List<string> { "one", "one", "two" }, Column(BKeyword.GetCenterTable(key, EDataType.Group, a), "Word"));
            // The test expects b's first row to be a copy of k1, carrying its price 1.5.
            Assert.Equal(1.5, BKeyword.GetByIndex(key, Uuids(BKeyword.GetCenterTable(key, EDataType.Group, b))[0], null).Price);
        }

        [Fact]
        public void A_cut_into_another_account_removes_the_source_from_its_own_file()
        {
            DBKey from = TestData.NewAccount("from");
            DBKey to = TestData.NewAccount("to");
            long fromGroup = BGroup.Insert(from, new MGroup { PlanUUID = BPlan.Insert(from, new MPlan { Name = "p" }), Name = "g" });
            long toGroup = BGroup.Insert(to, new MGroup { PlanUUID = BPlan.Insert(to, new MPlan { Name = "q" }), Name = "h" });
            long idea = BIdea.Insert(from, new MIdea { GroupUUID = fromGroup, Title = "sale" });

            // The clip is taken under the from key while Paste gets the to key, so the idea
            // crosses accounts. The cut then leaves the from account with no idea rows.
            Assert.True(BIdea.Paste(null, to, new List<long> { toGroup }, Clip(CopyCutPasteType.Cut, EDataType.Idea, from, idea)));

            Assert.Equal(new List<string> { "sale" }, Column(BIdea.GetCenterTable(to, EDataType.Group, toGroup), "Title"));
            Assert.Empty(Uuids(BIdea.GetCenterTable(from, EDataType.Account, -1)));
        }

        [Fact]
        public void Nothing_is_pasted_without_an_existing_target_or_a_found_source_and_a_cancel_leaves_no_rows()
        {
            DBKey key = TestData.NewAccount("misses");
            long plan = BPlan.Insert(key, new MPlan { Name = "p" });
            long group = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "g" });
            long other = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "o" });
            long keyword = BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "w" });

            // The group's UUID is no row of the Idea table; a plan is no group.
            Assert.False(BIdea.Paste(null, key, new List<long> { other }, Clip(CopyCutPasteType.Copy, EDataType.Idea, key, group)));
            Assert.False(BKeyword.Paste(null, key, new List<long> { plan }, Clip(CopyCutPasteType.Cut, EDataType.Keyword, key, keyword)));
            // An empty target list leaves nowhere to paste, so this call returns false like the
            // misses above.
            Assert.False(BKeyword.Paste(null, key, new List<long>(), Clip(CopyCutPasteType.Copy, EDataType.Keyword, key, keyword)));

            // The task has a no-op callback and is cancelled before Paste runs, so even a cut
            // writes nothing.
            var task = new TaskCommand(key, "paste", (t, a) => { }, ETaskType.EXCUTE_ONLY, true) { IsCancel = true };
            Assert.False(BKeyword.Paste(task, key, new List<long> { other }, Clip(CopyCutPasteType.Cut, EDataType.Keyword, key, keyword)));

            // Nothing reached the other group, and the source keyword is still in its group.
            // Neither the failed cut nor the cancelled one removed it.
            Assert.Empty(Uuids(BKeyword.GetCenterTable(key, EDataType.Group, other)));
            Assert.Equal(new List<long> { keyword }, Uuids(BKeyword.GetCenterTable(key, EDataType.Group, group)));
        }

        [Fact]
        public void The_clipboard_export_gives_the_items_as_a_tab_separated_table()
        {
            DBKey key = TestData.NewAccount("export");
            long group = BGroup.Insert(key, new MGroup { PlanUUID = BPlan.Insert(key, new MPlan { Name = "p" }), Name = "g" });
            long keyword = BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "blue\tshoes", Price = 2.5 });
            string written = null;
            // ClipboardWriter is swapped for a delegate that keeps the text, so the exported text
            // lands in written for the asserts.
            ExportClipboard.ClipboardWriter = t => written = t;

            Assert.True(new KeywordExportClipboard(null, key, new List<long> { keyword }, new ExportSelectModel()).ExportToClipboard());
            // The text is lines joined by CRLF, with cells split by tabs. RemoveEmptyEntries drops
            // a trailing empty line, leaving the header and one row.
            string[] lines = written.Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
            string[] header = lines[0].Split('\t');
            string[] row = lines[1].Split('\t');
            Assert.Equal(2, lines.Length);
            // The tab inside the word comes out as a space, so the row keeps as many cells as the
            // header. Cells are found by header name, not by position.
            Assert.Equal("blue shoes", row[Array.IndexOf(header, "Word")]);
            Assert.Equal("2.5", row[Array.IndexOf(header, "Price")]);
            // A group UUID is no keyword row, so there is nothing to export and the call returns
            // false.
            Assert.False(new KeywordExportClipboard(null, key, new List<long> { group }, new ExportSelectModel()).ExportToClipboard());
        }
    }
}
