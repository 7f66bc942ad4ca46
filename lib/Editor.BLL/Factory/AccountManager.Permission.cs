using System;
using Privonex.MainSDK;
using Privonex.MainSDK.Models;
using Pro.PlatformShenma;

namespace Editor.BLL.Factory
{
    /// <summary>
    /// The licence and the ad platform's sign-in, as the program asks for them.
    /// </summary>
    public static partial class AccountManager
    {
        /// <summary>Whether the account's client is signed in to the ad platform.</summary>
        public static Func<long, bool, LoginResult> CheckClientLoginStatus = PlatformLogin.CheckLoginStatus;

        /// <summary>The user's licence for the product, as the licence service answers.</summary>
        public static ResPermission GetPermission(EProduct aProduct)
        {
            return MainSDKClient.GetPermission(aProduct);
        }
    }
}
