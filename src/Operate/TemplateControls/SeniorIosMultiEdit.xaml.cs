/*
 * Lets the user edit an iOS multi-app template entirely by hand: a title, a show URL, a target URL
 * and three fixed slots, each made of an app name, an image and a download URL. SetDataModel
 * parses the record's JSON Content into a Template_SeniorIosMulti and copies each field into its
 * control. GetDataModel reads the same controls back into a new template and serialises it.
 * Because both methods touch the same fields, adding a field means changing both.
 */
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Pro.Common;
using Pro.PlatformShenma;
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Operate.TemplateControls.Common;
using Pro.Common.Interface;


namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorIosMultiEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosMultiEdit : UserControl
    {
        public SeniorIosMultiEdit()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Image controls receive only the key, while URL controls also get the owner window.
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
        /// No slot here comes from a picker, so only Content is set and AppLibRelations keeps the
        /// new object's default. On any exception the error is logged and null is returned.
        /// </summary>
        public MSeniorIosMulti GetDataModel()
        {
            try
            {
                MSeniorIosMulti item = new MSeniorIosMulti();
                var template = new Template_SeniorIosMulti();
                template.title = TextBox_Title.Text.Trim();
                template.show_url = UrlItem_ShowUrl.GetUrl();
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();

                template.appname1_h1 = TextBox_App1.Text.Trim();
                template.pic1_img = ImageItem_Image1.GetImagePath();
                template.iosdownload_url_1 = HttpUrlItem_Download1.GetUrl();

                template.appname2_h1 = TextBox_App2.Text.Trim();
                template.pic2_img = ImageItem_Image2.GetImagePath();
                template.iosdownload_url_2 = HttpUrlItem_Download2.GetUrl();

                template.appname3_h1 = TextBox_App3.Text.Trim();
                template.pic3_img = ImageItem_Image3.GetImagePath();
                template.iosdownload_url_3 = HttpUrlItem_Download3.GetUrl();

                // This serialiser is MyJson, whereas the add form uses JsonHelper, and
                // SetDataModel reads the result back with MyJson.
                item.Content = MyJson.SerializeObject(template);
                return item;
            }
            catch (Exception ex)
            {
                App.Instance.GetService<ILog>().Print.Error("获取多应用展示2.0-IOS-手动添加-界面输入数据出错", ex);
                return null;
            }
        }
        /// <summary>
        /// A null model, or Content that deserialises to null, returns early and leaves the form
        /// unchanged. An exception midway is logged and swallowed, so controls filled before the
        /// failure keep their new values.
        /// </summary>
        internal void SetDataModel(MSeniorIosMulti aModel)
        {
            try
            {
                if (aModel == null) return;
                var template = MyJson.Deserialize<Template_SeniorIosMulti>(aModel.Content);
                if (template == null) return;

                // Stored values are shown as they are, without the trimming that GetDataModel
                // applies to the title and app names.
                TextBox_Title.Text = template.title;
                UrlItem_ShowUrl.SetUrl(template.show_url);
                HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                TextBox_App1.Text = template.appname1_h1;
                ImageItem_Image1.SetImagePath(template.pic1_img);
                HttpUrlItem_Download1.SetUrl(template.iosdownload_url_1);

                TextBox_App2.Text = template.appname2_h1;
                ImageItem_Image2.SetImagePath(template.pic2_img);
                HttpUrlItem_Download2.SetUrl(template.iosdownload_url_2);

                TextBox_App3.Text = template.appname3_h1;
                ImageItem_Image3.SetImagePath(template.pic3_img);
                HttpUrlItem_Download3.SetUrl(template.iosdownload_url_3);
            }
            catch (Exception ex)
            {
                App.Instance.GetService<ILog>().Print.Error("获取多应用展示2.0-IOS-手动添加-填充界面出错", ex);
            }
        }
    }
}
