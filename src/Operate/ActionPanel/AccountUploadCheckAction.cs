using System.Collections.Generic;
using Editor.Application.Online.Upload;
using Editor.BLL.Validate;
using Editor.Domain.Common.Upload;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.ActionPanel
{
    public partial class AccountActionHelper
    {
        /// <summary>The check before an upload: the creatives that fail their template's check, or a word that none does.</summary>
        partial void AddUploadCheckActions()
        {
            AddAction("上传检查", key =>
            {
                List<UploadCheckErrorItem> errors = UploadCheck.Check(key);
                if (errors.Count == 0)
                {
                    MessageDialog.Show("检查通过，没有不符合要求的创意。");
                    return;
                }
                new UploadCheckErrorWindow(key, "上传检查", errors) { Owner = System.Windows.Application.Current.MainWindow }.ShowDialog();
            });
        }
    }
}
