/*
 * Edits one MSeniorDetail record in a popup window. The constructor stores the key, wires both
 * buttons and loads the record into the embedded control. On save, the edited model is read back,
 * its Content JSON is parsed as Template_SeniorDetail and checked by the matching validator with
 * the stored key. Only a passing check sets DataModel and IsSave before closing, so the caller
 * should read DataModel only when IsSave is true.
 */
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Pro.ExControls.Windows;
using System;
using System.Windows;
using Editor.Domain.Template.Model;
using Pro.Common;

namespace Editor.Application.Operate.TemplateControls.EditWindows
{
    /// <summary>
    /// SeniorDetailEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorDetailEditWindow : PopupWindow
    {
        /// <summary>
        /// Starts false and becomes true only after validation passes; cancel sets it false
        /// explicitly.
        /// </summary>
        public bool IsSave { set; get; }
        public MSeniorDetail DataModel { set; get; }

        /// <summary>
        /// Assigned before Init runs, because Init hands it to the control and the save check reads
        /// it later.
        /// </summary>
        private DBKey Key { set; get; }
        public SeniorDetailEditWindow(DBKey aKey, MSeniorDetail aData)
        {
            this.InitializeComponent();
            this.Key = aKey;
            this.Init(aData);
        }

        void Init(MSeniorDetail aData)
        {
            try
            {
                // If InitControl throws, the catch skips the button wiring and the data load.
                this.MyControl.InitControl(this.Key, this);
                this.Button_Save.Click += new RoutedEventHandler(this.Button_Save_Click);
                this.Button_Cancel.Click += new RoutedEventHandler(this.Button_Cancel_Click);
                this.MyControl.SetDataModel(aData);
            }
            catch (Exception e)
            {
                Privonex.Tracking.SysLog.Handle.Print.Error(e);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsSave = false;
                this.Close();
            }
            catch (Exception ex)
            {
                Privonex.Tracking.SysLog.Handle.Print.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var data = this.MyControl.GetDataModel();
                var template = MyJson.Deserialize<Template_SeniorDetail>(data.Content);
                var valid = Bll.Validate.Template.SeniorDetailValidate.Validate(Key, template);
                // A null result counts as a pass. On error the window stays open, and DataModel
                // and IsSave keep their earlier values.
                if ((valid != null) && (valid.IsError))
                {
                    var error = "";
                    if (!string.IsNullOrEmpty(valid.Message))
                    {
                        error = valid.Message;
                    }

                    MessageDialog.Show(error);
                    return;
                }

                this.DataModel = data;
                this.IsSave = true;
                this.Close();
            }
            catch (Exception ex)
            {
                Privonex.Tracking.SysLog.Handle.Print.Error(ex);
            }
        }
    }
}
