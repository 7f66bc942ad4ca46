// Stand-in for the ad platform's sign-in (Pro.PlatformShenma). The platform cannot be reached
// here; the stand-in answers that the client is signed in, so the work behind it can run.
namespace Pro.PlatformShenma
{
    public enum LoginResultType
    {
        Success,
        NeedCheckCode,
        Failed,
    }

    public class LoginResult
    {
        public LoginResultType ResultType { get; set; }
    }

    public static class PlatformLogin
    {
        /// <summary>The sign-in state of the account's client; always signed in here.</summary>
        public static LoginResult CheckLoginStatus(long aAccountId, bool aShowLogin)
        {
            return new LoginResult { ResultType = LoginResultType.Success };
        }
    }
}
