using System.Collections.Generic;
using System.IO;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Microsoft.Data.Sqlite;

namespace Editor.BLL.Factory
{
    /// <summary>The data access points: the account databases and their tables.</summary>
    public static class DalFactory
    {
        public static DBManager DBManager { get; } = new DBManager();

        public static EditorTables EditorDB { get; } = new EditorTables();
    }

    public class DBManager
    {
        public DBConnector DBConn { get; } = new DBConnector();
    }

    /// <summary>The tables that are reached through DalFactory.EditorDB.</summary>
    public class EditorTables
    {
        public BPlan Plan
        {
            get { return BPlan.Table; }
        }

        public BGroup Group
        {
            get { return BGroup.Table; }
        }
    }

    /// <summary>
    /// Opens the account databases: one SQLite file per account, named by DBKey.Key, in
    /// EditorConfig.DataFolder. A file is made, and given the schema (Schema.sql), when it is
    /// first opened.
    /// </summary>
    public class DBConnector
    {
        private readonly object _Lock = new object();
        private readonly HashSet<string> _Ready = new HashSet<string>();

        public string GetPath(DBKey aKey)
        {
            return Path.Combine(EditorConfig.DataFolder, aKey.Key + ".db");
        }

        public bool Exists(DBKey aKey)
        {
            return File.Exists(GetPath(aKey));
        }

        /// <summary>
        /// The connection string of the account's database, which each reader opens for itself,
        /// so one value can serve several threads at once.
        /// </summary>
        public string GetConn(DBKey aKey)
        {
            string path = GetPath(aKey);
            string conn = new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWriteCreate }.ToString();
            lock (_Lock)
            {
                if (!_Ready.Contains(path) || !File.Exists(path))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    ApplySchema(conn);
                    _Ready.Add(path);
                }
            }
            return conn;
        }

        private static void ApplySchema(string aConn)
        {
            using (var conn = new SqliteConnection(aConn))
            {
                conn.Open();
                using (var tran = conn.BeginTransaction())
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = tran;
                    cmd.CommandText = "PRAGMA user_version";
                    if ((long)cmd.ExecuteScalar() != 0) return;
                    cmd.CommandText = ReadSchema() + ";\nPRAGMA user_version = 1;";
                    cmd.ExecuteNonQuery();
                    tran.Commit();
                }
            }
        }

        private static string ReadSchema()
        {
            using (Stream stream = typeof(DBConnector).Assembly.GetManifestResourceStream("Editor.BLL.Schema.sql"))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
