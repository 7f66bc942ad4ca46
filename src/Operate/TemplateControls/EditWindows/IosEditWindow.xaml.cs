/*
 * Lets the user edit an Ios template record in an embedded control and exposes the outcome through
 * IsOK and ReturnData. Setup hands the control the key and this window, wires both buttons and
 * loads the incoming data, in that order. Save parses the control model's Content JSON as a
 * Template_Ios, validates it against the key, and closes only when no error comes back; Cancel
 * closes with IsOK false.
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
    /// Ios模块
    /// </summary>
    public partial class IosEditWindow
    {
        private DBKey _Key;
        internal bool IsOK = false;
        internal MIos ReturnData = null;

        public IosEditWindow(DBKey aKey, MIos aData)
        {
            InitializeComponent();
            _Key = aKey;
            Initialize(aData);
        }

        private void Initialize(MIos aData)
        {
            try
            {
                MyControl.InitControl(_Key,this);
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                MyControl.SetDataModel(aData);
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
                // Cancel leaves ReturnData untouched, so callers must check IsOK rather than
                // ReturnData alone.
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
                // Any exception from here on is only logged; the window stays open and IsOK and
                // ReturnData keep their previous values.
                MIos editData = MyControl.GetDataModel();
                Template_Ios data = MyJson.Deserialize<Template_Ios>(editData.Content);
                ValidResult result = IosValidate.Validate(_Key, data);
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
