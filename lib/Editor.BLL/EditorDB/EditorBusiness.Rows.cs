using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Microsoft.Data.Sqlite;

namespace Editor.BLL.EditorDB
{
    /// <summary>How written rows meet the rows there are (matched by UUID).</summary>
    public enum ERowWrite
    {
        /// <summary>Every row is a new row.</summary>
        Add,

        /// <summary>A row changes the row with its UUID; a row with no such row fails.</summary>
        Update,

        /// <summary>A row changes the row with its UUID, or else is a new row.</summary>
        Import,
    }

    /// <summary>A kind of item as rows of text cells: what the exports, the import and the batch windows use.</summary>
    public interface IRowTable
    {
        EDataType ItemType { get; }

        EDataType ParentType { get; }

        string TableName { get; }

        /// <summary>The names of the cells, the UUID first.</summary>
        string[] RowColumns { get; }

        List<string[]> ReadRows(DBKey aKey, List<long> aUuids, bool aByParent);

        int WriteRows(DBKey aKey, string[] aHeader, IList<string[]> aRows, ERowWrite aMode, IDictionary<long, long> aParentMap, IDictionary<long, long> aUuidMap, TaskCommand aTask);

        int DeleteRows(DBKey aKey, List<long> aUuids);
    }

    public abstract partial class EditorBusiness<TModel, TSelf> : IRowTable
    {
        /// <summary>The cells of a row: the model's properties by name, the UUID first.</summary>
        public static string[] RowColumns
        {
            get { return ModelColumns.Select(c => c.Key.Name).ToArray(); }
        }

        /// <summary>
        /// The rows, as cells in RowColumns order, of the items with these UUIDs or (aByParent)
        /// under the parents with these UUIDs; null: all the kind's rows. Deleted rows are left out.
        /// </summary>
        public static List<string[]> ReadRows(DBKey aKey, List<long> aUuids, bool aByParent)
        {
            var wheres = new List<SqlWhere>();
            if (aUuids != null)
            {
                wheres.Add(Table.GetWhereContain(Domain.SQL.Enum.ESqlConnectionSign.AND, aByParent ? Table.ParentColumn : Table.UuidColumn, aUuids));
            }
            var rows = new List<string[]>();
            GetDataReader(DalFactory.DBManager.DBConn.GetConn(aKey), wheres, new[] { new SqlColumn { ColumnName = Table.UuidColumn } }, null, reader =>
            {
                while (reader.Read())
                {
                    TModel model = ToModel(reader);
                    rows.Add(ModelColumns.Select(c => ToCell(c.Key.GetValue(model))).ToArray());
                }
            });
            return rows;
        }

        /// <summary>
        /// Writes rows of cells named by aHeader (null: RowColumns): new rows or changes of the rows
        /// with their UUIDs, as aMode says; the number written. An empty cell leaves the value as it
        /// is (a new row: its default); cells under names the model lacks are left out. A parent
        /// UUID that aParentMap holds is replaced by its value; a row whose parent is no row of the
        /// account fails, and so does a row with a cell that is no value of its column. In Add mode
        /// with a map, a row whose parent the map does not hold fails too: the map is then that of
        /// another account's file, whose UUIDs name that account's rows. aUuidMap
        /// gets each written row's UUID in the rows under the UUID it had there. All or none are
        /// written: a cancelled task writes none.
        /// </summary>
        public static int WriteRows(DBKey aKey, string[] aHeader, IList<string[]> aRows, ERowWrite aMode, IDictionary<long, long> aParentMap, IDictionary<long, long> aUuidMap, TaskCommand aTask)
        {
            string[] header = aHeader ?? RowColumns;
            var properties = header.Select(h => ModelColumns.Select(c => c.Key).FirstOrDefault(p => string.Equals(p.Name, h == null ? null : h.Trim(), StringComparison.OrdinalIgnoreCase))).ToArray();
            PropertyInfo uuidProperty = ModelColumns[0].Key;
            PropertyInfo parentProperty = Table.ParentColumn == null ? null : ModelColumns.First(c => c.Value == Table.ParentColumn).Key;
            int uuidIndex = Array.IndexOf(properties, uuidProperty);
            int count = 0;
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var tran = conn.BeginTransaction())
            {
                for (int i = 0; i < aRows.Count; i++)
                {
                    if (aTask != null)
                    {
                        if (aTask.IsCancel)
                        {
                            return 0;
                        }
                        aTask.ReportValue(i, aRows.Count);
                    }
                    string[] cells = aRows[i];
                    long uuid;
                    if (uuidIndex < 0 || uuidIndex >= cells.Length || !long.TryParse(cells[uuidIndex].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out uuid))
                    {
                        uuid = 0;
                    }
                    TModel existing = uuid == 0 || aMode == ERowWrite.Add ? null : Find(conn, tran, uuid);
                    if (existing == null && aMode == ERowWrite.Update)
                    {
                        continue;
                    }
                    TModel model = existing ?? new TModel();
                    if (!SetCells(model, properties, cells, uuidProperty))
                    {
                        continue;
                    }
                    if (parentProperty != null)
                    {
                        long parent = (long)parentProperty.GetValue(model);
                        long mapped;
                        if (aParentMap != null && aParentMap.TryGetValue(parent, out mapped))
                        {
                            parent = mapped;
                            parentProperty.SetValue(model, parent);
                        }
                        else if (aParentMap != null && aMode == ERowWrite.Add)
                        {
                            continue;
                        }
                        if (!ParentExists(conn, tran, parent))
                        {
                            continue;
                        }
                    }
                    if (existing != null)
                    {
                        Update(conn, tran, model);
                    }
                    else
                    {
                        uuidProperty.SetValue(model, 0L);
                        Insert(conn, tran, model);
                    }
                    if (aUuidMap != null && uuid != 0)
                    {
                        aUuidMap[uuid] = (long)uuidProperty.GetValue(model);
                    }
                    count++;
                }
                if (aTask != null && aTask.IsCancel)
                {
                    return 0;
                }
                tran.Commit();
            }
            return count;
        }

        /// <summary>Writes every column of the model to the row with its UUID, within an open transaction.</summary>
        protected static void Update(SqliteConnection aConn, SqliteTransaction aTran, TModel aModel)
        {
            using (var cmd = aConn.CreateCommand())
            {
                cmd.Transaction = aTran;
                var sets = new List<string>();
                for (int i = 1; i < ModelColumns.Count; i++)
                {
                    sets.Add(Quote(ModelColumns[i].Value) + " = @v" + i);
                    cmd.Parameters.AddWithValue("@v" + i, ToDbValue(ModelColumns[i].Key.GetValue(aModel)));
                }
                cmd.Parameters.AddWithValue("@uuid", ModelColumns[0].Key.GetValue(aModel));
                cmd.CommandText = "UPDATE " + Quote(Table.TableName) + " SET " + string.Join(", ", sets) + " WHERE " + Quote(Table.UuidColumn) + " = @uuid";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The kind's row (not deleted) with the UUID, or null.</summary>
        private static TModel Find(SqliteConnection aConn, SqliteTransaction aTran, long aUuid)
        {
            using (var cmd = aConn.CreateCommand())
            {
                cmd.Transaction = aTran;
                cmd.CommandText = "SELECT " + ColumnList(null) + " FROM " + Quote(Table.TableName) + " WHERE " + Quote(Table.UuidColumn) + " = @uuid AND " + Quote(DBColumnName.IsDeleted) + " = 0";
                cmd.Parameters.AddWithValue("@uuid", aUuid);
                using (var reader = cmd.ExecuteReader())
                {
                    return reader.Read() ? ToModel(reader) : null;
                }
            }
        }

        /// <summary>Whether the parent (plan or group) with the UUID is a row of the account, not deleted.</summary>
        private static bool ParentExists(SqliteConnection aConn, SqliteTransaction aTran, long aParent)
        {
            string table, column;
            if (Table.ParentType == EDataType.Plan)
            {
                table = BPlan.Table.TableName;
                column = BPlan.Table.UuidColumn;
            }
            else
            {
                table = BGroup.Table.TableName;
                column = BGroup.Table.UuidColumn;
            }
            using (var cmd = aConn.CreateCommand())
            {
                cmd.Transaction = aTran;
                cmd.CommandText = "SELECT COUNT(*) FROM " + Quote(table) + " WHERE " + Quote(column) + " = @parent AND " + Quote(DBColumnName.IsDeleted) + " = 0";
                cmd.Parameters.AddWithValue("@parent", aParent);
                return (long)cmd.ExecuteScalar() > 0;
            }
        }

        /// <summary>Sets the model's properties from the non-empty cells but the UUID; false when a cell is no value of its property.</summary>
        private static bool SetCells(TModel aModel, PropertyInfo[] aProperties, string[] aCells, PropertyInfo aUuidProperty)
        {
            for (int i = 0; i < aProperties.Length && i < aCells.Length; i++)
            {
                PropertyInfo property = aProperties[i];
                string cell = aCells[i];
                if (property == null || property == aUuidProperty || string.IsNullOrWhiteSpace(cell))
                {
                    continue;
                }
                object value;
                if (!TryParseCell(cell, property.PropertyType, out value))
                {
                    return false;
                }
                property.SetValue(aModel, value);
            }
            return true;
        }

        private static bool TryParseCell(string aCell, Type aType, out object aValue)
        {
            aValue = null;
            string text = aCell.Trim();
            if (aType == typeof(string))
            {
                aValue = aCell;
                return true;
            }
            if (aType.IsEnum)
            {
                return Enum.TryParse(aType, text, true, out aValue);
            }
            try
            {
                aValue = Convert.ChangeType(text, aType, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException)
            {
                return false;
            }
        }

        private static string ToCell(object aValue)
        {
            if (aValue == null)
            {
                return string.Empty;
            }
            if (aValue is Enum)
            {
                return Convert.ToInt64(aValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            if (aValue is double)
            {
                return ((double)aValue).ToString("R", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(aValue, CultureInfo.InvariantCulture);
        }

        string[] IRowTable.RowColumns
        {
            get { return RowColumns; }
        }

        List<string[]> IRowTable.ReadRows(DBKey aKey, List<long> aUuids, bool aByParent)
        {
            return ReadRows(aKey, aUuids, aByParent);
        }

        int IRowTable.WriteRows(DBKey aKey, string[] aHeader, IList<string[]> aRows, ERowWrite aMode, IDictionary<long, long> aParentMap, IDictionary<long, long> aUuidMap, TaskCommand aTask)
        {
            return WriteRows(aKey, aHeader, aRows, aMode, aParentMap, aUuidMap, aTask);
        }

        int IRowTable.DeleteRows(DBKey aKey, List<long> aUuids)
        {
            return Delete(aKey, aUuids);
        }
    }
}
