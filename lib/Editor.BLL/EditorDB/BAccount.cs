using System.Collections.Generic;
using System.IO;
using System.Linq;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;

namespace Editor.BLL.EditorDB
{
    /// <summary>The account: the one row of its database file, and the list of account files.</summary>
    public partial class BAccount : EditorBusiness<MAccount, BAccount>
    {
        public BAccount() : base("Account", EDataType.Account, DBColumnName.MAccount.UUID, EDataType.Account, null) { }

        /// <summary>The account of the database file, or null when there is no such file or row.</summary>
        public static MAccount GetAccount(DBKey aKey)
        {
            if (!DalFactory.DBManager.DBConn.Exists(aKey))
            {
                return null;
            }
            return GetList(aKey, null).FirstOrDefault();
        }

        /// <summary>The accounts of the database files in the data folder.</summary>
        public static List<MAccount> GetAccountList()
        {
            var accounts = new List<MAccount>();
            if (!Directory.Exists(EditorConfig.DataFolder))
            {
                return accounts;
            }
            foreach (string file in Directory.GetFiles(EditorConfig.DataFolder, "*.db").OrderBy(f => f))
            {
                MAccount account = GetAccount(new DBKey { DBType = EDBType.SQLite3, Key = Path.GetFileNameWithoutExtension(file) });
                if (account != null)
                {
                    accounts.Add(account);
                }
            }
            return accounts;
        }

        /// <summary>
        /// Makes the database file of a new account, with its row. False when the account has one
        /// already (it is left as it is).
        /// </summary>
        public static bool CreateAccount(long aAccountId, string aName)
        {
            var key = new DBKey { DBType = EDBType.SQLite3, Key = aAccountId.ToString() };
            if (GetAccount(key) != null)
            {
                return false;
            }
            Insert(key, new MAccount { ID = aAccountId, Name = aName });
            return true;
        }
    }
}
