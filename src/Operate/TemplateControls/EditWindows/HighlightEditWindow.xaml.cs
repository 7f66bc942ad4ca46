/*
 * Edits a Highlight template record in an embedded control and returns it only when it passes
 * validation. The key given to the constructor is kept in _Key and passed both to the control's
 * setup and to HighlightValidate. Save turns the control's model into a Template_Highlight by
 * parsing its Content JSON before validating; an error result shows its message and returns
 * without closing. Passing validation stores the model in ReturnData, sets IsOK and closes; Cancel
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
    /// Highlight模块
    /// </summary>
    public partial class HighlightEditWindow
    {
        private DBKey _Key;
        internal bool IsOK = false;
        internal MHighlight ReturnData = null;

        public HighlightEditWindow(DBKey aKey, MHighlight aData)
        {
            InitializeComponent();
            _Key = aKey;
            Initialize(aData);
        }

        private void Initialize(MHighlight aData)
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
                MHighlight editData = MyControl.GetDataModel();
                Template_Highlight data = MyJson.Deserialize<Template_Highlight>(editData.Content);
                ValidResult result = HighlightValidate.Validate(_Key, data);
                // A null result is treated as a pass; only a result with IsError set keeps the
                // window open.
                if (result != null && result.IsError)
                {
                    // A null or empty Message still shows the dialog, just with empty text.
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
