/*
 * Binds the keyword panel's fields to saves. The constructor fills the two list boxes and hooks
 * each field through the base class's SaveOnLeave or SaveOnPick, so a changed value goes through
 * Edit to EditCommand.Keyword_Edit with the selected ids. The base class reads the row with Read
 * on its timer thread and fills the fields with Show on the UI thread. Show runs while the base
 * marks the fields as being filled, so what it writes starts no save.
 */
using System.Collections.Generic;
using System.Globalization;
using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>The keyword panel: each field saves through EditCommand.Keyword_Edit when it changes.</summary>
    public class KeywordEditHelper : ItemEditHelper<MKeyword>
    {
        private readonly KeywordEdit _Panel;

        public KeywordEditHelper(KeywordEdit aControl) : base(aControl)
        {
            _Panel = aControl;
            _Panel.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
            // These items' values are EMatchType members. SaveOnPick compares them to the row's
            // MatchType by their Convert.ToInt32 value, and the save casts the value back to
            // EMatchType.
            _Panel.ComboBox_MatchType.ItemsSource = new List<CommonControlItem>
            {
                new CommonControlItem { Text = "精确", Value = EMatchType.Exact },
                new CommonControlItem { Text = "短语", Value = EMatchType.Phrase },
                new CommonControlItem { Text = "广泛", Value = EMatchType.Broad },
            };
            SaveOnLeave(_Panel.TextBox_Word, m => m.Word, v => Edit(DBColumnName.MKeyword.Word, v));
            SaveOnLeave(_Panel.TextBox_VisitUrl, m => m.Url, v => Edit(DBColumnName.MKeyword.Url, v));
            // The shown text is built by the same Price formatting that Show uses, so a box left
            // unchanged compares equal and saves nothing.
            SaveOnLeave(_Panel.TextBox_Price, m => Price(m.Price), SavePrice);
            SaveOnPick(_Panel.ComboBox_MatchType, m => m.MatchType, v => Edit(DBColumnName.MKeyword.MatchType, (EMatchType)v));
            SaveOnPick(_Panel.ComboBox_Pause, m => (int)m.Pause, v => Edit(DBColumnName.MKeyword.Pause, (EPause)v));
            _Panel.Button_VisitUrl_Open.Click += (s, e) => OpenUrl(_Panel.TextBox_VisitUrl);
        }

        private void SavePrice(string aText)
        {
            double price;
            // The text is parsed in the culture that Price writes in. Text that fails to parse,
            // such as letters or an emptied box, shows a message and saves nothing, and the box
            // keeps what was typed.
            if (!double.TryParse(aText, NumberStyles.Float, CultureInfo.CurrentCulture, out price))
            {
                MessageDialog.Show("出价须为数字");
                return;
            }
            Edit(DBColumnName.MKeyword.Price, price);
        }

        private void Edit(string aColumn, object aValue)
        {
            // The ids are copied, so the command gets its own list, apart from the one the helper
            // replaces on each load.
            EditCommand.Keyword_Edit(_MKey, new List<long>(_SelectedUuid), aColumn, aValue);
        }

        private static string Price(double aPrice)
        {
            return aPrice.ToString(CultureInfo.CurrentCulture);
        }

        protected override MKeyword Read(DBKey aKey, long aUuid)
        {
            return BKeyword.GetByIndex(aKey, aUuid, null);
        }

        protected override void Show(MKeyword aModel, int aCount)
        {
            _Panel.Record_Error.ErrorSource = new List<string>();
            _Panel.TextBox_Word.Text = aModel == null ? "" : aModel.Word;
            _Panel.TextBox_VisitUrl.Text = aModel == null ? "" : aModel.Url;
            _Panel.TextBox_Price.Text = aModel == null ? "" : Price(aModel.Price);
            // One row shows its online status. Several rows show the batch-edit marker. No rows
            // shows nothing.
            _Panel.Label_Status.Content = aModel != null ? EnumExtensions.GetAttachBinderData(aModel.OnlineStatus) : aCount > 1 ? "(批量修改)" : "";
            // A null value clears the selection when no row or several rows are selected. The
            // SelectionChanged that this raises saves nothing, because the fields are marked as
            // being filled.
            Pick(_Panel.ComboBox_MatchType, aModel == null ? (int?)null : aModel.MatchType);
            Pick(_Panel.ComboBox_Pause, aModel == null ? (int?)null : (int)aModel.Pause);
        }
    }
}
