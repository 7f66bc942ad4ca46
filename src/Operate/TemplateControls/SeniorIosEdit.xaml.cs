/*
 * Edits an existing iOS app template, showing the download URL and icon as ordinary editable
 * fields rather than the manual and automatic tabs used when adding. SetDataModel parses the
 * model's JSON Content into the title, app name, description, URLs, image and download URL
 * controls. GetDataModel writes the current values back into a new model. Errors are logged and
 * swallowed in both directions.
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
    public partial class SeniorIosEdit
    {
        public SeniorIosEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化模板
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aOwner"></param>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
            // The image item receives only the key, while each URL item also receives the owner
            // window.
            ImageItem_Image.InitControl(aKey);
            HttpUrlItem_Download.InitControl(aKey, aOwner);
        }
 
        /// <summary>
        /// 初始化模板
        /// </summary>
        /// <param name="aModel"></param>
        internal void SetDataModel(MSeniorIos aModel)
        {
            try
            {
                // If the model is null or its Content fails to deserialize, the method returns
                // early and the form keeps its prior contents.
                if (aModel == null)
                    return;

                var template = MyJson.Deserialize<Template_SeniorIos>(aModel.Content);
                if (template == null)
                    return;


                TextBox_Title.Text = template.title;
                TextBox_App.Text = template.appname_h1;
                TextBox_Desc.Text = template.appdesc_text;
                UrlItem_ShowUrl.SetUrl(template.show_url);
                HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                ImageItem_Image.SetImagePath(template.pic_img);
                HttpUrlItem_Download.SetUrl(template.iosdownload_url);
            }
            catch (Exception ex)
            {
                // After logging, controls filled before the exception keep their new values.
                Context.Instance().Print.Error("SeniorIosEdit.SetDataModel", ex);
                return;
            }
        }


        /// <summary>
        /// 得到数据模型
        /// </summary>
        /// <returns></returns>
        public MSeniorIos GetDataModel()
        {
            try
            {
                // Only Content is set here, so AppLibRelations on the returned model stays at its
                // default value.
                var dbModel = new MSeniorIos();
                var template = new Template_SeniorIos();
                // The three text fields are trimmed, while the URLs and the image path are stored
                // as returned.
                template.title = TextBox_Title.Text.Trim();
                template.appname_h1 = TextBox_App.Text.Trim();
                template.appdesc_text = TextBox_Desc.Text.Trim();
                template.show_url = UrlItem_ShowUrl.GetUrl();
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();
                template.pic_img = ImageItem_Image.GetImagePath();
                template.iosdownload_url = HttpUrlItem_Download.GetUrl();
                dbModel.Content = MyJson.SerializeObject(template);

                return dbModel;
            }
            catch (Exception ex)
            {
                Context.Instance().Print.Error("SeniorIosEdit.GetDataModel", ex);
                // A null return signals failure, so callers must test for it before using the
                // model.
                return null;
            }
        }
    }
}
