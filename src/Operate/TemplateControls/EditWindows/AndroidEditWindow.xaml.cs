/*
 * Edits an Android template record in an embedded control and hands it back only after it passes
 * validation. The constructor stores the database key, then passes it with this window to the
 * control before loading the incoming data. Save reads the model back, parses its Content JSON as
 * a Template_Android and checks it with AndroidValidate; a failure shows the message and leaves
 * the window open. A pass fills ReturnData, sets IsOK and closes, while Cancel closes with IsOK
 * false.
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
    /// Android主模块
    /// </summary>
    public partial class AndroidEditWindow
    {
        private DBKey _Key;
        internal bool IsOK = false;
        /// <summary>
        /// Stays null unless a save passes validation, so it only carries an edited record when
        /// IsOK is true.
        /// </summary>
        internal MAndroid ReturnData = null;

        public AndroidEditWindow(DBKey aKey, MAndroid aData)
        {
            InitializeComponent();
            _Key = aKey;
            Initialize(aData);
        }

        private void Initialize(MAndroid aData)
        {
            try
            {
                // If InitControl throws, the exception is only logged, and neither button gets its
                // handler nor is the data loaded.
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
                MAndroid editData = MyControl.GetDataModel();
                Template_Android data = MyJson.Deserialize<Template_Android>(editData.Content);
                ValidResult result = AndroidValidate.Validate(_Key, data);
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
