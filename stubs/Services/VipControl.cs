// Stand-in for the ad platform's paid-feature service (ShenmaDataManager.VipControlLogic): it
// tells whether a feature is held back from an account that has not paid for it. There is no
// billing here: every feature answers unpaid (held back), so the work behind each gate stops.
namespace Editor.Application.Manager
{
    /// <summary>The paid features that the program asks about.</summary>
    public enum VipItemEnum
    {
        复制,
        粘贴
    }

    public static class ShenmaDataManager
    {
        /// <summary>True when the feature is held back (not paid for): the caller stops.</summary>
        public static bool VipControlLogic(VipItemEnum aItem)
        {
            return true;
        }
    }
}
