/*
 * Edits an MSublink: MyControl gets the DBKey and this window, then the data to edit. Save turns
 * the model's Content JSON into a Template_Sublink and checks it with SublinkValidate for the key;
 * an error is shown and the window stays open. Only a valid save fills OutData, sets IsOk and
 * closes, and Cancel closes with IsOk false, so the opener reads both fields after the window
 * closes.
 */
using System;
using System.Windows;
using Pro.ExControls.Windows;

using Editor.Bll.Validate.Template;
using Editor.Domain.Common;
using Editor.Domain.Error;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;

using Pro.Common;

namespace Editor.Application.Operate.TemplateControls.EditWindows
{
    /// <summary>
    /// SublinkEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SublinkEditWindow : PopupWindow
    {
        /// <summary>
        /// Remains false on Cancel, on a failed validation and on any close that bypasses Save.
        /// </summary>
        internal bool IsOk = false;
        internal MSublink OutData;
        private DBKey Key;

        public SublinkEditWindow(DBKey aKey, MSublink aData)
        {
            InitializeComponent();
            this.Key = aKey;
            this.Init(aData);
        }

        private void Init(MSublink aData)
        {
            try
            {
                this.MyControl.InitControl(this.Key, this);
                this.Button_Save.Click += this.Button_Save_Click;
                this.Button_Cancel.Click += this.Button_Cancel_Click;
                this.MyControl.SetDataModel(aData);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsOk = false;
                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MSublink model = this.MyControl.GetDataModel();
                // The deserialized template is used only for validation; OutData receives the
                // model itself.
                Template_Sublink content = MyJson.Deserialize<Template_Sublink>(model.Content);
                ValidResult result = SublinkValidate.Validate(this.Key, content);
                if (result != null && result.IsError)
                {
                    string msg = "";
                    // With no message the dialog still opens, showing an empty string.
                    if (!string.IsNullOrEmpty(result.Message)) msg = result.Message;
                    MessageDialog.Show(msg);
                    return;
                }

                this.OutData = model;
                this.IsOk = true;
                this.Close();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, leaving the window open with IsOk and
                // OutData unchanged.
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
