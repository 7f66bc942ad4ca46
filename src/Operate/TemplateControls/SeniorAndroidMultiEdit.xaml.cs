/*
 * Edits an existing three-app Android template where every slot is entered by hand: an app name,
 * an image and a download URL per slot. InitControl wires the child URL and image controls to the
 * database key. SetDataModel fills the form from a model's JSON content, and GetDataModel reads
 * the form back into a new model. Both data methods catch every exception and log it, then either
 * do nothing or return null.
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
    /// SeniorAndroidMultiEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidMultiEdit : UserControl
    {
        public SeniorAndroidMultiEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the URL and image controls; the plain text boxes need no setup.
        /// </summary>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
            ImageItem_Image1.InitControl(aKey);
            HttpUrlItem_Download1.InitControl(aKey, aOwner);
            ImageItem_Image2.InitControl(aKey);
            HttpUrlItem_Download2.InitControl(aKey, aOwner);
            ImageItem_Image3.InitControl(aKey);
            HttpUrlItem_Download3.InitControl(aKey, aOwner);
        }

        /// <summary>
        /// Produces a fresh model whose Content is the serialized template; only Content is set
        /// here, so this editor writes no library relation data.
        /// </summary>
        public MSeniorAndroidMulti GetDataModel()
        {
            try
            {
                MSeniorAndroidMulti model = new MSeniorAndroidMulti();
                Template_SeniorAndroidMulti template = new Template_SeniorAndroidMulti();

                template.title = TextBox_Title.Text.Trim();
                template.show_url = UrlItem_ShowUrl.GetUrl();
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();

                // Names are trimmed on the way out but written back untrimmed by SetDataModel, so
                // a load-then-save round trip can drop surrounding spaces.
                template.appname1_h1 = TextBox_App1.Text.Trim();
                template.pic1_img = ImageItem_Image1.GetImagePath();
                template.androiddownload_url_1 = HttpUrlItem_Download1.GetUrl();

                template.appname2_h1 = TextBox_App2.Text.Trim();
                template.pic2_img = ImageItem_Image2.GetImagePath();
                template.androiddownload_url_2 = HttpUrlItem_Download2.GetUrl();

                template.appname3_h1 = TextBox_App3.Text.Trim();
                template.pic3_img = ImageItem_Image3.GetImagePath();
                template.androiddownload_url_3 = HttpUrlItem_Download3.GetUrl();

                model.Content = Pro.Common.MyJson.SerializeObject(template);

                return model;
            }
            catch (Exception e)
            {
                Program.iCore.Print.Error("获取数据发生错误", e);
                return null;
            }
        }

        /// <summary>
        /// Does nothing when the model is null or its Content does not deserialize to a template,
        /// leaving the form as it was.
        /// </summary>
        internal void SetDataModel(MSeniorAndroidMulti allData)
        {
            try
            {
                if (allData == null) return;

                Template_SeniorAndroidMulti template = Pro.Common.MyJson.Deserialize<Template_SeniorAndroidMulti>(allData.Content);
                if (template == null) return;

                TextBox_Title.Text = template.title;
                UrlItem_ShowUrl.SetUrl(template.show_url);
                HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                TextBox_App1.Text = template.appname1_h1;
                ImageItem_Image1.SetImagePath(template.pic1_img);
                HttpUrlItem_Download1.SetUrl(template.androiddownload_url_1);

                TextBox_App2.Text = template.appname2_h1;
                ImageItem_Image2.SetImagePath(template.pic2_img);
                HttpUrlItem_Download2.SetUrl(template.androiddownload_url_2);

                TextBox_App3.Text = template.appname3_h1;
                ImageItem_Image3.SetImagePath(template.pic3_img);
                HttpUrlItem_Download3.SetUrl(template.androiddownload_url_3);
            }
            catch (Exception e)
            {
                // Load errors are only logged; fields set before the failure keep their new
                // values.
                Program.iCore.Print.Error("加载数据发生错误", e);
            }
        }
    }
}
