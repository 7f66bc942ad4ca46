using Editor.Application.Command;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>The restore of the whole account from the recycle bin.</summary>
    public partial class AccountActionHelper
    {
        partial void AddRestoreActions()
        {
            AddAction("还原账户", RestoreCommand.RestoreAccount);
        }
    }
}
