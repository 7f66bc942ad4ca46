/*
 * Edits an MSeniorIosMulti: MyControl is given the DBKey and this window, then the data, and Save
 * checks the edited content before handing it back. Save deserializes the model's Content JSON
 * into a Template_SeniorIosMulti and runs SeniorIosMultiValidate with the key; an error shows its
 * message and keeps the window open. On success OutData and IsOk are set before closing so the
 * opener can read them, while Cancel closes with IsOk false.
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
    /// SeniorIosMultiEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosMultiEditWindow : PopupWindow
    {
        /// <summary>
        /// Stays false unless Save passes validation, so a window closed by Cancel or any other way
        /// reports no result.
        /// </summary>
        internal bool IsOk = false;
        internal MSeniorIosMulti OutData;
        private DBKey mKey;

        public SeniorIosMultiEditWindow(DBKey aKey, MSeniorIosMulti aData)
        {
            InitializeComponent();
            this.mKey = aKey;
            this.Init(aData);
        }

        private void Init(MSeniorIosMulti aData)
        {
            try
            {
                this.MyControl.InitControl(this.mKey, this);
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
                var model = this.MyControl.GetDataModel();
                // Validation works on the template deserialized from Content, while OutData keeps
                // the whole model.
                var content = MyJson.Deserialize<Template_SeniorIosMulti>(model.Content);
                var result = SeniorIosMultiValidate.Validate(this.mKey, content);
                if (result != null && result.IsError)
                {
                    string msg = "";
                    // A missing message still shows a dialog, with empty text.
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
                // A thrown error is only logged; the window stays open and IsOk keeps its value.
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
