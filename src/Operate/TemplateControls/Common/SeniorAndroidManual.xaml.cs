/*
 * Collects an image and a download URL entered by hand. No app name is taken. InitControl passes
 * the key to the image item, and passes the key and owner window to the URL item. GetDataModel
 * reads both child controls when called and returns their values as an MSeniorAndroidManual. If
 * building the model throws, the error is logged and the caller gets null instead of a model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// SeniorAndroidManual.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidManual : UserControl
    {
        #region 构造函数
        public SeniorAndroidManual()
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
                HttpCommon.Instance.Print.Error("SeniorAndroidManual    InitControl  失败", ex);
            }
        }
        #endregion

        #region 公共函数
        public MSeniorAndroidManual GetDataModel()
        {
            try
            {
                // Values are read fresh from the child controls on every call.
                return new MSeniorAndroidManual()
                {
                    ImagePath = ImageItem_Image.GetImagePath(),
                    DownloadUrl = HttpUrlItem_Download.GetUrl(),
                };
            }
            catch (Exception ex)
            {
                HttpCommon.Instance.Print.Error("SeniorAndroidManual    GetDataModel 失败", ex);
                return null;
            }
        }
        #endregion
    }

    public class MSeniorAndroidManual
    {
        public string ImagePath { get; set; }

        public string DownloadUrl { get; set; }
    }
}
