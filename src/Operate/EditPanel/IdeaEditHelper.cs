using System.Collections.Generic;
using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>The idea panel: each field saves through EditCommand.Idea_Edit when it changes.</summary>
    public class IdeaEditHelper : ItemEditHelper<MIdea>
    {
        private readonly IdeaEdit _Panel;

        public IdeaEditHelper(IdeaEdit aControl) : base(aControl)
        {
            _Panel = aControl;
            _Panel.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
            // Each text field hands over a getter for the stored value and a saver that sends the
            // new text to all selected rows.
            SaveOnLeave(_Panel.TextBox_Title, m => m.Title, v => Edit(DBColumnName.MIdea.Title, v));
            SaveOnLeave(_Panel.TextBox_Desc1, m => m.Description1, v => Edit(DBColumnName.MIdea.Description1, v));
            SaveOnLeave(_Panel.TextBox_VisitUrl, m => m.Url, v => Edit(DBColumnName.MIdea.Url, v));
            SaveOnLeave(_Panel.TextBox_ShowUrl, m => m.ShowUrl, v => Edit(DBColumnName.MIdea.ShowUrl, v));
            SaveOnPick(_Panel.ComboBox_Pause, m => (int)m.Pause, v => Edit(DBColumnName.MIdea.Pause, (EPause)v));
            _Panel.Button_VisitUrl_Open.Click += (s, e) => OpenUrl(_Panel.TextBox_VisitUrl);
            _Panel.Button_ShowUrl_Open.Click += (s, e) => OpenUrl(_Panel.TextBox_ShowUrl);
        }

        private void Edit(string aColumn, object aValue)
        {
            // The edit covers every selected row, through a copy of _SelectedUuid taken at the
            // time of the edit.
            EditCommand.Idea_Edit(_MKey, new List<long>(_SelectedUuid), aColumn, aValue);
        }

        protected override MIdea Read(DBKey aKey, long aUuid)
        {
            return BIdea.GetByIndex(aKey, aUuid, null);
        }

        protected override void Show(MIdea aModel, int aCount)
        {
            // Ideas show no errors here, so the list is reset on every show.
            _Panel.Record_Error.ErrorSource = new List<string>();
            _Panel.TextBox_Title.Text = aModel == null ? "" : aModel.Title;
            _Panel.TextBox_Desc1.Text = aModel == null ? "" : aModel.Description1;
            _Panel.TextBox_VisitUrl.Text = aModel == null ? "" : aModel.Url;
            _Panel.TextBox_ShowUrl.Text = aModel == null ? "" : aModel.ShowUrl;
            _Panel.Label_Status.Content = aModel != null ? EnumExtensions.GetAttachBinderData(aModel.OnlineStatus) : aCount > 1 ? "(批量修改)" : "";
            // A null pick is passed when no single model is shown.
            Pick(_Panel.ComboBox_Pause, aModel == null ? (int?)null : (int)aModel.Pause);
            // The preview puts title, description and shown URL on three lines. With no model it
            // is empty.
            _Panel.TextBlock_Preview.Text = aModel == null ? "" : aModel.Title + "\n" + aModel.Description1 + "\n" + aModel.ShowUrl;
        }
    }
}
