/*
 * Takes an iOS app entered by hand: a typed name, an image from an image item and a download URL
 * from a URL item. InitControl hands the key to both child controls and also gives the owner
 * window to the URL item. GetDataModel reads all three values when it is called, trimming the
 * name, and returns them as an MIosManual. An exception in either method is logged, and
 * GetDataModel then returns null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// IosManual.xaml 的交互逻辑
    /// </summary>
    public partial class IosManual : UserControl
    {
        #region 构造函数
        public IosManual()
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
                HttpCommon.Instance.Print.Error("IosManual    InitControl  失败", ex);
            }
        }
        #endregion

        #region 公共函数
        public MIosManual GetDataModel()
        {
            try
            {
                // Nothing is cached; each call reads the current contents of the three inputs.
                return new MIosManual()
                {
                    AppName = TextBox_App.Text.Trim(),
                    ImagePath = ImageItem_Image.GetImagePath(),
                    DownloadUrl = HttpUrlItem_Download.GetUrl(),
                };
            }
            catch (Exception ex)
            {
                HttpCommon.Instance.Print.Error("IosManual    GetDataModel 失败", ex);
                return null;
            }
        }
        #endregion
    }

    public class MIosManual
    {
        public string AppName { get; set; }

        public string ImagePath { get; set; }

        public string DownloadUrl { get; set; }
    }
}
