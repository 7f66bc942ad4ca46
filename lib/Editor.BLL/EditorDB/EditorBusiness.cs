using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Microsoft.Data.Sqlite;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// The one implementation of the business operations for every kind of item. A kind is a thin
    /// class, <c>class BPlan : EditorBusiness&lt;MPlan, BPlan&gt;</c>, whose constructor names its
    /// table, UUID column and parent; the operations are static members here, reached through the
    /// kind's name (BPlan.GetDataReader ...) and working on its table (<see cref="Table"/>) and on
    /// its model's columns (a property maps to the column of its name or of its [Column]).
    /// An operation added to this class (in a file of its own: partial) serves every kind.
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
        where TModel : class, new()
        where TSelf : EditorBusiness<TModel, TSelf>, new()
    {
        /// <summary>The kind's table: its names and parent.</summary>
        public static readonly TSelf Table = new TSelf();

        /// <summary>The model's properties and their columns, the UUID first.</summary>
        protected static readonly List<KeyValuePair<PropertyInfo, string>> ModelColumns = MapModel();

        protected EditorBusiness(string aTableName, EDataType aItemType, string aUuidColumn, EDataType aParentType, string aParentColumn)
        {
            TableName = aTableName;
            ItemType = aItemType;
            UuidColumn = aUuidColumn;
            ParentType = aParentType;
            ParentColumn = aParentColumn;
        }

        public string TableName { get; private set; }

        public EDataType ItemType { get; private set; }

        public string UuidColumn { get; private set; }

        /// <summary>Account for plans (and the account), Plan for groups, Group for the rest.</summary>
        public EDataType ParentType { get; private set; }

        /// <summary>The column that holds the parent's UUID; null for plans and the account.</summary>
        public string ParentColumn { get; private set; }

        #region readers

        /// <summary>
        /// Reads the rows that meet the conditions (all, with none), leaving out the deleted ones,
        /// ordered by aOrderBy, at most aLimit of them. aRead gets the open reader; aColumns name the
        /// columns to read (none: all the model's).
        /// </summary>
        public static void GetDataReader(string aConn, List<SqlWhere> aWheres, SqlColumn[] aOrderBy, int? aLimit, Action<IDataReader> aRead, params SqlColumn[] aColumns)
        {
            using (var conn = Open(aConn))
            using (var cmd = conn.CreateCommand())
            {
                var sql = new StringBuilder("SELECT ").Append(ColumnList(aColumns)).Append(" FROM ").Append(Quote(Table.TableName));
                sql.Append(" WHERE ").Append(Quote(DBColumnName.IsDeleted)).Append(" = 0");
                string where = WhereText(aWheres, cmd);
                if (where.Length > 0)
                {
                    sql.Append(" AND (").Append(where).Append(")");
                }
                if (aOrderBy != null && aOrderBy.Length > 0)
                {
                    sql.Append(" ORDER BY ").Append(string.Join(", ", aOrderBy.Select(c => Quote(c.ColumnName))));
                }
                if (aLimit.HasValue)
                {
                    sql.Append(" LIMIT ").Append(aLimit.Value.ToString(CultureInfo.InvariantCulture));
                }
                cmd.CommandText = sql.ToString();
                using (var reader = cmd.ExecuteReader())
                {
                    aRead(reader);
                }
            }
        }

        /// <summary>The models of the rows that meet the conditions.</summary>
        public static List<TModel> GetList(DBKey aKey, List<SqlWhere> aWheres, params SqlColumn[] aColumns)
        {
            var list = new List<TModel>();
            GetDataReader(DalFactory.DBManager.DBConn.GetConn(aKey), aWheres, null, null, reader =>
            {
                while (reader.Read())
                {
                    list.Add(ToModel(reader));
                }
            }, aColumns);
            return list;
        }

        /// <summary>The item with the UUID (with the columns named, or all), or null.</summary>
        public static TModel GetByIndex(DBKey aKey, long aUuid, SqlColumn[] aColumns)
        {
            var wheres = new List<SqlWhere> { Equal(Table.UuidColumn, aUuid) };
            return GetList(aKey, wheres, aColumns).FirstOrDefault();
        }

        /// <summary>
        /// The rows a centre tab lists: those under the plan or group (aParentType Plan or Group;
        /// for a plan or group tab, that plan or group itself, or the plan of that group), or all
        /// of the account's; deleted rows left out. The first column is the UUID.
        /// </summary>
        public static DataTable GetCenterTable(DBKey aKey, EDataType aParentType, long aParentUuid)
        {
            var table = new DataTable(Table.TableName);
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var cmd = conn.CreateCommand())
            {
                var sql = new StringBuilder("SELECT ").Append(ColumnList(null)).Append(" FROM ").Append(Quote(Table.TableName));
                sql.Append(" WHERE ").Append(Quote(DBColumnName.IsDeleted)).Append(" = 0");
                string parent = Table.ParentFilter(aParentType);
                if (parent != null)
                {
                    sql.Append(" AND ").Append(parent);
                    cmd.Parameters.AddWithValue("@parent", aParentUuid);
                }
                cmd.CommandText = sql.ToString();
                using (var reader = cmd.ExecuteReader())
                {
                    table.Load(reader);
                }
            }
            return table;
        }

        /// <summary>The condition "aColumn is one of aValues".</summary>
        public SqlWhere GetWhereContain(ESqlConnectionSign aSign, string aColumn, List<long> aValues)
        {
            var where = new SqlWhere { Sign = aSign, ColumnName = aColumn, Operator = ESqlOperator.In };
            if (aValues != null)
            {
                where.Values.AddRange(aValues.Cast<object>());
            }
            return where;
        }

        /// <summary>
        /// The conditions of a tree search on this kind: its name holds the search text, its pause
        /// state and online status are those asked for. No search gives no conditions.
        /// </summary>
        protected static List<SqlWhere> GetSearchWheres(TreeViewSearchTask aTask)
        {
            var wheres = new List<SqlWhere>();
            if (aTask == null)
            {
                return wheres;
            }
            object value;
            string column = ColumnOf("Name");
            if (column != null && aTask.Search.TryGetValue(TreeViewSearchType.Word, out value) && value is string && ((string)value).Trim().Length > 0)
            {
                wheres.Add(new SqlWhere { ColumnName = column, Operator = ESqlOperator.Like, Values = { ((string)value).Trim() } });
            }
            column = ColumnOf("Pause");
            if (column != null && aTask.Search.TryGetValue(TreeViewSearchType.Pause, out value) && value is EPause)
            {
                wheres.Add(Equal(column, value));
            }
            column = ColumnOf("OnlineStatus");
            if (column != null && aTask.Search.TryGetValue(TreeViewSearchType.OnlineStatus, out value) && value is EOnlineStatus)
            {
                wheres.Add(Equal(column, value));
            }
            return wheres;
        }

        #endregion

        #region writers

        /// <summary>
        /// Writes the model as a new row and returns its UUID. A model whose UUID is 0 gets a new one
        /// (set on the model).
        /// </summary>
        public static long Insert(DBKey aKey, TModel aModel)
        {
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var tran = conn.BeginTransaction())
            {
                long uuid = Insert(conn, tran, aModel);
                tran.Commit();
                return uuid;
            }
        }

        /// <summary>Insert within an open transaction, for operations that write many rows.</summary>
        protected static long Insert(SqliteConnection aConn, SqliteTransaction aTran, TModel aModel)
        {
            PropertyInfo uuidProperty = ModelColumns[0].Key;
            long uuid = (long)uuidProperty.GetValue(aModel);
            using (var cmd = aConn.CreateCommand())
            {
                cmd.Transaction = aTran;
                if (uuid == 0)
                {
                    cmd.CommandText = "INSERT INTO \"Uuid\" DEFAULT VALUES; DELETE FROM \"Uuid\" WHERE \"Value\" < last_insert_rowid(); SELECT last_insert_rowid();";
                    uuid = (long)cmd.ExecuteScalar();
                    uuidProperty.SetValue(aModel, uuid);
                }
                var names = new List<string>();
                var values = new List<string>();
                cmd.Parameters.Clear();
                for (int i = 0; i < ModelColumns.Count; i++)
                {
                    names.Add(Quote(ModelColumns[i].Value));
                    values.Add("@v" + i);
                    cmd.Parameters.AddWithValue("@v" + i, ToDbValue(ModelColumns[i].Key.GetValue(aModel)));
                }
                cmd.CommandText = "INSERT INTO " + Quote(Table.TableName) + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", values) + ")";
                cmd.ExecuteNonQuery();
            }
            return uuid;
        }

        #endregion

        #region SQL and mapping

        /// <summary>Opens a connection from a connection string (GetConn).</summary>
        protected static SqliteConnection Open(string aConn)
        {
            var conn = new SqliteConnection(aConn);
            conn.Open();
            return conn;
        }

        /// <summary>A table or column name as SQL.</summary>
        protected static string Quote(string aName)
        {
            return "\"" + aName.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>The condition "aColumn = aValue".</summary>
        protected static SqlWhere Equal(string aColumn, object aValue)
        {
            return new SqlWhere { ColumnName = aColumn, Operator = ESqlOperator.Equal, Values = { aValue } };
        }

        /// <summary>The column of the model's property, or null when the model has no such property.</summary>
        protected static string ColumnOf(string aProperty)
        {
            return ModelColumns.Where(c => c.Key.Name == aProperty).Select(c => c.Value).FirstOrDefault();
        }

        /// <summary>The conditions as SQL, their values added to the command as parameters.</summary>
        protected static string WhereText(List<SqlWhere> aWheres, SqliteCommand aCmd)
        {
            var sql = new StringBuilder();
            if (aWheres == null)
            {
                return string.Empty;
            }
            foreach (SqlWhere where in aWheres)
            {
                if (where == null)
                {
                    continue;
                }
                if (sql.Length > 0)
                {
                    sql.Append(where.Sign == ESqlConnectionSign.OR ? " OR " : " AND ");
                }
                string parameter = "@w" + aCmd.Parameters.Count;
                string column = Quote(where.ColumnName);
                switch (where.Operator)
                {
                    case ESqlOperator.In:
                    case ESqlOperator.NotIn:
                        // One parameter holds the whole list, so the list has no length limit.
                        sql.Append(column).Append(where.Operator == ESqlOperator.NotIn ? " NOT" : "").Append(" IN (SELECT value FROM json_each(").Append(parameter).Append("))");
                        aCmd.Parameters.AddWithValue(parameter, System.Text.Json.JsonSerializer.Serialize(where.Values.Select(ToDbValue)));
                        break;
                    case ESqlOperator.Like:
                        sql.Append(column).Append(" LIKE ").Append(parameter).Append(" ESCAPE '\\'");
                        string text = Convert.ToString(where.Values[0], CultureInfo.InvariantCulture);
                        aCmd.Parameters.AddWithValue(parameter, "%" + text.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%");
                        break;
                    default:
                        sql.Append(column).Append(" = ").Append(parameter);
                        aCmd.Parameters.AddWithValue(parameter, ToDbValue(where.Values[0]));
                        break;
                }
            }
            return sql.ToString();
        }

        /// <summary>The row under the reader as a model; columns the reader lacks keep their defaults.</summary>
        protected static TModel ToModel(IDataRecord aRecord)
        {
            var model = new TModel();
            var names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < aRecord.FieldCount; i++)
            {
                names[aRecord.GetName(i)] = i;
            }
            foreach (var column in ModelColumns)
            {
                int index;
                if (!names.TryGetValue(column.Value, out index) || aRecord.IsDBNull(index))
                {
                    continue;
                }
                object value = aRecord.GetValue(index);
                Type type = column.Key.PropertyType;
                column.Key.SetValue(model, type.IsEnum
                    ? Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture))
                    : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }
            return model;
        }

        private static object ToDbValue(object aValue)
        {
            if (aValue == null)
            {
                return DBNull.Value;
            }
            if (aValue is Enum)
            {
                return Convert.ToInt64(aValue, CultureInfo.InvariantCulture);
            }
            return aValue;
        }

        private static string ColumnList(SqlColumn[] aColumns)
        {
            IEnumerable<string> names = aColumns != null && aColumns.Length > 0
                ? aColumns.Select(c => c.ColumnName)
                : ModelColumns.Select(c => c.Value);
            return string.Join(", ", names.Select(Quote));
        }

        /// <summary>The SQL that keeps the rows under the plan or group @parent; null: all rows.</summary>
        private string ParentFilter(EDataType aParentType)
        {
            BGroup group = BGroup.Table;
            if (aParentType == EDataType.Plan)
            {
                if (ItemType == EDataType.Plan) return Quote(UuidColumn) + " = @parent";
                if (ParentType == EDataType.Plan) return Quote(ParentColumn) + " = @parent";
                if (ParentType == EDataType.Group)
                {
                    return Quote(ParentColumn) + " IN (SELECT " + Quote(group.UuidColumn) + " FROM " + Quote(group.TableName)
                        + " WHERE " + Quote(group.ParentColumn) + " = @parent AND " + Quote(DBColumnName.IsDeleted) + " = 0)";
                }
            }
            else if (aParentType == EDataType.Group)
            {
                if (ItemType == EDataType.Group) return Quote(UuidColumn) + " = @parent";
                if (ParentType == EDataType.Group) return Quote(ParentColumn) + " = @parent";
                if (ItemType == EDataType.Plan)
                {
                    return Quote(UuidColumn) + " IN (SELECT " + Quote(group.ParentColumn) + " FROM " + Quote(group.TableName)
                        + " WHERE " + Quote(group.UuidColumn) + " = @parent)";
                }
            }
            return null;
        }

        private static List<KeyValuePair<PropertyInfo, string>> MapModel()
        {
            var columns = typeof(TModel).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite)
                .Select(p => new KeyValuePair<PropertyInfo, string>(p, p.GetCustomAttribute<ColumnAttribute>()?.Name ?? p.Name))
                .ToList();
            // The UUID goes first: the centre lists show it as their first column.
            return columns.OrderBy(c => c.Key.Name == "UUID" ? 0 : 1).ToList();
        }

        #endregion
    }
}
