using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Microsoft.Data.Sqlite;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// Paste: the items held in the clip buffer (CopyCutPasteModel) written as new rows under each
    /// target parent, a plan or group with its children; on a cut the source rows (with their
    /// children) are then put in the recycle bin (Delete).
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf> : IPasteKind
    {
        /// <summary>Paste of items that hang under the account (plans).</summary>
        public static bool Paste(TaskCommand aTask, DBKey aKey, CopyCutPasteModel aModel)
        {
            if (Table.ParentColumn != null)
            {
                return false;
            }
            return PasteUnder(aTask, aKey, new List<long> { 0L }, aModel);
        }

        /// <summary>Paste under each of the parents (plans for groups, groups for the rest).</summary>
        public static bool Paste(TaskCommand aTask, DBKey aKey, List<long> aParentUuidList, CopyCutPasteModel aModel)
        {
            if (Table.ParentColumn == null)
            {
                return Paste(aTask, aKey, aModel);
            }
            return PasteUnder(aTask, aKey, aParentUuidList, aModel);
        }

        private static bool PasteUnder(TaskCommand aTask, DBKey aKey, List<long> aParents, CopyCutPasteModel aModel)
        {
            if (aKey == null || aModel == null || aModel.Key == null || aModel.Uuids == null || aModel.Uuids.Count == 0
                || aParents == null || aParents.Count == 0)
            {
                return false;
            }
            string targetConn = DalFactory.DBManager.DBConn.GetConn(aKey);
            string sourceConn = DalFactory.DBManager.DBConn.GetConn(aModel.Key);
            bool sameFile = targetConn == sourceConn;
            using (var target = Open(targetConn))
            using (var other = sameFile ? null : Open(sourceConn))
            using (var tran = target.BeginTransaction())
            {
                var context = new PasteContext
                {
                    Source = sameFile ? target : other,
                    SourceTran = sameFile ? tran : null,
                    Target = target,
                    TargetTran = tran
                };
                List<TModel> rows = ReadIn(context.Source, context.SourceTran, Table.UuidColumn, aModel.Uuids);
                List<long> parents = Table.ParentColumn == null ? aParents : ExistingParents(target, tran, aParents);
                if (rows.Count == 0 || parents.Count == 0)
                {
                    return false;
                }
                int done = 0;
                int total = rows.Count * parents.Count;
                foreach (long parent in parents)
                {
                    foreach (TModel row in rows)
                    {
                        if (aTask != null && aTask.IsCancel)
                        {
                            return false;
                        }
                        long oldUuid = (long)ModelColumns[0].Key.GetValue(row);
                        long newUuid = Insert(target, tran, AsNew(row, parent));
                        PasteKinds.CopyChildren(context, Table.ItemType, oldUuid, newUuid);
                        if (aTask != null)
                        {
                            aTask.ReportValue(++done, total);
                        }
                    }
                }
                tran.Commit();
            }
            // A cut puts the source rows, with what hangs under them, in the recycle bin.
            return aModel.EditType != CopyCutPasteType.Cut || Delete(null, aModel.Key, aModel.Uuids);
        }

        /// <summary>Copies this kind's rows under the old parent (of the parent's kind) to the new one.</summary>
        void IPasteKind.CopyUnder(PasteContext aContext, EDataType aParentType, long aOldParent, long aNewParent)
        {
            if (ParentColumn == null || ParentType != aParentType)
            {
                return;
            }
            foreach (TModel row in ReadIn(aContext.Source, aContext.SourceTran, ParentColumn, new List<long> { aOldParent }))
            {
                long oldUuid = (long)ModelColumns[0].Key.GetValue(row);
                long newUuid = Insert(aContext.Target, aContext.TargetTran, AsNew(row, aNewParent));
                PasteKinds.CopyChildren(aContext, ItemType, oldUuid, newUuid);
            }
        }

        /// <summary>The rows (not deleted) whose aColumn is one of aValues.</summary>
        private static List<TModel> ReadIn(SqliteConnection aConn, SqliteTransaction aTran, string aColumn, List<long> aValues)
        {
            var list = new List<TModel>();
            using (var cmd = aConn.CreateCommand())
            {
                cmd.Transaction = aTran;
                var wheres = new List<SqlWhere> { Table.GetWhereContain(ESqlConnectionSign.NONE, aColumn, aValues) };
                cmd.CommandText = "SELECT " + ColumnList(null) + " FROM " + Quote(Table.TableName) + " WHERE " + Quote(DBColumnName.IsDeleted)
                    + " = 0 AND (" + WhereText(wheres, cmd) + ")";
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(ToModel(reader));
                    }
                }
            }
            return list;
        }

        /// <summary>The target parents that are rows (not deleted) of the parent's table.</summary>
        private static List<long> ExistingParents(SqliteConnection aConn, SqliteTransaction aTran, List<long> aParents)
        {
            string table = Table.ParentType == EDataType.Plan ? BPlan.Table.TableName : BGroup.Table.TableName;
            string uuidColumn = Table.ParentType == EDataType.Plan ? BPlan.Table.UuidColumn : BGroup.Table.UuidColumn;
            var found = new HashSet<long>();
            using (var cmd = aConn.CreateCommand())
            {
                cmd.Transaction = aTran;
                var wheres = new List<SqlWhere> { Table.GetWhereContain(ESqlConnectionSign.NONE, uuidColumn, aParents) };
                cmd.CommandText = "SELECT " + Quote(uuidColumn) + " FROM " + Quote(table) + " WHERE " + Quote(DBColumnName.IsDeleted)
                    + " = 0 AND (" + WhereText(wheres, cmd) + ")";
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        found.Add(reader.GetInt64(0));
                    }
                }
            }
            return aParents.Distinct().Where(found.Contains).ToList();
        }

        /// <summary>
        /// A copy of the row as a new local item under the parent: no UUID yet, no platform id, not
        /// online.
        /// </summary>
        private static TModel AsNew(TModel aRow, long aParent)
        {
            var copy = new TModel();
            foreach (var column in ModelColumns)
            {
                PropertyInfo property = column.Key;
                object value = property.GetValue(aRow);
                if (column.Value == Table.UuidColumn || property.Name == "ID")
                {
                    value = 0L;
                }
                else if (column.Value == Table.ParentColumn)
                {
                    value = aParent;
                }
                else if (property.Name == "OnlineStatus")
                {
                    value = Activator.CreateInstance(property.PropertyType);
                }
                property.SetValue(copy, value);
            }
            return copy;
        }
    }

    /// <summary>The connections a paste reads from and writes to (one, when both are the same file).</summary>
    internal sealed class PasteContext
    {
        public SqliteConnection Source;
        public SqliteTransaction SourceTran;
        public SqliteConnection Target;
        public SqliteTransaction TargetTran;
    }

    /// <summary>A kind as the paste of its parent's kind sees it.</summary>
    internal interface IPasteKind
    {
        void CopyUnder(PasteContext aContext, EDataType aParentType, long aOldParent, long aNewParent);
    }

    /// <summary>The kinds that hang under a plan or group: what a paste of a plan or group takes along.</summary>
    internal static class PasteKinds
    {
        private static readonly IPasteKind[] _Kinds = new IRecycleKind[] { BGroup.Table }.Concat(RecycleKinds.GroupItems).Cast<IPasteKind>().ToArray();

        public static void CopyChildren(PasteContext aContext, EDataType aParentType, long aOldParent, long aNewParent)
        {
            if (aParentType != EDataType.Plan && aParentType != EDataType.Group)
            {
                return;
            }
            foreach (IPasteKind kind in _Kinds)
            {
                kind.CopyUnder(aContext, aParentType, aOldParent, aNewParent);
            }
        }
    }
}
