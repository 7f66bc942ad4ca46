/*
 * Collects a hand-entered Android app for a template. InitControl passes the account key and owner
 * window on to the two link items and the image item. GetDataModel gathers the trimmed app name
 * and those items' texts into an MAndroidManual. Errors in either method are logged, not thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>The Android app entered by hand: name, detail link, download link and image.</summary>
    public partial class AndroidManual : UserControl
    {
        public AndroidManual()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            try
            {
                HttpUrlItem_Detail.InitControl(aKey, aOwner);
                HttpUrlItem_Download.InitControl(aKey, aOwner);
                ImageItem_Image.InitControl(aKey);
            }
            catch (Exception ex)
            {
                HttpCommon.Instance.Print.Error("AndroidManual    InitControl  失败", ex);
            }
        }

        /// <summary>The values entered; null only when reading a child item throws.</summary>
        public MAndroidManual GetDataModel()
        {
            try
            {
                // Every value comes back trimmed, and an empty box gives an empty string, not
                // null.
                return new MAndroidManual
                {
                    AppName = TextBox_App.Text.Trim(),
                    DetailUrl = HttpUrlItem_Detail.GetUrl(),
                    DownloadUrl = HttpUrlItem_Download.GetUrl(),
                    ImagePath = ImageItem_Image.GetImagePath(),
                };
            }
            catch (Exception ex)
            {
                HttpCommon.Instance.Print.Error("AndroidManual    GetDataModel 失败", ex);
                // Callers get null here and must check for it before reading the fields.
                return null;
            }
        }
    }

    public class MAndroidManual
    {
        public string AppName { get; set; }

        public string DetailUrl { get; set; }

        public string DownloadUrl { get; set; }

        public string ImagePath { get; set; }
    }
}
