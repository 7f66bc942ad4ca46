using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Privonex.MainSDK.Models;

namespace Editor.BLL.Factory
{
    public static partial class AccountManager
    {
        /// <summary>The account's name and id from its local database; null when there is none.</summary>
        public static ResGetAccList GetAccountByID(long aAccountId)
        {
            MAccount account = BAccount.GetAccount(new DBKey { DBType = EDBType.SQLite3, Key = aAccountId.ToString() });
            if (account == null)
            {
                return null;
            }
            return new ResGetAccList { AccName = account.Name, AccID = account.ID };
        }
    }
}
