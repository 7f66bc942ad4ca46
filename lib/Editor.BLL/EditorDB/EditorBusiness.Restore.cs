using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.BLL.EditorDB
{
    /// <summary>A kind's table as the recycle bin sees it.</summary>
    internal interface IRecycleKind
    {
        string TableName { get; }

        EDataType ItemType { get; }

        string UuidColumn { get; }

        string ParentColumn { get; }
    }

    /// <summary>
    /// The recycle bin. A delete marks the selected rows, and the rows that hang under them
    /// (a plan's groups, a group's keywords, ideas and creatives), deleted (IsDeleted = 1); the
    /// list reads leave them out. A restore clears the mark of the selected rows, of the rows under
    /// them and of the plan and group they hang under, so that they show again where they were.
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf> : IRecycleKind
    {
        /// <summary>Puts the selected items, with what hangs under them, in the recycle bin. A cancel stops and undoes it: false.</summary>
        public static bool Delete(TaskCommand aTask, DBKey aKey, List<long> aUuids)
        {
            return SetDeleted(aTask, aKey, aUuids, true) >= 0;
        }

        /// <summary>Puts the items in the recycle bin, with what hangs under them; the number of the items moved.</summary>
        public static int Delete(DBKey aKey, List<long> aUuids)
        {
            return SetDeleted(null, aKey, aUuids ?? new List<long>(), true);
        }

        /// <summary>
        /// Brings back every item of the kind that is in the recycle bin, with what hangs under
        /// them; for the account, every item of the account. A cancel stops and undoes it: false.
        /// </summary>
        public static bool Restore(TaskCommand aTask, DBKey aKey)
        {
            return SetDeleted(aTask, aKey, null, false) >= 0;
        }

        /// <summary>Brings back the selected items, with what hangs under them. A cancel stops and undoes it: false.</summary>
        public static bool Restore(TaskCommand aTask, DBKey aKey, List<long> aUuids)
        {
            return SetDeleted(aTask, aKey, aUuids ?? new List<long>(), false) >= 0;
        }

        /// <summary>The kind's rows in the recycle bin, the UUID first: the recycle-bin view of its centre tab.</summary>
        public static DataTable GetDeletedTable(DBKey aKey)
        {
            var table = new DataTable(Table.TableName);
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT " + ColumnList(null) + " FROM " + Quote(Table.TableName) + " WHERE " + Quote(DBColumnName.IsDeleted) + " = 1";
                using (var reader = cmd.ExecuteReader())
                {
                    table.Load(reader);
                }
            }
            return table;
        }

        /// <summary>
        /// Marks (aDeleted) or clears the mark of the rows aUuids of this kind (null: all of them
        /// not so marked) and of the rows that go with them, in one transaction; the number of this
        /// kind's rows whose mark changed, or -1 when cancelled (nothing changed).
        /// </summary>
        private static int SetDeleted(TaskCommand aTask, DBKey aKey, List<long> aUuids, bool aDeleted)
        {
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var tran = conn.BeginTransaction())
            using (var cmd = conn.CreateCommand())
            {
                cmd.Transaction = tran;
                cmd.Parameters.AddWithValue("@mark", aDeleted ? 1 : 0);
                if (aUuids == null)
                {
                    aUuids = new List<long>();
                    cmd.CommandText = "SELECT " + Quote(Table.UuidColumn) + " FROM " + Quote(Table.TableName) + " WHERE " + Quote(DBColumnName.IsDeleted) + " <> @mark";
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            aUuids.Add(reader.GetInt64(0));
                        }
                    }
                }
                cmd.Parameters.AddWithValue("@ids", System.Text.Json.JsonSerializer.Serialize(aUuids));
                List<string> statements = MarkStatements(aDeleted);
                int count = 0;
                for (int i = 0; i < statements.Count; i++)
                {
                    if (aTask != null && aTask.IsCancel)
                    {
                        return -1;
                    }
                    cmd.CommandText = statements[i];
                    int changed = cmd.ExecuteNonQuery();
                    count = i == 0 ? changed : count;
                    aTask?.ReportValue(i + 1, statements.Count);
                }
                tran.Commit();
                return count;
            }
        }

        /// <summary>The updates that set IsDeleted = @mark on the rows @ids of this kind and on those that go with them.</summary>
        private static List<string> MarkStatements(bool aDeleted)
        {
            IRecycleKind plan = BPlan.Table;
            IRecycleKind group = BGroup.Table;
            string ids = "SELECT value FROM json_each(@ids)";
            var statements = new List<string>();
            if (Table.ItemType == EDataType.Account)
            {
                // The account: every row of its database.
                foreach (IRecycleKind kind in new IRecycleKind[] { Table, plan, group }.Concat(RecycleKinds.GroupItems))
                {
                    statements.Add(RecycleMark(kind, null));
                }
                return statements;
            }
            statements.Add(RecycleMark(Table, Quote(Table.UuidColumn) + " IN (" + ids + ")"));
            // What hangs under the rows.
            string groups = null;
            if (Table.ItemType == EDataType.Plan)
            {
                statements.Add(RecycleMark(group, Quote(group.ParentColumn) + " IN (" + ids + ")"));
                groups = RecycleSelect(group, group.UuidColumn, Quote(group.ParentColumn) + " IN (" + ids + ")");
            }
            else if (Table.ItemType == EDataType.Group)
            {
                groups = ids;
            }
            if (groups != null)
            {
                foreach (IRecycleKind kind in RecycleKinds.GroupItems)
                {
                    statements.Add(RecycleMark(kind, Quote(kind.ParentColumn) + " IN (" + groups + ")"));
                }
            }
            // A restored row shows again only when the plan and group it hangs under show too.
            if (!aDeleted && Table.ParentType != EDataType.Account)
            {
                string parentGroups = Table.ItemType == EDataType.Group ? ids : RecycleSelect(Table, Table.ParentColumn, Quote(Table.UuidColumn) + " IN (" + ids + ")");
                if (Table.ItemType != EDataType.Group)
                {
                    statements.Add(RecycleMark(group, Quote(group.UuidColumn) + " IN (" + parentGroups + ")"));
                }
                statements.Add(RecycleMark(plan, Quote(plan.UuidColumn) + " IN (" + RecycleSelect(group, group.ParentColumn, Quote(group.UuidColumn) + " IN (" + parentGroups + ")") + ")"));
            }
            return statements;
        }

        private static string RecycleMark(IRecycleKind aKind, string aWhere)
        {
            var sql = new StringBuilder("UPDATE ").Append(Quote(aKind.TableName)).Append(" SET ").Append(Quote(DBColumnName.IsDeleted)).Append(" = @mark");
            if (aWhere != null)
            {
                sql.Append(" WHERE ").Append(aWhere);
            }
            return sql.ToString();
        }

        private static string RecycleSelect(IRecycleKind aKind, string aColumn, string aWhere)
        {
            return "SELECT " + Quote(aColumn) + " FROM " + Quote(aKind.TableName) + " WHERE " + aWhere;
        }
    }

    /// <summary>The kinds that hang under a group.</summary>
    internal static class RecycleKinds
    {
        public static readonly IRecycleKind[] GroupItems =
        {
            BKeyword.Table, BIdea.Table, BAndroid.Table, BIos.Table, BPhone.Table, BSublink.Table, BHighlight.Table,
            BSeniorCss.Table, BSeniorAndroid.Table, BSeniorImgLink.Table, BSeniorGolden.Table, BSeniorAndroidMulti.Table,
            BSeniorBooth.Table, BSeniorBanner.Table, BSeniorBooking.Table, BSeniorDetail.Table, BSeniorHunter.Table,
            BSeniorIos.Table, BSeniorIosMulti.Table
        };
    }
}
