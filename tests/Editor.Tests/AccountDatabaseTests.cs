/*
 * Runs the account databases against real SQLite files. TestData points the static settings at a
 * new temporary folder once per run and gives each test its own account id. Each test then inserts
 * plans, groups and items through the B* classes and marks some of them deleted with raw SQL. It
 * checks what the search conditions, tree reads, centre tables and lookups return. ReadPlans and
 * ReadGroups also assert fixed values in every row they read, so a test fails on unexpected fields
 * as well as on the wrong rows.
 */
using System.Data;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// The account files live in one temporary data folder for the whole run (the settings are
    /// static, and test classes run in parallel), one file per test.
    /// </summary>
    public sealed class TestData
    {
        /// <summary>
        /// Shared by every test class of the run; NewAccount raises it with Interlocked.Increment,
        /// so the first id is 1001 and no two tests, even in parallel classes, get the same account
        /// file.
        /// </summary>
        private static long _NextId = 1000;

        static TestData()
        {
            EditorConfig.DataFolder = Path.Combine(Path.GetTempPath(), "editor-tests-" + Guid.NewGuid().ToString("N"));
            EditorConfig.PlatformFolder = Path.Combine(EditorConfig.DataFolder, "platform");
        }

        /// <summary>
        /// Fails the test at once if BAccount refuses the id; the returned key names the database
        /// by the id's text, which the first test finds as &lt;id&gt;.db in the data folder.
        /// </summary>
        public static DBKey NewAccount(string aName)
        {
            long id = Interlocked.Increment(ref _NextId);
            Assert.True(BAccount.CreateAccount(id, aName));
            return new DBKey { DBType = EDBType.SQLite3, Key = id.ToString() };
        }

        /// <summary>
        /// Opens its own connection from the same connection string the B* classes use; the tests
        /// use it for changes they make no B* call for, such as setting IsDeleted = 1.
        /// </summary>
        public static void Execute(DBKey aKey, string aSql)
        {
            using (var conn = new SqliteConnection(DalFactory.DBManager.DBConn.GetConn(aKey)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = aSql;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    /// <summary>
    /// IClassFixture has xUnit build a TestData before this class's tests run, so the folders are
    /// set before any account is created.
    /// </summary>
    public class AccountDatabaseTests : IClassFixture<TestData>
    {
        [Fact]
        public void A_new_account_gets_a_file_with_the_schema_and_is_listed_and_found()
        {
            DBKey key = TestData.NewAccount("shop");

            Assert.True(File.Exists(Path.Combine(EditorConfig.DataFolder, key.Key + ".db")));
            // Reads the table names from sqlite_master, so the check is that creation laid down
            // the schema and not just an empty file.
            var tables = new List<string>();
            using (var conn = new SqliteConnection(DalFactory.DBManager.DBConn.GetConn(key)))
            {
                conn.Open();
                using var cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
                using var reader = cmd.ExecuteReader();
                while (reader.Read()) tables.Add(reader.GetString(0));
            }
            Assert.Contains("Plan", tables);
            Assert.Contains("Group", tables);
            Assert.Contains("SeniorIosMulti", tables);

            // A second create with the same id is refused, and the list below must still show the
            // first name, "shop".
            Assert.False(BAccount.CreateAccount(long.Parse(key.Key), "again"));
            Assert.Contains(BAccount.GetAccountList(), a => a.ID == long.Parse(key.Key) && a.Name == "shop");
            var found = AccountManager.GetAccountByID(long.Parse(key.Key));
            Assert.Equal("shop", found.AccName);
            Assert.Equal(long.Parse(key.Key), found.AccID);

            // An unknown id gives null, and the lookup must not create a database file for it as a
            // side effect.
            Assert.Null(AccountManager.GetAccountByID(999999));
            Assert.False(File.Exists(Path.Combine(EditorConfig.DataFolder, "999999.db")));
        }

        /// <summary>
        /// Every row must hold 0 in one asserted column and 7 in another; the tests that call this
        /// insert every plan with ID = 7, so plans inserted otherwise would fail here.
        /// </summary>
        private static List<(long Uuid, string Name)> ReadPlans(string aConn, List<SqlWhere> aWheres)
        {
            // The columns and reads of TreeViewTask.LoadPlanModel.
            var plans = new List<(long, string)>();
            BPlan.GetDataReader(aConn, aWheres, null, null, reader =>
            {
                while (reader.Read())
                {
                    Assert.Equal(0, Convert.ToInt32(reader["0uXqpOF2Bj"]));
                    Assert.Equal(7, Convert.ToInt64(reader["GStIrF3E0V"]));
                    plans.Add((Convert.ToInt64(reader["AGFPRgdjHFo8XFc4mm"]), reader["YJ91CGLJaW"].ToString()));
                }
            }, new SqlColumn { ColumnName = "AGFPRgdjHFo8XFc4mm" }, new SqlColumn { ColumnName = "GStIrF3E0V" },
               new SqlColumn { ColumnName = "YJ91CGLJaW" }, new SqlColumn { ColumnName = "0uXqpOF2Bj" });
            return plans;
        }

        /// <summary>
        /// Every row must belong to aPlanUuid and hold a positive value, 3 and 1 in the other
        /// asserted columns; the tree test inserts every group with ID = 3 and Pause =
        /// EPause.Pause, so groups inserted otherwise would fail here.
        /// </summary>
        private static List<string> ReadGroups(string aConn, List<SqlWhere> aWheres, long aPlanUuid)
        {
            // The columns and reads of TreeViewTask.LoadPlanChildTree / LoadSpecPlanChildTree.
            var groups = new List<string>();
            BGroup.GetDataReader(aConn, aWheres, null, null, reader =>
            {
                while (reader.Read())
                {
                    Assert.Equal(aPlanUuid, Convert.ToInt64(reader["BMGTY11QfE4"]));
                    Assert.True(Convert.ToInt64(reader["CM7YOyJav8k"]) > 0);
                    Assert.Equal(3, Convert.ToInt64(reader["GLPwm9exDE"]));
                    Assert.Equal(1, Convert.ToInt32(reader["4in36M11qei"]));
                    groups.Add(reader["dt9SEYLtt"].ToString());
                }
            }, new SqlColumn { ColumnName = "CM7YOyJav8k" }, new SqlColumn { ColumnName = "BMGTY11QfE4" }, new SqlColumn { ColumnName = "GLPwm9exDE" },
               new SqlColumn { ColumnName = "dt9SEYLtt" }, new SqlColumn { ColumnName = "4in36M11qei" });
            return groups;
        }

        [Fact]
        public void The_tree_reads_find_plans_by_name_and_the_plans_of_matching_groups_as_special_plans()
        {
            DBKey key = TestData.NewAccount("tree");
            long shoes = BPlan.Insert(key, new MPlan { ID = 7, Name = "shoes 2024" });
            long hats = BPlan.Insert(key, new MPlan { ID = 7, Name = "hats" });
            // "old shoes" holds the word but is marked deleted below, so no search may return it.
            long gone = BPlan.Insert(key, new MPlan { ID = 7, Name = "old shoes" });
            long red = BGroup.Insert(key, new MGroup { ID = 3, PlanUUID = shoes, Name = "red", Pause = EPause.Pause });
            long blue = BGroup.Insert(key, new MGroup { ID = 3, PlanUUID = shoes, Name = "blue", Pause = EPause.Pause });
            // The only group whose name holds the word sits under hats, a plan whose own name
            // lacks it, which makes hats the one special plan.
            BGroup.Insert(key, new MGroup { ID = 3, PlanUUID = hats, Name = "shoes and hats", Pause = EPause.Pause });
            long caps = BGroup.Insert(key, new MGroup { ID = 3, PlanUUID = hats, Name = "caps", Pause = EPause.Pause });
            TestData.Execute(key, "UPDATE \"Plan\" SET IsDeleted = 1 WHERE \"AGFPRgdjHFo8XFc4mm\" = " + gone);
            string conn = DalFactory.DBManager.DBConn.GetConn(key);

            // No search: every plan that is not deleted, and no group conditions.
            var all = new TreeViewSearchTask { Key = key };
            // Names are sorted before comparing because the read gives no order; the deleted plan
            // is absent even with no search.
            Assert.Equal(new[] { "hats", "shoes 2024" }, ReadPlans(conn, BPlan.GetPlanSearchWheres(all)).Select(p => p.Name).OrderBy(n => n));
            Assert.Empty(BGroup.GetGroupSearchWheres(all));

            var search = new TreeViewSearchTask { Key = key };
            // The word has spaces around it, yet "shoes 2024" (which has no leading space) is
            // found, so the search must trim the word.
            search.Search[TreeViewSearchType.Word] = " shoes ";
            var plans = ReadPlans(conn, BPlan.GetPlanSearchWheres(search));
            Assert.Equal(new[] { (shoes, "shoes 2024") }, plans);

            // The special plans: the plans of the groups that match, read by their UUID.
            var special = new HashSet<long>();
            // Collecting the plan UUIDs of the matching groups in a set lists each plan once,
            // however many of its groups match.
            BGroup.GetDataReader(conn, BGroup.GetGroupSearchWheres(search), null, null, reader =>
            {
                while (reader.Read()) special.Add(Convert.ToInt64(reader["BMGTY11QfE4"]));
            }, new SqlColumn { ColumnName = "BMGTY11QfE4" });
            Assert.Equal(new[] { hats }, special);
            // Read by the UUID list alone, without the plan search, hats is found even though its
            // name lacks the word.
            var specialPlans = ReadPlans(conn, new List<SqlWhere> { DalFactory.EditorDB.Plan.GetWhereContain(ESqlConnectionSign.NONE, "Kn07BTzn7", special.ToList()) });
            Assert.Equal(new[] { (hats, "hats") }, specialPlans);

            // Every group of a matching plan; only the matching groups of a special plan.
            var planGroups = ReadGroups(conn, new List<SqlWhere> { DalFactory.EditorDB.Group.GetWhereContain(ESqlConnectionSign.NONE, "BMGTY11QfE4", new List<long> { shoes }) }, shoes);
            Assert.Equal(new[] { "blue", "red" }, planGroups.OrderBy(n => n));
            var specialWheres = BGroup.GetGroupSearchWheres(search);
            // Under a special plan the search conditions stay and the plan condition is added, so
            // caps, which lacks the word, is left out.
            specialWheres.Add(DalFactory.EditorDB.Group.GetWhereContain(ESqlConnectionSign.NONE, "BMGTY11QfE4", new List<long> { hats }));
            Assert.Equal(new[] { "shoes and hats" }, ReadGroups(conn, specialWheres, hats));

            // The add windows' existence filter: the groups without (0) or with (1) a live item of
            // the kind, named as the window names it; a deleted item counts as none. No plan is
            // shown by itself, only those of the groups found.
            BKeyword.Insert(key, new MKeyword { GroupUUID = red, Word = "k" });
            long gone2 = BKeyword.Insert(key, new MKeyword { GroupUUID = blue, Word = "gone" });
            // Blue's only keyword is deleted, so blue counts as having no keyword; red keeps the
            // one live keyword.
            TestData.Execute(key, "UPDATE \"Keyword\" SET IsDeleted = 1 WHERE UUID = " + gone2);
            BSublink.Insert(key, new MSublink { GroupUUID = caps, Content = "{}" });
            // Caps gets the only sublink and blue the only Android item.
            BAndroid.Insert(key, new MAndroid { GroupUUID = blue, Content = "{}" });
            // Builds a search with only the existence filter, asserts that no plan matches it by
            // itself, and returns the names of the matching groups, sorted.
            List<string> Exist(EDataType aType, int aStatus)
            {
                var task = new TreeViewSearchTask { Key = key };
                task.Search[TreeViewSearchType.Empty] = new TreeViewSearchExist { Type = aType, ExistStatus = aStatus };
                Assert.Empty(ReadPlans(conn, BPlan.GetPlanSearchWheres(task)));
                var names = new List<string>();
                BGroup.GetDataReader(conn, BGroup.GetGroupSearchWheres(task), null, null, reader =>
                {
                    while (reader.Read()) names.Add(reader["dt9SEYLtt"].ToString());
                }, new SqlColumn { ColumnName = "dt9SEYLtt" });
                return names.OrderBy(n => n).ToList();
            }
            // Blue (its keyword deleted), caps and "shoes and hats" have no live keyword; red, the
            // only group with one, is the sole answer to status 1.
            Assert.Equal(new[] { "blue", "caps", "shoes and hats" }, Exist(EDataType.Keyword, 0));
            Assert.Equal(new[] { "red" }, Exist(EDataType.Keyword, 1));
            Assert.Equal(new[] { "caps" }, Exist(EDataType.Sublink, 1));
            Assert.Equal(new[] { "blue", "red", "shoes and hats" }, Exist(EDataType.Sublink, 0));
            // Only blue has an Android item, so every other group answers status 0.
            Assert.Equal(new[] { "caps", "red", "shoes and hats" }, Exist(EDataType.Android, 0));
        }

        [Fact]
        public void The_pause_and_status_searches_filter_and_a_text_search_takes_like_signs_literally()
        {
            DBKey key = TestData.NewAccount("filters");
            BPlan.Insert(key, new MPlan { ID = 7, Name = "100% off" });
            BPlan.Insert(key, new MPlan { ID = 7, Name = "1000 offers", OnlineStatus = EOnlineStatus.Online });
            string conn = DalFactory.DBManager.DBConn.GetConn(key);

            var percent = new TreeViewSearchTask { Key = key };
            // Read as a LIKE pattern, "0% o" would also match "1000 offers", since "0 o" occurs in
            // it; only "100% off" holds the literal text.
            percent.Search[TreeViewSearchType.Text] = "0% o";
            Assert.Equal(new[] { "100% off" }, ReadPlans(conn, BPlan.GetPlanSearchWheres(percent)).Select(p => p.Name));

            var online = new TreeViewSearchTask { Key = key };
            online.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Online;
            // Both filters apply together: "1000 offers" is the only plan inserted online, and it
            // must also pass the Normal pause filter with the pause value it was inserted with.
            online.Search[TreeViewSearchType.IsPause] = EPause.Normal;
            Assert.Equal(new[] { "1000 offers" }, ReadPlans(conn, BPlan.GetPlanSearchWheres(online)).Select(p => p.Name));
        }

        [Fact]
        public void A_centre_table_lists_the_rows_under_the_chosen_plan_or_group_without_deleted_ones()
        {
            DBKey key = TestData.NewAccount("centre");
            long p1 = BPlan.Insert(key, new MPlan { Name = "p1" });
            long p2 = BPlan.Insert(key, new MPlan { Name = "p2" });
            long g1 = BGroup.Insert(key, new MGroup { PlanUUID = p1, Name = "g1" });
            long g2 = BGroup.Insert(key, new MGroup { PlanUUID = p1, Name = "g2" });
            long g3 = BGroup.Insert(key, new MGroup { PlanUUID = p2, Name = "g3" });
            long a1 = BAndroid.Insert(key, new MAndroid { GroupUUID = g1, Content = "{}", Pause = EPause.Pause });
            long a2 = BAndroid.Insert(key, new MAndroid { GroupUUID = g2, Content = "{}" });
            long a3 = BAndroid.Insert(key, new MAndroid { GroupUUID = g3, Content = "{}" });
            long deleted = BAndroid.Insert(key, new MAndroid { GroupUUID = g1, Content = "{}" });
            TestData.Execute(key, "UPDATE \"Android\" SET IsDeleted = 1 WHERE UUID = " + deleted);

            // Takes the first column of each row and sorts, because the tables' row order is not
            // asserted.
            static List<long> Uuids(DataTable t) => t.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r[0])).OrderBy(u => u).ToList();

            // Under p1 the items of both its groups g1 and g2 appear; g3's item and the deleted
            // one do not.
            DataTable underPlan = BAndroid.GetCenterTable(key, EDataType.Plan, p1);
            Assert.Equal("UUID", underPlan.Columns[0].ColumnName);
            Assert.Equal(new List<long> { a1, a2 }, Uuids(underPlan));
            Assert.Equal(new List<long> { a3 }, Uuids(BAndroid.GetCenterTable(key, EDataType.Group, g3)));
            // The Account type with -1 lists every live item of the account, across both plans.
            Assert.Equal(new List<long> { a1, a2, a3 }, Uuids(BAndroid.GetCenterTable(key, EDataType.Account, -1)));

            DataTable groups = BGroup.GetCenterTable(key, EDataType.Plan, p1);
            // The group table leads with a different column than the Android table's UUID, and
            // that column's values equal the returns of BGroup.Insert.
            Assert.Equal("CM7YOyJav8k", groups.Columns[0].ColumnName);
            Assert.Equal(new List<long> { g1, g2 }, Uuids(groups));
            // Asked for plans under a group, the table gives that group's plan: p2 for g3.
            Assert.Equal(new List<long> { p2 }, Uuids(BPlan.GetCenterTable(key, EDataType.Group, g3)));

            // An empty column list still yields the Pause and GroupUUID the item was inserted
            // with.
            MAndroid read = BAndroid.GetByIndex(key, a1, new SqlColumn[] { });
            Assert.Equal(EPause.Pause, read.Pause);
            Assert.Equal(g1, read.GroupUUID);
            // A deleted row gives null here, just as it is left out of the centre tables.
            Assert.Null(BAndroid.GetByIndex(key, deleted, new SqlColumn[] { }));
        }
    }
}
