// Stand-in for the licence/account service's account model (Privonex.MainSDK): an account's
// name and id, as the service lists them. Editor.BLL.Factory.AccountManager.GetAccountByID fills
// it from the account's local database.
namespace Privonex.MainSDK.Models
{
    public class ResGetAccList
    {
        public string AccName { get; set; }

        public long AccID { get; set; }
    }
}
