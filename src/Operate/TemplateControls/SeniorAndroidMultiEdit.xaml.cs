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
        /// Every URL and image item needs the key before load or save; the plain app-name text
        /// boxes need none.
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
        /// The editor has one flat set of fields per slot with no manual/auto choice, so only
        /// Content is filled here; the model's relation data is not set.
        /// </summary>
        public MSeniorAndroidMulti GetDataModel()
        {
            try
            {
                // Returns null on any exception, which is logged, so callers must check before
                // saving.
                MSeniorAndroidMulti model = new MSeniorAndroidMulti();
                Template_SeniorAndroidMulti t = new Template_SeniorAndroidMulti();

                t.title = TextBox_Title.Text.Trim();
                t.show_url = UrlItem_ShowUrl.GetUrl();
                t.target_url = HttpUrlItem_VisitUrl.GetUrl();

                // Names are trimmed on save but not on load, so loading and saving unchanged data
                // can still alter stored whitespace.
                t.appname1_h1 = TextBox_App1.Text.Trim();
                t.pic1_img = ImageItem_Image1.GetImagePath();
                t.androiddownload_url_1 = HttpUrlItem_Download1.GetUrl();

                t.appname2_h1 = TextBox_App2.Text.Trim();
                t.pic2_img = ImageItem_Image2.GetImagePath();
                t.androiddownload_url_2 = HttpUrlItem_Download2.GetUrl();

                t.appname3_h1 = TextBox_App3.Text.Trim();
                t.pic3_img = ImageItem_Image3.GetImagePath();
                t.androiddownload_url_3 = HttpUrlItem_Download3.GetUrl();

                model.Content = Pro.Common.MyJson.SerializeObject(t);

                return model;
            }
            catch (Exception e)
            {
                Program.iCore.Print.Error("获取数据发生错误", e);
                return null;
            }
        }

        /// <summary>
        /// Fills the controls from saved JSON in the same field order that GetDataModel writes it.
        /// </summary>
        internal void SetDataModel(MSeniorAndroidMulti allData)
        {
            try
            {
                // Null data or content that deserialises to null leaves every control as it was,
                // without logging.
                if (allData == null) return;

                Template_SeniorAndroidMulti t = Pro.Common.MyJson.Deserialize<Template_SeniorAndroidMulti>(allData.Content);
                if (t == null) return;

                TextBox_Title.Text = t.title;
                UrlItem_ShowUrl.SetUrl(t.show_url);
                HttpUrlItem_VisitUrl.SetUrl(t.target_url);

                TextBox_App1.Text = t.appname1_h1;
                ImageItem_Image1.SetImagePath(t.pic1_img);
                HttpUrlItem_Download1.SetUrl(t.androiddownload_url_1);

                TextBox_App2.Text = t.appname2_h1;
                ImageItem_Image2.SetImagePath(t.pic2_img);
                HttpUrlItem_Download2.SetUrl(t.androiddownload_url_2);

                TextBox_App3.Text = t.appname3_h1;
                ImageItem_Image3.SetImagePath(t.pic3_img);
                HttpUrlItem_Download3.SetUrl(t.androiddownload_url_3);
            }
            catch (Exception e)
            {
                Program.iCore.Print.Error("加载数据发生错误", e);
            }
        }
    }
}
