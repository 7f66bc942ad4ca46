using Editor.Application.Operate.TemplateControls.Common;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Pro.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorBooth.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBooth : UserControl
    {
        public SeniorBooth()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds each sub-control to the record key; image items take only the key, URL items also
        /// take the owner window.
        /// </summary>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
            ImageItem_ProductImage1.InitControl(aKey);
            HttpUrlItem_ProductUrl1.InitControl(aKey, aOwner);
            ImageItem_ProductImage2.InitControl(aKey);
            HttpUrlItem_ProductUrl2.InitControl(aKey, aOwner);
            ImageItem_ProductImage3.InitControl(aKey);
            HttpUrlItem_ProductUrl3.InitControl(aKey, aOwner);
        }

        /// <summary>
        /// Loads a saved booth template; null model or null deserialized content returns without
        /// changing any field.
        /// </summary>
        internal void SetDataModel(MSeniorBooth mod)
        {
            try
            {
                if (mod == null)
                    return;

                Template_SeniorBooth temp = MyJson.Deserialize<Template_SeniorBooth>(mod.Content);
                if (temp == null)
                    return;

                //标题
                this.TextBox_Title.Text = temp.title;

                //展示的URL
                UrlItem_ShowUrl.SetUrl(temp.show_url);
                //访问的URL
                HttpUrlItem_VisitUrl.SetUrl(temp.target_url);

                // Product names use the _subpath_hN fields while texts, images and links use
                // suffixed names, so the JSON keys differ per slot and must stay paired as written
                // here.
                TextBox_ProductName1.Text = temp._subpath_h1;
                TextBox_ProductDesc1.Text = temp.subpath_text_1;
                ImageItem_ProductImage1.SetImagePath(temp.pic1_img);
                HttpUrlItem_ProductUrl1.SetUrl(temp.subpath_url_1);

                TextBox_ProductName2.Text = temp._subpath_h2;
                TextBox_ProductDesc2.Text = temp.subpath_text_2;
                ImageItem_ProductImage2.SetImagePath(temp.pic2_img);
                HttpUrlItem_ProductUrl2.SetUrl(temp.subpath_url_2);

                TextBox_ProductName3.Text = temp._subpath_h3;
                TextBox_ProductDesc3.Text = temp.subpath_text_3;
                ImageItem_ProductImage3.SetImagePath(temp.pic3_img);
                HttpUrlItem_ProductUrl3.SetUrl(temp.subpath_url_3);

            }
            catch (Exception ex)
            {
                // This log tag names SeniorBuyInfo rather than SeniorBooth.
                Singleton.Instance.Print.Error("SeniorBuyInfo.SetDataModel", ex);
            }
        }

        /// <summary>
        /// Creates a fresh model from the fields; returns null when any step throws, so callers
        /// must check for null.
        /// </summary>
        public MSeniorBooth GetDataModel()
        {
            try
            {
                MSeniorBooth mod = new MSeniorBooth();

                Template_SeniorBooth temp = new Template_SeniorBooth();

                //标题
                temp.title = this.TextBox_Title.Text.Trim();

                //展示的URL
                temp.show_url = UrlItem_ShowUrl.GetUrl();
                //访问的URL
                temp.target_url = HttpUrlItem_VisitUrl.GetUrl();

                // Each slot writes name, text, image path and link in the same order as
                // SetDataModel reads them.
                temp._subpath_h1 = TextBox_ProductName1.Text.Trim();
                temp.subpath_text_1 = TextBox_ProductDesc1.Text.Trim();
                temp.pic1_img = ImageItem_ProductImage1.GetImagePath();
                temp.subpath_url_1 = HttpUrlItem_ProductUrl1.GetUrl();

                temp._subpath_h2 = TextBox_ProductName2.Text.Trim();
                temp.subpath_text_2 = TextBox_ProductDesc2.Text.Trim();
                temp.pic2_img = ImageItem_ProductImage2.GetImagePath();
                temp.subpath_url_2 = HttpUrlItem_ProductUrl2.GetUrl();

                temp._subpath_h3 = TextBox_ProductName3.Text.Trim();
                temp.subpath_text_3 = TextBox_ProductDesc3.Text.Trim();
                temp.pic3_img = ImageItem_ProductImage3.GetImagePath();
                temp.subpath_url_3 = HttpUrlItem_ProductUrl3.GetUrl();


                // Empty slots are still serialized, so all three products always appear in the
                // JSON.
                mod.Content = MyJson.SerializeObject(temp);
                return mod;
            }
            catch (Exception ex)
            {
                Singleton.Instance.Print.Error("SeniorBooth.GetDataModel", ex);
                return null;
            }

        }
    }
}
