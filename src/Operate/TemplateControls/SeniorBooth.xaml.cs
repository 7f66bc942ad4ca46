/*
 * Edits a booth-style template with three product slots as a WPF form. SetDataModel parses the
 * model's JSON Content into a Template_SeniorBooth and fills a title box, show and visit URL
 * pickers, and per slot a name box, description box, image picker and link picker. GetDataModel
 * reads the same controls back into a new template and serializes it into a fresh model's Content.
 * Loading then saving keeps each field, with text-box values trimmed.
 */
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
        /// Each product slot has its own image picker, which takes only the key, and its own URL
        /// picker, which also takes the owner window.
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

        internal void SetDataModel(MSeniorBooth aModel)
        {
            try
            {
                // A null model leaves every control unchanged, with nothing logged.
                if (aModel == null)
                    return;

                // A null result from the JSON parser also leaves the form unchanged; a parser
                // exception goes to the catch below.
                Template_SeniorBooth template = MyJson.Deserialize<Template_SeniorBooth>(aModel.Content);
                if (template == null)
                    return;

                //标题
                this.TextBox_Title.Text = template.title;

                //展示的URL
                UrlItem_ShowUrl.SetUrl(template.show_url);
                //访问的URL
                HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                // Names use the members _subpath_h1 to _subpath_h3, while descriptions, images and
                // links use fields ending in _1 to _3; GetDataModel writes the same members, so
                // the two methods must stay paired.
                TextBox_ProductName1.Text = template._subpath_h1;
                TextBox_ProductDesc1.Text = template.subpath_text_1;
                ImageItem_ProductImage1.SetImagePath(template.pic1_img);
                HttpUrlItem_ProductUrl1.SetUrl(template.subpath_url_1);

                TextBox_ProductName2.Text = template._subpath_h2;
                TextBox_ProductDesc2.Text = template.subpath_text_2;
                ImageItem_ProductImage2.SetImagePath(template.pic2_img);
                HttpUrlItem_ProductUrl2.SetUrl(template.subpath_url_2);

                TextBox_ProductName3.Text = template._subpath_h3;
                TextBox_ProductDesc3.Text = template.subpath_text_3;
                ImageItem_ProductImage3.SetImagePath(template.pic3_img);
                HttpUrlItem_ProductUrl3.SetUrl(template.subpath_url_3);

            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so a failure midway leaves only the
                // earlier controls filled.
                Singleton.Instance.Print.Error("SeniorBuyInfo.SetDataModel", ex);
            }
        }

        public MSeniorBooth GetDataModel()
        {
            try
            {
                // Only Content is set on the new model.
                MSeniorBooth model = new MSeniorBooth();

                Template_SeniorBooth template = new Template_SeniorBooth();

                //标题
                template.title = this.TextBox_Title.Text.Trim();

                //展示的URL
                template.show_url = UrlItem_ShowUrl.GetUrl();
                //访问的URL
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();

                // Name and description text is trimmed, e.g. " Desk " becomes "Desk"; image paths
                // and URLs are stored as their pickers return them.
                template._subpath_h1 = TextBox_ProductName1.Text.Trim();
                template.subpath_text_1 = TextBox_ProductDesc1.Text.Trim();
                template.pic1_img = ImageItem_ProductImage1.GetImagePath();
                template.subpath_url_1 = HttpUrlItem_ProductUrl1.GetUrl();

                template._subpath_h2 = TextBox_ProductName2.Text.Trim();
                template.subpath_text_2 = TextBox_ProductDesc2.Text.Trim();
                template.pic2_img = ImageItem_ProductImage2.GetImagePath();
                template.subpath_url_2 = HttpUrlItem_ProductUrl2.GetUrl();

                template._subpath_h3 = TextBox_ProductName3.Text.Trim();
                template.subpath_text_3 = TextBox_ProductDesc3.Text.Trim();
                template.pic3_img = ImageItem_ProductImage3.GetImagePath();
                template.subpath_url_3 = HttpUrlItem_ProductUrl3.GetUrl();


                model.Content = MyJson.SerializeObject(template);
                return model;
            }
            catch (Exception ex)
            {
                // Returns null on any exception, so the result must be checked before use.
                Singleton.Instance.Print.Error("SeniorBooth.GetDataModel", ex);
                return null;
            }

        }
    }
}
