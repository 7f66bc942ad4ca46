using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Editor.Application.Command;
using Editor.Application.Operate.TemplateControls.EditWindows;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// The highlight panel, in AndroidEditHelper's pattern: the row's errors and status, its pause
    /// (for each selected row) and the edit window for one row, saved through EditCommand.Highlight_Edit.
    /// </summary>
    public class HighlightEditHelper : ItemEditHelper<MHighlight>
    {
        private readonly HighlightEdit _Panel;

        public HighlightEditHelper(HighlightEdit aControl) : base(aControl)
        {
            _Panel = aControl;
            _Panel.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
            // Pause applies to every selected row. The selection is copied at the moment of the
            // edit.
            SaveOnPick(_Panel.ComboBox_Pause, m => (int)m.Pause, v => EditCommand.Highlight_Edit(_MKey, new List<long>(_SelectedUuid), DBColumnName.MHighlight.Pause, (EPause)v));
            _Panel.Button_HighlightEdit.Click += Button_HighlightEdit_Click;
        }

        private void Button_HighlightEdit_Click(object sender, RoutedEventArgs e)
        {
            // The window needs the shown model. Without one, or when EditCheck fails, nothing
            // opens.
            if (!EditCheck() || _Model == null)
            {
                return;
            }
            var window = new HighlightEditWindow(_MKey, _Model) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            window.ShowDialog();
            // Only a confirmed window with data saves. Its content goes to all selected rows, not
            // just the one shown.
            if (window.IsOK && window.ReturnData != null)
            {
                EditCommand.Highlight_Edit(_MKey, new List<long>(_SelectedUuid), DBColumnName.Content, window.ReturnData);
            }
        }

        protected override MHighlight Read(DBKey aKey, long aUuid)
        {
            return BHighlight.GetByIndex(aKey, aUuid, null);
        }

        protected override void Show(MHighlight aModel, int aCount)
        {
            var errors = new List<string>();
            if (aModel != null)
            {
                // The error list holds the conflict and repeat statuses first, then the codes from
                // the local status JSON.
                errors = Errors(aModel.ConflictsStatus, aModel.RepeatStatus);
                List<LocalStatusModel> local = JsonHelper.Deserialize<List<LocalStatusModel>>(aModel.LocalStatus);
                // A null deserialize result adds no errors.
                errors.AddRange(Errors((local ?? new List<LocalStatusModel>()).Select(x => x.ErrorCode).ToArray()));
            }
            _Panel.Record_Error.ErrorSource = errors;
            // With no single model, the label shows the batch text when several rows are selected,
            // and is blank otherwise.
            _Panel.Label_Status.Content = aModel != null ? EnumExtensions.GetAttachBinderData(aModel.OnlineStatus) : aCount > 1 ? "(批量修改)" : "";
            _Panel.Button_HighlightEdit.IsEnabled = aModel != null;
            Pick(_Panel.ComboBox_Pause, aModel == null ? (int?)null : (int)aModel.Pause);
        }
    }
}
