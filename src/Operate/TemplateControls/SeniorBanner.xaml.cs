/*
 * Lets the user edit a banner template made of a title, a description, one image, display and
 * target URLs, and three sub-links, each with a heading and a URL. InitControl must first give the
 * URL and image controls the database key. SetDataModel then copies a deserialized template into
 * the form, and GetDataModel turns the form back into JSON content. Errors in either direction are
 * logged: a failed load leaves the form partly filled, and a failed save returns null.
 */
using Editor.Application.Operate.TemplateControls.Common;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorBanner.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBanner : UserControl
    {
        public SeniorBanner()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
            ImageItem_Image.InitControl(aKey);

            HttpUrlItem_SubUrl1.InitControl(aKey, aOwner);
            HttpUrlItem_SubUrl2.InitControl(aKey, aOwner);
            HttpUrlItem_SubUrl3.InitControl(aKey, aOwner);
        }

        /// <summary>
        /// Returns without changes on a null model or on content that yields no template; otherwise
        /// each template field lands in its matching control.
        /// </summary>
        internal void SetDataModel(MSeniorBanner allData)
        {
            try
            {
                if (allData == null) return;

                Template_SeniorBanner template = Pro.Common.MyJson.Deserialize<Template_SeniorBanner>(allData.Content);
                if (template == null) return;

                TextBox_Title.Text = template.title;
                TextBox_Desc.Text = template.desc_text;
                ImageItem_Image.SetImagePath(template.pic_img);
                UrlItem_ShowUrl.SetUrl(template.show_url);
                HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                // Sub-link pairs 1 to 3 map one-to-one onto the _subpath heading and URL fields.
                TextBox_Sub1.Text = template._subpath_h1;
                HttpUrlItem_SubUrl1.SetUrl(template._subpath_url1);
                TextBox_Sub2.Text = template._subpath_h2;
                HttpUrlItem_SubUrl2.SetUrl(template._subpath_url2);
                TextBox_Sub3.Text = template._subpath_h3;
                HttpUrlItem_SubUrl3.SetUrl(template._subpath_url3);
            }
            catch (Exception e)
            {
                Program.iCore.Print.Error("加载数据发生错误", e);
            }
        }

        /// <summary>
        /// Reads the same fields SetDataModel writes, trimming only the text box values; URL and
        /// image values are used as their controls return them.
        /// </summary>
        public MSeniorBanner GetDataModel()
        {
            try
            {
                MSeniorBanner model = new MSeniorBanner();
                Template_SeniorBanner template = new Template_SeniorBanner();

                template.title = TextBox_Title.Text.Trim();
                template.desc_text = TextBox_Desc.Text.Trim();
                template.pic_img = ImageItem_Image.GetImagePath();
                template.show_url = UrlItem_ShowUrl.GetUrl();
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();

                template._subpath_h1 = TextBox_Sub1.Text.Trim();
                template._subpath_url1 = HttpUrlItem_SubUrl1.GetUrl();
                template._subpath_h2 = TextBox_Sub2.Text.Trim();
                template._subpath_url2 = HttpUrlItem_SubUrl2.GetUrl();
                template._subpath_h3 = TextBox_Sub3.Text.Trim();
                template._subpath_url3 = HttpUrlItem_SubUrl3.GetUrl();

                // Only Content is filled on the new model.
                model.Content = Pro.Common.MyJson.SerializeObject(template);

                return model;
            }
            catch (Exception e)
            {
                Program.iCore.Print.Error("获取数据发生错误", e);
                return null;
            }
        }
    }
}
