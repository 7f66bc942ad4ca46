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

        /// <summary>
        /// Binds the image and URL items to the record key before data is loaded or read.
        /// </summary>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
            ImageItem_Image.InitControl(aKey);
        }

        /// <summary>
        /// Loads a saved style template; does nothing if the model or its deserialized content is
        /// null, and logs any exception.
        /// </summary>
        internal void SetDataModel(MSeniorCss mod)
        {
            try
            {
                if (mod == null)
                    return;

                Template_SeniorCss temp = MyJson.Deserialize<Template_SeniorCss>(mod.Content);
                if (temp == null)
                    return;

                //标题
                this.TextBox_Title.Text = temp.title;
                //图片
                this.ImageItem_Image.SetImagePath(temp.pic_img);

                //展示的URL
                UrlItem_ShowUrl.SetUrl(temp.show_url);
                //访问的URL
                HttpUrlItem_VisitUrl.SetUrl(temp.target_url);

                // The three descriptions map to desc1_text, desc2_text and desc3_text in order.
                this.TextBox_Desc1.Text = temp.desc1_text;
                this.TextBox_Desc2.Text = temp.desc2_text;
                this.TextBox_Desc3.Text = temp.desc3_text;
            }
            catch (Exception ex)
            {
                Singleton.Instance.Print.Error("SeniorCss.SetDataModel", ex);
            }
        }

        /// <summary>
        /// Creates a new model from the fields, returning null on any exception.
        /// </summary>
        public MSeniorCss GetDataModel()
        {
            try
            {
                MSeniorCss mod = new MSeniorCss();

                Template_SeniorCss temp = new Template_SeniorCss();

                //标题
                temp.title = this.TextBox_Title.Text.Trim();
                //图片
                temp.pic_img = this.ImageItem_Image.GetImagePath();
                //展示的URL
                temp.show_url = UrlItem_ShowUrl.GetUrl();
                //访问的URL
                temp.target_url = HttpUrlItem_VisitUrl.GetUrl();

                // Descriptions are trimmed on save only, so leading and trailing spaces loaded
                // from JSON are dropped on the next save.
                temp.desc1_text = this.TextBox_Desc1.Text.Trim();
                temp.desc2_text = this.TextBox_Desc2.Text.Trim();
                temp.desc3_text = this.TextBox_Desc3.Text.Trim();


                mod.Content = MyJson.SerializeObject(temp);
                return mod;
            }
            catch (Exception ex)
            {
                Singleton.Instance.Print.Error("SeniorCss.GetDataModel", ex);
                return null;
            }

        }

    }
}
