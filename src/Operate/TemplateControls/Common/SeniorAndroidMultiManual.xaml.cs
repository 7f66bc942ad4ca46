/*
 * Takes a typed app name, an image from an image item and a download URL from a URL item, all
 * entered by hand. InitControl must run first so the child controls get the key, and the URL item
 * also gets the owner window. GetDataModel reads the current values, trims the name and returns an
 * MSeniorAndroidMultiManual. Exceptions are logged, and in that case GetDataModel returns null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// SeniorAndroidMultiManual.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidMultiManual : UserControl
    {
        #region 构造函数
        public SeniorAndroidMultiManual()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            try
            {
                HttpUrlItem_Download.InitControl(aKey, aOwner);
                ImageItem_Image.InitControl(aKey);
            }
            catch (Exception ex)
            {
                HttpCommon.Instance.Print.Error("SeniorAndroidMultiManual    InitControl  失败", ex);
            }
        }
        #endregion

        #region 公共函数
        public MSeniorAndroidMultiManual GetDataModel()
        {
            try
            {
                // The name is trimmed here, but the image path and URL are taken as the child
                // controls return them.
                return new MSeniorAndroidMultiManual()
                {
                    AppName = TextBox_App.Text.Trim(),
                    ImagePath = ImageItem_Image.GetImagePath(),
                    DownloadUrl = HttpUrlItem_Download.GetUrl(),
                };
            }
            catch (Exception ex)
            {
                HttpCommon.Instance.Print.Error("SeniorAndroidMultiManual    GetDataModel 失败", ex);
                return null;
            }
        }
        #endregion
    }

    public class MSeniorAndroidMultiManual
    {
        public string AppName { get; set; }

        public string ImagePath { get; set; }

        public string DownloadUrl { get; set; }
    }
}
