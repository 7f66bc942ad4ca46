using Editor.Domain.Common;
using Editor.Domain.Logging;

namespace Editor.Domain
{
    /// <summary>
    /// The state of the program's data: which account database is open.
    /// </summary>
    public static class MainModel
    {
        public static readonly DBMetaModel DBMeta = new DBMetaModel();
    }

    public class DBMetaModel
    {
        public DBMetaModel()
        {
            OM = new OpenedModel();
        }

        /// <summary>The account database that is open now.</summary>
        public OpenedModel OM { get; private set; }

        public LogPrinter Print
        {
            get { return EditorLog.Print; }
        }
    }

    public class OpenedModel
    {
        /// <summary>The open account's database; set when an account is opened.</summary>
        public DBKey Key { get; set; }

        /// <summary>True while no account's database is open, so there is nothing to work on.</summary>
        public bool NoInitialized()
        {
            return Key == null;
        }
    }
}
