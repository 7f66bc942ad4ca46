using Editor.Application.Command;
using Editor.Application.ImportExport.Export;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Export;

namespace Editor.Application.Operate.ActionPanel
{
    public partial class AccountActionHelper
    {
        /// <summary>The account's export, the import and the batch add, update and delete.</summary>
        partial void AddExportImportActions()
        {
            AddAction("导出账户", key =>
            {
                // A null model from the selection window skips the export entirely.
                ExportSelectModel model = ExportSelectWindow.Ask(EDataType.Account);
                if (model != null)
                {
                    ExportCommand.AccountExport(key, model);
                }
            });
            // These pass the command methods themselves, so each gets the same key argument that
            // the export lambda receives.
            AddAction("导入", ImportCommand.Import);
            AddAction("批量添加", BatchCommand.OpenBatchAddWindow);
            AddAction("批量更新", BatchCommand.OpenBatchUpdateWindow);
            AddAction("批量删除", BatchCommand.OpenBatchDelWindow);
        }
    }
}
