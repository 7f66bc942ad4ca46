/*
 * Checks that soft-deleted records can be restored. Each test builds a new account and inserts a
 * plan, group and child hierarchy through the business classes. It then deletes and restores
 * through them and compares the UUIDs in the center table with those left in the deleted table.
 * The helpers turn a table's first column into sorted longs, so expected lists written in
 * insertion order match only while Insert hands out increasing UUIDs. The cases cover restoring
 * some items, restoring the whole account, restoring a child whose plan was deleted, and a
 * cancelled restore.
 */
using System.Data;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests
{
    public class RestoreTests
    {
        /// <summary>
        /// The command has no worker. It is only passed to Delete and Restore, which read it, for
        /// example its IsCancel flag.
        /// </summary>
        private static TaskCommand Task(DBKey aKey)
        {
            return new TaskCommand(aKey, "test", null, ETaskType.NEED_TIME_PROGRESS, true);
        }

        /// <summary>
        /// Reads column 0 of every row as a long and sorts ascending, so row order in the table
        /// never affects the comparisons.
        /// </summary>
        private static List<long> Uuids(DataTable aTable)
        {
            return aTable.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r[0])).OrderBy(u => u).ToList();
        }

        /// <summary>
        /// Returns the sorted UUIDs that the center table lists for one model type, passing
        /// EDataType.Account and -1 as given.
        /// </summary>
        private static List<long> Listed<TModel, TSelf>(DBKey aKey) where TModel : class, new() where TSelf : EditorBusiness<TModel, TSelf>, new()
        {
            return Uuids(EditorBusiness<TModel, TSelf>.GetCenterTable(aKey, EDataType.Account, -1));
        }

        [Fact]
        public void Restoring_selected_items_brings_back_those_and_leaves_the_other_deleted_ones()
        {
            DBKey key = TestData.NewAccount("restore some");
            long g = BGroup.Insert(key, new MGroup { PlanUUID = BPlan.Insert(key, new MPlan()) });
            long k1 = BKeyword.Insert(key, new MKeyword { GroupUUID = g });
            long k2 = BKeyword.Insert(key, new MKeyword { GroupUUID = g });
            long k3 = BKeyword.Insert(key, new MKeyword { GroupUUID = g });
            Assert.True(BKeyword.Delete(Task(key), key, new List<long> { k1, k2, k3 }));
            // Deleted items drop out of the center table, so all three are gone from it.
            Assert.Empty(Listed<MKeyword, BKeyword>(key));

            // Only two of the three deleted keywords are restored, so k3 must stay in the deleted
            // table.
            Assert.True(BKeyword.Restore(Task(key), key, new List<long> { k1, k2 }));

            Assert.Equal(new List<long> { k1, k2 }, Listed<MKeyword, BKeyword>(key));
            Assert.Equal(new List<long> { k3 }, Uuids(BKeyword.GetDeletedTable(key)));
        }

        [Fact]
        public void Restoring_the_account_brings_back_all()
        {
            DBKey key = TestData.NewAccount("restore all");
            long p = BPlan.Insert(key, new MPlan());
            long g = BGroup.Insert(key, new MGroup { PlanUUID = p });
            long k = BKeyword.Insert(key, new MKeyword { GroupUUID = g });
            long s = BSeniorHunter.Insert(key, new MSeniorHunter { GroupUUID = g });
            // A second plan gets its own group and idea, and the idea is deleted by a separate
            // call, so the account restore must bring back items removed by different Delete
            // calls.
            long other = BPlan.Insert(key, new MPlan());
            long i = BIdea.Insert(key, new MIdea { GroupUUID = BGroup.Insert(key, new MGroup { PlanUUID = other }) });
            // Only the plan is deleted, yet the next two asserts expect its keyword and senior
            // hunter to vanish from their center tables as well.
            Assert.True(BPlan.Delete(Task(key), key, new List<long> { p }));
            Assert.True(BIdea.Delete(Task(key), key, new List<long> { i }));
            Assert.Empty(Listed<MKeyword, BKeyword>(key));
            Assert.Empty(Listed<MSeniorHunter, BSeniorHunter>(key));

            // Restoring the account takes no UUID list; everything deleted in the account is
            // expected back.
            Assert.True(BAccount.Restore(Task(key), key));

            Assert.Equal(new List<long> { p, other }, Listed<MPlan, BPlan>(key));
            // Contains rather than Equal, because the group made for the idea under the other plan
            // is listed too.
            Assert.Contains(g, Listed<MGroup, BGroup>(key));
            Assert.Equal(new List<long> { k }, Listed<MKeyword, BKeyword>(key));
            Assert.Equal(new List<long> { s }, Listed<MSeniorHunter, BSeniorHunter>(key));
            Assert.Equal(new List<long> { i }, Listed<MIdea, BIdea>(key));
            // After a full restore, nothing is left in the plans' deleted table.
            Assert.Empty(BPlan.GetDeletedTable(key).Rows);
        }

        [Fact]
        public void A_restored_item_of_a_deleted_plan_brings_back_its_group_and_plan_but_not_its_siblings()
        {
            DBKey key = TestData.NewAccount("restore under");
            long p = BPlan.Insert(key, new MPlan());
            long g = BGroup.Insert(key, new MGroup { PlanUUID = p });
            long k1 = BKeyword.Insert(key, new MKeyword { GroupUUID = g });
            long k2 = BKeyword.Insert(key, new MKeyword { GroupUUID = g });
            Assert.True(BPlan.Delete(Task(key), key, new List<long> { p }));
            // Deleting the plan moves both keywords under its group into the keyword deleted
            // table.
            Assert.Equal(new List<long> { k1, k2 }, Uuids(BKeyword.GetDeletedTable(key)));

            // Only k1 is restored, but it cannot be listed without its parents, so g and p are
            // expected back while its sibling k2 stays deleted.
            Assert.True(BKeyword.Restore(Task(key), key, new List<long> { k1 }));

            Assert.Equal(new List<long> { k1 }, Listed<MKeyword, BKeyword>(key));
            Assert.Equal(new List<long> { g }, Listed<MGroup, BGroup>(key));
            Assert.Equal(new List<long> { p }, Listed<MPlan, BPlan>(key));
            Assert.Equal(new List<long> { k2 }, Uuids(BKeyword.GetDeletedTable(key)));
        }

        [Fact]
        public void A_cancelled_restore_stops_and_brings_nothing_back()
        {
            DBKey key = TestData.NewAccount("restore cancelled");
            long g = BGroup.Insert(key, new MGroup { PlanUUID = BPlan.Insert(key, new MPlan()) });
            long k = BKeyword.Insert(key, new MKeyword { GroupUUID = g });
            // Deleting the group also puts its keyword into the deleted table, as the last assert
            // expects.
            Assert.True(BGroup.Delete(Task(key), key, new List<long> { g }));
            TaskCommand task = Task(key);
            // The cancel flag is set before the call, so Restore must return false and leave both
            // rows in their deleted tables.
            task.IsCancel = true;

            Assert.False(BAccount.Restore(task, key));

            Assert.Equal(new List<long> { g }, Uuids(BGroup.GetDeletedTable(key)));
            Assert.Equal(new List<long> { k }, Uuids(BKeyword.GetDeletedTable(key)));
        }
    }
}
