/*
 * Opens a modal-style editor for an MSeniorBooking record and passes the result back through
 * IsSure and Data. MyControl is initialised with the key, the Save and Cancel buttons are wired,
 * and the incoming model is loaded. On Save the control's model is read, its Content JSON is
 * deserialised into a Template_SeniorBooking and checked by the validator. The window closes only
 * when that check succeeds.
 */
using System;
using System.Windows;

using Pro.ExControls.Windows;
using Pro.Common.Config;
using Pro.Common;

using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Editor.Bll.Validate.Template;

namespace Editor.Application.Operate.TemplateControls.EditWindows
{
    /// <summary>
    /// SeniorBookingEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBookingEditWindow : PopupWindow
    {
        #region 字段
        internal bool IsSure = false;
        internal MSeniorBooking Data;
        /// <summary>
        /// Set once in the constructor and used both to initialise MyControl and to validate the
        /// template on Save.
        /// </summary>
        private DBKey _Key = null;
        #endregion

        #region 构造函数
        public SeniorBookingEditWindow(DBKey aKey, MSeniorBooking aData)
        {
            InitializeComponent();

            _Key = aKey;
            InitData(aData);
        }
        #endregion

        #region 数据加载
        private void InitData(MSeniorBooking aData)
        {
            try
            {
                MyControl.InitControl(_Key, this);

                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;

                this.MyControl.SetDataModel(aData);
            }
            catch (Exception ex)
            {
                // A failure in InitControl or SetDataModel is only logged, and the steps after the
                // failing call are skipped.
                AppLog.Main.Print.Error(ex);
            }
        }
        #endregion

        #region 按钮单击
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing IsSure makes Cancel report no change; Data itself is not reset here.
                this.IsSure = false;
                this.Close();
            }
            catch (Exception ex)
            {
                AppLog.Main.Print.Error(ex);
            }
        }
        /// <summary>
        /// 确定
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //保存数据
                MSeniorBooking editData = MyControl.GetDataModel();
                Template_SeniorBooking template = MyJson.Deserialize<Template_SeniorBooking>(editData.Content);
                var result = SeniorBookingValidate.Validate(_Key, template);
                // Without an error the flow falls through to accept the edit. With one, the dialog
                // text is the validator's message or an empty string.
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
                Data = editData;
                IsSure = true;

                this.Close();
            }
            catch (Exception ex)
            {
                AppLog.Main.Print.Error(ex);
            }
        }
        #endregion
    }
}
