using System.Collections.Generic;
using System.Linq;
using System.Text;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    /// <summary>The column edits (EditCommand): set columns to values on the chosen rows.</summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        /// <summary>
        /// Sets the column to the value on the (not deleted) rows with the UUIDs. False when no
        /// UUID is given, the column is not one of the kind's, the task is cancelled or no row
        /// has the UUIDs.
        /// </summary>
        public static bool EditColumn(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aColumn, object aValue)
        {
            return EditColumns(aTask, aKey, aUuids, new Dictionary<string, object> { { aColumn, aValue } });
        }

        /// <summary>EditColumn for several columns at once (one statement).</summary>
        protected static bool EditColumns(TaskCommand aTask, DBKey aKey, List<long> aUuids, Dictionary<string, object> aValues)
        {
            if (aUuids == null || aUuids.Count == 0)
            {
                return false;
            }
            var wheres = new List<SqlWhere> { Table.GetWhereContain(ESqlConnectionSign.AND, Table.UuidColumn, aUuids) };
            return UpdateRows(aTask, aKey, wheres, aValues);
        }

        /// <summary>Sets the columns on the rows that meet the conditions (all, with none).</summary>
        protected static bool UpdateRows(TaskCommand aTask, DBKey aKey, List<SqlWhere> aWheres, Dictionary<string, object> aValues)
        {
            if (aKey == null || aValues.Count == 0 || (aTask != null && aTask.IsCancel))
            {
                return false;
            }
            var columns = ModelColumns.Select(c => c.Value).ToList();
            if (aValues.Keys.Any(c => c == Table.UuidColumn || !columns.Contains(c)))
            {
                return false;
            }
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var cmd = conn.CreateCommand())
            {
                var sql = new StringBuilder("UPDATE ").Append(Quote(Table.TableName)).Append(" SET ");
                sql.Append(string.Join(", ", aValues.Keys.Select((c, i) => Quote(c) + " = @s" + i)));
                int index = 0;
                foreach (object value in aValues.Values)
                {
                    cmd.Parameters.AddWithValue("@s" + index++, ToDbValue(value));
                }
                sql.Append(" WHERE ").Append(Quote(DBColumnName.IsDeleted)).Append(" = 0");
                string where = WhereText(aWheres, cmd);
                if (where.Length > 0)
                {
                    sql.Append(" AND (").Append(where).Append(")");
                }
                cmd.CommandText = sql.ToString();
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>Pauses or starts the items.</summary>
        public static bool EditPause(TaskCommand aTask, DBKey aKey, List<long> aUuids, EPause aPause)
        {
            string column = ColumnOf("Pause");
            return column != null && EditColumn(aTask, aKey, aUuids, column, aPause);
        }

        /// <summary>
        /// Gives the creatives the model's content, and the library relations that the model
        /// holds (a relation list the model leaves null stays as it is).
        /// </summary>
        public static bool EditContent(TaskCommand aTask, DBKey aKey, List<long> aUuids, TModel aModel)
        {
            string content = ColumnOf("Content");
            if (aModel == null || content == null)
            {
                return false;
            }
            var values = new Dictionary<string, object>();
            foreach (string property in new[] { "Content", "AppLibRelations", "ImageLibRelations", "PhoneLibRelations" })
            {
                var column = ModelColumns.FirstOrDefault(c => c.Key.Name == property);
                object value = column.Key == null ? null : column.Key.GetValue(aModel);
                if (column.Key != null && (value != null || property == "Content"))
                {
                    values[column.Value] = value;
                }
            }
            return EditColumns(aTask, aKey, aUuids, values);
        }
    }
}
