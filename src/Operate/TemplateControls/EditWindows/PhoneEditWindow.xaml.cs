/*
 * Edits a Phone template record in an embedded control and returns it only after PhoneValidate
 * accepts it. Setup wires the Save and Cancel buttons before initializing the control with the key
 * and this window, then loads the incoming data with LoadDataModel. Save parses the model's
 * Content JSON as a Template_Phone and validates it against the key; an error shows its message
 * and keeps the window open. A pass stores the model in ReturnData, sets IsOK and closes; Cancel
 * closes with IsOK false.
 */
using System;
using System.Windows;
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
    /// Phone模块
    /// </summary>
    public partial class PhoneEditWindow
    {
        private DBKey _Key;
        internal bool IsOK = false;
        internal MPhone ReturnData = null;

        public PhoneEditWindow(DBKey aKey, MPhone aData)
        {
            InitializeComponent();
            _Key = aKey;
            Initialize(aData);
        }

        private void Initialize(MPhone aData)
        {
            try
            {
                // Because the handlers are attached first, they stay attached even if InitControl
                // or LoadDataModel throws and the exception is only logged.
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                MyControl.InitControl(_Key,this);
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
                MPhone editData = MyControl.GetDataModel();
                Template_Phone data = MyJson.Deserialize<Template_Phone>(editData.Content);
                // A null result counts as valid, so the model is accepted and the window closes.
                ValidResult result = PhoneValidate.Validate(_Key,data);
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
