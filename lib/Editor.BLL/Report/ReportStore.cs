using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Microsoft.Data.Sqlite;

namespace Editor.BLL.Report
{
    /// <summary>
    /// The report tables of an account's database: replacing a range with what the platform gave,
    /// and reading a range back.
    /// </summary>
    internal static class ReportStore
    {
        public static string Day(DateTime aDate)
        {
            return aDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Replaces the table's rows of the range (and the extra condition) with the given ones, in
        /// one transaction; stops, keeping what was there, when the task is cancelled (and completes
        /// it as cancelled, so the worker's later completion does not call it done).
        /// </summary>
        public static bool Replace<T>(TaskCommand aTask, string aTable, string aExtraWhere, DateTime aStart, DateTime aEnd,
            List<T> aRows, string[] aColumns, Func<T, object[]> aValues)
        {
            using (var conn = new SqliteConnection(DalFactory.DBManager.DBConn.GetConn(aTask.Key)))
            {
                conn.Open();
                using (var tran = conn.BeginTransaction())
                {
                    using (var delete = conn.CreateCommand())
                    {
                        delete.Transaction = tran;
                        delete.CommandText = "DELETE FROM \"" + aTable + "\" WHERE \"ReportDate\" BETWEEN $start AND $end" + aExtraWhere;
                        delete.Parameters.AddWithValue("$start", Day(aStart));
                        delete.Parameters.AddWithValue("$end", Day(aEnd));
                        delete.ExecuteNonQuery();
                    }
                    using (var insert = conn.CreateCommand())
                    {
                        insert.Transaction = tran;
                        insert.CommandText = "INSERT INTO \"" + aTable + "\" (\"" + string.Join("\", \"", aColumns) + "\") VALUES ($p"
                            + string.Join(", $p", BuildIndexes(aColumns.Length)) + ")";
                        for (int i = 0; i < aColumns.Length; i++)
                        {
                            insert.Parameters.Add(new SqliteParameter("$p" + i, null));
                        }
                        for (int row = 0; row < aRows.Count; row++)
                        {
                            if (aTask.IsCancel)
                            {
                                aTask.Complate(null, null, "报表-下载取消");
                                return false;
                            }
                            object[] values = aValues(aRows[row]);
                            for (int i = 0; i < values.Length; i++)
                            {
                                insert.Parameters[i].Value = values[i] ?? DBNull.Value;
                            }
                            insert.ExecuteNonQuery();
                            aTask.ReportValue(row + 1, aRows.Count);
                        }
                    }
                    tran.Commit();
                    return true;
                }
            }
        }

        /// <summary>Runs a read over the range ($start, $end, and $kind when given) and gives its rows as a table.</summary>
        public static DataTable Read(DBKey aKey, string aSql, DateTime aStart, DateTime aEnd, int? aKind = null)
        {
            var table = new DataTable();
            using (var conn = new SqliteConnection(DalFactory.DBManager.DBConn.GetConn(aKey)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = aSql;
                    cmd.Parameters.AddWithValue("$start", Day(aStart));
                    cmd.Parameters.AddWithValue("$end", Day(aEnd));
                    if (aKind != null)
                    {
                        cmd.Parameters.AddWithValue("$kind", aKind.Value);
                    }
                    using (var reader = cmd.ExecuteReader())
                    {
                        table.Load(reader);
                    }
                }
            }
            return table;
        }

        private static IEnumerable<string> BuildIndexes(int aCount)
        {
            for (int i = 0; i < aCount; i++)
            {
                yield return i.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
