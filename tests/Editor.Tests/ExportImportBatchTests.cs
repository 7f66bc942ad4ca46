using Editor.BLL.EditorDB;
using Editor.BLL.ImportExport.Batch;
using Editor.BLL.ImportExport.Export;
using Editor.BLL.ImportExport.Import;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Xunit;

namespace Editor.Tests
{
    public class ExportImportBatchTests
    {
        /// <summary>
        /// Points downloads at a fresh temp folder once per test process, so exports never mix with
        /// other runs and the export's file path can be checked against it.
        /// </summary>
        static ExportImportBatchTests()
        {
            EditorConfig.DownloadFolder = Path.Combine(Path.GetTempPath(), "editor-downloads-" + Guid.NewGuid().ToString("N"));
        }

        private static TaskCommand Task(DBKey aKey)
        {
            return new TaskCommand(aKey, "test", null, ETaskType.ExportImport, true);
        }

        /// <summary>
        /// Filter for rows whose parent column equals aParent. Children of a copy are found through
        /// the copy's own UUID, because an import into another account gives new UUIDs.
        /// </summary>
        private static List<SqlWhere> Under(string aColumn, long aParent)
        {
            return new List<SqlWhere> { new SqlWhere { ColumnName = aColumn, Operator = ESqlOperator.Equal, Values = { aParent } } };
        }

        /// <summary>The model's values but its own and its parent's UUID.</summary>
        private static string Values(object aModel)
        {
            // Every property but those ending in "UUID" (own, PlanUUID, GroupUUID) must match. ID
            // is included, so the import must keep it.
            return string.Join("|", aModel.GetType().GetProperties().Where(p => !p.Name.EndsWith("UUID")).Select(p => p.Name + "=" + p.GetValue(aModel)));
        }

        [Fact]
        public void Plans_exported_with_their_groups_and_keywords_import_into_a_new_account_as_the_same_rows()
        {
            // Made in the usual order, so the file's UUIDs interleave the kinds.
            DBKey source = TestData.NewAccount("export");
            // The name's comma and quotes, like the group's newline and the URL's comma below,
            // must survive CSV quoting out and back.
            long shoes = BPlan.Insert(source, new MPlan { ID = 11, Name = "shoes, \"red\"", Budget = 12.5, Pause = EPause.Pause, Schedule = "1-5" });
            long men = BGroup.Insert(source, new MGroup { PlanUUID = shoes, Name = "men", Price = 1.25 });
            BKeyword.Insert(source, new MKeyword { GroupUUID = men, Word = "boots", MatchType = 2, Price = 0.7, Url = "http://a/?x=1,2" });
            // Ideas are not selected for export, so the target must end up with none.
            BIdea.Insert(source, new MIdea { GroupUUID = men, Title = "not chosen" });
            long women = BGroup.Insert(source, new MGroup { PlanUUID = shoes, Name = "women\nand girls" });
            BKeyword.Insert(source, new MKeyword { GroupUUID = women, Word = "heels" });
            // A deleted keyword must not be exported: the target gets three keywords, not four.
            long gone = BKeyword.Insert(source, new MKeyword { GroupUUID = women, Word = "gone" });
            BKeyword.Delete(source, new List<long> { gone });
            long hats = BPlan.Insert(source, new MPlan { Name = "hats" });
            long caps = BGroup.Insert(source, new MGroup { PlanUUID = hats, Name = "caps" });
            BKeyword.Insert(source, new MKeyword { GroupUUID = caps, Word = "caps", Url = "http://caps" });
            // Not in the export's list, so it must not reach the target.
            BPlan.Insert(source, new MPlan { Name = "not chosen" });

            var export = new PlanExportCsv(Task(source), source, new List<long> { shoes, hats }, new ExportSelectModel { ExportGroup = true, ExportKeyword = true });
            Assert.True(export.ToPlanExport());
            Assert.StartsWith(EditorConfig.DownloadFolder, export.FilePath);

            DBKey target = TestData.NewAccount("import");
            AdvEditResult result = CsvImport.Import(Task(target), target, export.FilePath);

            Assert.True(result.Result);
            // 8 = 2 plans + 3 groups + 3 keywords. The deleted keyword, the idea and the unchosen
            // plan are not counted.
            Assert.Equal(8, result.SuccessCount);
            Assert.Equal(2, BPlan.GetList(target, null).Count);
            Assert.Equal(3, BGroup.GetList(target, null).Count);
            Assert.Equal(3, BKeyword.GetList(target, null).Count);
            Assert.Empty(BIdea.GetList(target, null));
            // Copies are matched to originals by name, because their UUIDs differ.
            foreach (MPlan original in new[] { shoes, hats }.Select(p => BPlan.GetByIndex(source, p, null)))
            {
                MPlan plan = Assert.Single(BPlan.GetList(target, null), p => p.Name == original.Name);
                Assert.Equal(Values(original), Values(plan));
                foreach (MGroup group in BGroup.GetList(source, Under(DBColumnName.MGroup.PlanUUID, original.UUID)))
                {
                    MGroup copy = Assert.Single(BGroup.GetList(target, Under(DBColumnName.MGroup.PlanUUID, plan.UUID)), g => g.Name == group.Name);
                    Assert.Equal(Values(group), Values(copy));
                    // Sequences are compared in order, so the keywords must also come back in the
                    // same order.
                    Assert.Equal(BKeyword.GetList(source, Under("GroupUUID", group.UUID)).Select(Values),
                                 BKeyword.GetList(target, Under("GroupUUID", copy.UUID)).Select(Values));
                }
            }
        }

        [Fact]
        public void Importing_into_the_exported_account_changes_the_rows_whose_ids_match_and_adds_none()
        {
            DBKey key = TestData.NewAccount("reimport");
            long plan = BPlan.Insert(key, new MPlan { Name = "spring" });
            long group = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "tulips", Price = 2 });
            var export = new GroupExportCsv(Task(key), key, new List<long> { group }, new ExportSelectModel { ExportKeyword = true });
            Assert.True(export.ToGroupExport());
            // Changes the stored group after the export, so the import has values to write back.
            TestData.Execute(key, "UPDATE \"Group\" SET \"dt9SEYLtt\" = 'renamed', \"Price\" = 9");

            AdvEditResult result = CsvImport.Import(Task(key), key, export.FilePath);

            // Only the group is counted: the export had no keywords to write.
            Assert.Equal(1, result.SuccessCount);
            MGroup back = Assert.Single(BGroup.GetList(key, null));
            // Same UUID and parent means the row was updated in place, not re-added.
            Assert.Equal((group, plan, "tulips", 2.0), (back.UUID, back.PlanUUID, back.Name, back.Price));
        }

        [Fact]
        public void Importing_into_another_account_adds_the_rows_and_changes_none_of_its_own()
        {
            DBKey source = TestData.NewAccount("from");
            long plan = BPlan.Insert(source, new MPlan { Name = "spring" });
            long tulips = BGroup.Insert(source, new MGroup { PlanUUID = plan, Name = "tulips" });
            long bulbs = BKeyword.Insert(source, new MKeyword { GroupUUID = tulips, Word = "bulbs" });
            // The other account's own rows have the same UUIDs as the file's.
            DBKey other = TestData.NewAccount("other");
            long own = BPlan.Insert(other, new MPlan { Name = "autumn" });
            long roses = BGroup.Insert(other, new MGroup { PlanUUID = own, Name = "roses" });
            // The clash the test relies on: this account's plan has the source plan's UUID, and
            // its group has the next one.
            Assert.Equal((plan, plan + 1), (own, roses));
            var export = new PlanExportCsv(Task(source), source, new List<long> { plan }, new ExportSelectModel { ExportGroup = true });
            Assert.True(export.ToPlanExport());
            // A keyword export without its group: the group's UUID names a row of the source only.
            var words = new KeywordExportCsv(Task(source), source, new List<long> { bulbs }, null);
            Assert.True(words.ToKeywordExport());

            // The keyword-only file writes nothing here, since its keyword's group is not one of
            // this account's rows.
            Assert.Equal(0, CsvImport.Import(Task(other), other, words.FilePath).SuccessCount);
            // Plan and group are added as new rows, not written over "autumn" and "roses".
            Assert.Equal(2, CsvImport.Import(Task(other), other, export.FilePath).SuccessCount);

            Assert.Equal("autumn", BPlan.GetByIndex(other, own, null).Name);
            MGroup rosesRow = BGroup.GetByIndex(other, roses, null);
            Assert.Equal(("roses", own), (rosesRow.Name, rosesRow.PlanUUID));
            MPlan spring = Assert.Single(BPlan.GetList(other, null), p => p.Name == "spring");
            // The added group hangs under the added plan, not under the plan that had its old
            // UUID.
            Assert.Equal(spring.UUID, Assert.Single(BGroup.GetList(other, null), g => g.Name == "tulips").PlanUUID);
            Assert.Empty(BKeyword.GetList(other, null));
        }

        [Fact]
        public void Batch_update_changes_only_the_matching_rows_and_the_cells_given()
        {
            DBKey key = TestData.NewAccount("update");
            long plan = BPlan.Insert(key, new MPlan { Name = "p" });
            long group = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "g" });
            long boots = BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "boots", Price = 1, Url = "http://boots" });
            long heels = BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "heels", Price = 1 });

            // Tab-separated with a header naming the columns. An empty cell keeps the old value,
            // unnamed columns such as Url are untouched, and a UUID of no row adds nothing.
            AdvEditResult result = BatchRows.Run(Task(key), key, EDataType.Keyword, EDataType.Type,
                "UUID\tPrice\tWord\n" + boots + "\t3.5\t\n999999\t9\tnew\n");

            // Only the boots row counts. The 999999 row neither updates nor inserts.
            Assert.Equal(1, result.SuccessCount);
            Assert.Equal(2, BKeyword.GetList(key, null).Count);
            MKeyword changed = BKeyword.GetByIndex(key, boots, null);
            Assert.Equal((3.5, "boots", "http://boots", group), (changed.Price, changed.Word, changed.Url, changed.GroupUUID));
            Assert.Equal(1.0, BKeyword.GetByIndex(key, heels, null).Price);
        }

        [Fact]
        public void Batch_add_writes_new_rows_only_under_a_group_of_the_account_and_with_valid_cells()
        {
            DBKey key = TestData.NewAccount("add");
            long plan = BPlan.Insert(key, new MPlan { Name = "p" });
            long group = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "g" });
            long old = BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "old" });

            // Cells in the export's order: UUID, ID, GroupUUID, Word, MatchType, Price ...
            AdvEditResult result = BatchRows.Run(Task(key), key, EDataType.Keyword, EDataType.Interface,
                "," + "0," + group + ",boots,1,0.5\n" + old + ",0," + group + ",heels\n,0,999999,lost\n,0," + group + ",cheap,1,abc\n");

            // 2 = boots + heels. heels is added beside "old" rather than renaming it. The rows
            // with the unknown group and the unparsable price are refused.
            Assert.Equal(2, result.SuccessCount);
            var words = BKeyword.GetList(key, null);
            Assert.Equal(new[] { "boots", "heels", "old" }, words.Select(k => k.Word).OrderBy(w => w));
            Assert.Equal("old", BKeyword.GetByIndex(key, old, null).Word);
            Assert.Equal(0.5, words.Single(k => k.Word == "boots").Price);
        }

        [Fact]
        public void Batch_delete_moves_the_rows_into_the_recycle_bin()
        {
            DBKey key = TestData.NewAccount("delete");
            long plan = BPlan.Insert(key, new MPlan { Name = "p" });
            long group = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "g" });
            long boots = BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "boots" });
            long heels = BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "heels" });

            // Only the first cell of each row is read as a UUID. 123456 matches no row and is not
            // counted.
            AdvEditResult result = BatchRows.Run(Task(key), key, EDataType.Keyword, EDataType.Table, boots + "\tboots\n123456\n");

            Assert.Equal(1, result.SuccessCount);
            // The row is kept with IsDeleted set, not removed, so the flag is read straight from
            // the database.
            Assert.Equal(heels, Assert.Single(BKeyword.GetList(key, null)).UUID);
            using var conn = new Microsoft.Data.Sqlite.SqliteConnection(Editor.BLL.Factory.DalFactory.DBManager.DBConn.GetConn(key));
            conn.Open();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT \"IsDeleted\" FROM \"Keyword\" WHERE \"UUID\" = " + boots;
            // SQLite returns integers as long, hence 1L.
            Assert.Equal(1L, cmd.ExecuteScalar());
        }
    }
}
