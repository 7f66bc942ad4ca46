using System.Collections.Generic;
using System.Linq;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Microsoft.Data.Sqlite;

namespace Editor.BLL.EditorDB
{
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        /// <summary>
        /// Moves the kind's rows with these UUIDs into the recycle bin (the deleted mark); the
        /// number of rows moved. Rows in the bin already, and UUIDs of no row, are not counted.
        /// </summary>
        public static int Delete(DBKey aKey, List<long> aUuids)
        {
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var tran = conn.BeginTransaction())
            {
                int count = SetDeleted(conn, tran, aUuids, true);
                tran.Commit();
                return count;
            }
        }

        /// <summary>
        /// Sets (true) or clears (false) the deleted mark of the kind's rows with these UUIDs within
        /// an open transaction; the number of rows whose mark changed.
        /// </summary>
        protected static int SetDeleted(SqliteConnection aConn, SqliteTransaction aTran, List<long> aUuids, bool aDeleted)
        {
            if (aUuids == null || aUuids.Count == 0)
            {
                return 0;
            }
            using (var cmd = aConn.CreateCommand())
            {
                cmd.Transaction = aTran;
                cmd.CommandText = "UPDATE " + Quote(Table.TableName) + " SET " + Quote(DBColumnName.IsDeleted) + " = @to WHERE "
                    + Quote(DBColumnName.IsDeleted) + " = @from AND " + Quote(Table.UuidColumn) + " IN (SELECT value FROM json_each(@uuids))";
                cmd.Parameters.AddWithValue("@to", aDeleted ? 1 : 0);
                cmd.Parameters.AddWithValue("@from", aDeleted ? 0 : 1);
                cmd.Parameters.AddWithValue("@uuids", System.Text.Json.JsonSerializer.Serialize(aUuids.Distinct()));
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
