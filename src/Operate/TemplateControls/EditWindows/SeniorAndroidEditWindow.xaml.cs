/*
 * Edits a SeniorAndroid template record in an embedded control and returns it only after
 * SeniorAndroidValidate accepts it. The constructor stores the key, then setup initializes the
 * control with that key and this window, wires the buttons and loads the data through
 * LoadDataModel. Save parses the control model's Content JSON as a Template_SeniorAndroid and
 * validates it; an error result shows its message and returns with the window still open. A pass
 * fills ReturnData and sets IsOK before closing, while Cancel closes with IsOK false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Bll.Validate.Template;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Pro.Common;
using Pro.ExControls.Windows;
using Editor.Domain.Error;
using Editor.Domain.Template.Model;

namespace Editor.Application.Operate.TemplateControls.EditWindows
{
    /// <summary>
    /// SeniorAndroid模块
    /// </summary>
    public partial class SeniorAndroidEditWindow
    {
        private DBKey _Key;
        internal bool IsOK = false;
        internal MSeniorAndroid ReturnData = null;

        public SeniorAndroidEditWindow(DBKey aKey, MSeniorAndroid aData)
        {
            InitializeComponent();
            _Key = aKey;
            Initialize(aData);
        }

        private void Initialize(MSeniorAndroid aData)
        {
            try
            {
                // An exception from InitControl is logged and skips both the button wiring and the
                // data load, leaving the buttons without these handlers.
                MyControl.InitControl(_Key,this);
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                MyControl.LoadDataModel(aData);
            }
            catch (Exception ex)
            {
                Window.MLog.Error(ex);
            }
        }

        void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IsOK = false;
                Close();
            }
            catch (Exception ex)
            {
                Window.MLog.Error(ex);
            }
        }

        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception while reading, parsing or validating is logged and leaves IsOK and
                // ReturnData as they were, with the window still open.
                MSeniorAndroid editData = MyControl.GetDataModel();
                Template_SeniorAndroid data = MyJson.Deserialize<Template_SeniorAndroid>(editData.Content);
                ValidResult result = SeniorAndroidValidate.Validate(_Key, data);
                if (result != null && result.IsError)
                {
                    string msg = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        msg = result.Message;
                    }
                    MessageDialog.Show(msg);
                    return;
                }
                ReturnData = editData;
                IsOK = true;
                Close();
            }
            catch (Exception ex)
            {
                Window.MLog.Error(ex);
            }
        }
    }
}
