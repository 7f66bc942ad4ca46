/*
 * Edits a template with a title, one image, show and visit URLs and three descriptions as a WPF
 * form. SetDataModel parses the model's JSON Content into a Template_SeniorCss and fills the
 * controls; GetDataModel reads them back into a new template and serializes it into a fresh model.
 * Both map the same fields, with text-box values trimmed on save.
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
    /// SeniorCss.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorCss : UserControl
    {
        public SeniorCss()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
            // The single image picker is initialised with the key alone; the three description
            // boxes need no setup.
            ImageItem_Image.InitControl(aKey);
        }

        internal void SetDataModel(MSeniorCss aModel)
        {
            try
            {
                // A null model leaves the form unchanged.
                if (aModel == null)
                    return;

                // A null parse result also returns early; a parser exception is caught and logged
                // below.
                Template_SeniorCss template = MyJson.Deserialize<Template_SeniorCss>(aModel.Content);
                if (template == null)
                    return;

                //标题
                this.TextBox_Title.Text = template.title;
                //图片
                this.ImageItem_Image.SetImagePath(template.pic_img);

                //展示的URL
                UrlItem_ShowUrl.SetUrl(template.show_url);
                //访问的URL
                HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                this.TextBox_Desc1.Text = template.desc1_text;
                this.TextBox_Desc2.Text = template.desc2_text;
                this.TextBox_Desc3.Text = template.desc3_text;
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so controls before the failing field
                // may already hold new values.
                Singleton.Instance.Print.Error("SeniorCss.SetDataModel", ex);
            }
        }

        public MSeniorCss GetDataModel()
        {
            try
            {
                MSeniorCss model = new MSeniorCss();

                Template_SeniorCss template = new Template_SeniorCss();

                //标题
                template.title = this.TextBox_Title.Text.Trim();
                //图片
                template.pic_img = this.ImageItem_Image.GetImagePath();
                //展示的URL
                template.show_url = UrlItem_ShowUrl.GetUrl();
                //访问的URL
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();

                // Descriptions are trimmed, e.g. " Fast " becomes "Fast".
                template.desc1_text = this.TextBox_Desc1.Text.Trim();
                template.desc2_text = this.TextBox_Desc2.Text.Trim();
                template.desc3_text = this.TextBox_Desc3.Text.Trim();


                // Only Content is set on the returned model.
                model.Content = MyJson.SerializeObject(template);
                return model;
            }
            catch (Exception ex)
            {
                Singleton.Instance.Print.Error("SeniorCss.GetDataModel", ex);
                // Returns null on failure, so the result must be checked before use.
                return null;
            }

        }

    }
}
