/*
 * Edits an image-link template in WPF by moving its fields between the on-screen controls and JSON
 * stored in the model's Content. InitControl wires the URL and image sub-controls to a database
 * key and owner window. SetDataModel parses Content and fills the title, description, image, the
 * shown and visited URLs and two text/URL sub-paths. GetDataModel reverses this, building a fresh
 * model from the current control values. Both methods log any exception and end quietly instead of
 * throwing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Operate.TemplateControls.Common;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Pro.Common;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorImgLink.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorImgLink
    {
        public SeniorImgLink()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The four URL items receive both the key and the owner window, while the image item is
        /// given only the key.
        /// </summary>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
            ImageItem_Image.InitControl(aKey);
            HttpUrlItem_VisitUrl1.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl2.InitControl(aKey, aOwner);
        }

        /// <summary>
        /// 初始化模板
        /// </summary>
        /// <param name="aModel"></param>
        internal void SetDataModel(MSeniorImgLink aModel)
        {
            try
            {
                // A null model, or Content that deserializes to null, leaves every control showing
                // its previous values.
                if(aModel == null)
                    return;

                var template = MyJson.Deserialize<Template_SeniorImgLink>(aModel.Content);
                if(template == null)
                    return;

                TextBox_Title.Text = template.title;
                TextBox_Desc.Text = template.desc_text;
                ImageItem_Image.SetImagePath(template.pic_img);

                UrlItem_ShowUrl.SetUrl(template.show_url);
                HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                TextBox_Sub1.Text = template.subpath_text_1;
                HttpUrlItem_VisitUrl1.SetUrl(template.subpath_url_1);

                TextBox_Sub2.Text = template.subpath_text_2;
                HttpUrlItem_VisitUrl2.SetUrl(template.subpath_url_2);
            }
            catch(Exception ex)
            {
                // The exception is swallowed after logging, so controls filled before the failing
                // step keep their new values and the caller gets no signal.
                Context.Instance().Print.Error("SeniorImgLink.SetDataModel", ex);
                return;
            }
        }

        /// <summary>
        /// 得到数据
        /// </summary>
        /// <returns></returns>
        public MSeniorImgLink GetDataModel()
        {
            try
            {
                // Only Content is assigned, so every other member of the returned model keeps its
                // default value.
                var model = new MSeniorImgLink();
                var template = new Template_SeniorImgLink();
                // Text box values are trimmed, but URL and image values are stored exactly as the
                // sub-controls return them.
                template.title = TextBox_Title.Text.Trim();
                template.desc_text = TextBox_Desc.Text.Trim();
                template.pic_img = ImageItem_Image.GetImagePath();
                template.show_url = UrlItem_ShowUrl.GetUrl();
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();
                template.subpath_text_1 = TextBox_Sub1.Text.Trim();
                template.subpath_url_1 = HttpUrlItem_VisitUrl1.GetUrl();
                template.subpath_text_2 = TextBox_Sub2.Text.Trim();
                template.subpath_url_2 = HttpUrlItem_VisitUrl2.GetUrl();
                model.Content = MyJson.SerializeObject(template);
                return model;
            }
            catch(Exception ex)
            {
                Context.Instance().Print.Error("SeniorImgLink.GetDataModel", ex);
                // A null result marks a failure, so callers must check for it before using the
                // model.
                return null;
            }
        }
    }
}
