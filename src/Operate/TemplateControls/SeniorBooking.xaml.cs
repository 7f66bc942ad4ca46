/*
 * Edits a booking-style template as a WPF form. SetDataModel parses the model's JSON Content into
 * a Template_SeniorBooking and spreads its fields over text boxes, an image picker and URL
 * pickers. GetDataModel reads the same controls back into a new template and serializes it into a
 * fresh model. Both methods map the same fields, so loading and then saving keeps each field, with
 * text-box values trimmed.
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
    /// SeniorBooking.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBooking : UserControl
    {
        public SeniorBooking()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up the six child pickers that take a key; the image picker gets only the key, the
        /// URL pickers also get the owner window, and the plain text boxes need no setup.
        /// </summary>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
            ImageItem_Image.InitControl(aKey);
            HttpUrlItem_ProductUrl1.InitControl(aKey, aOwner);
            HttpUrlItem_ProductUrl2.InitControl(aKey, aOwner);
            HttpUrlItem_ProductUrl3.InitControl(aKey, aOwner);
        }

        internal void SetDataModel(MSeniorBooking aModel)
        {
            try
            {
                // A null model leaves every control as it is, with nothing logged.
                if (aModel == null)
                    return;

                // If the JSON yields null, the form also stays unchanged; JSON that makes the
                // parser throw is caught below instead.
                Template_SeniorBooking template = MyJson.Deserialize<Template_SeniorBooking>(aModel.Content);
                if (template == null)
                    return;

                //标题
                this.TextBox_Title.Text = template.title;
                //描述
                this.TextBox_Desc.Text = template.desc_text;

                //图片
                this.ImageItem_Image.SetImagePath(template.pic_img);

                //展示的URL
                UrlItem_ShowUrl.SetUrl(template.show_url);
                //访问的URL
                HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                // Three fixed product slots follow, each with name, price and link; slot n reads
                // the subpath_*_n fields.
                TextBox_ProductName1.Text = template.subpath_h1_1;
                TextBox_ProductPrice1.Text = template.subpath_price_1;
                HttpUrlItem_ProductUrl1.SetUrl(template.subpath_url_1);

                TextBox_ProductName2.Text = template.subpath_h1_2;
                TextBox_ProductPrice2.Text = template.subpath_price_2;
                HttpUrlItem_ProductUrl2.SetUrl(template.subpath_url_2);

                TextBox_ProductName3.Text = template.subpath_h1_3;
                TextBox_ProductPrice3.Text = template.subpath_price_3;
                HttpUrlItem_ProductUrl3.SetUrl(template.subpath_url_3);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failure midway leaves only the fields
                // before the failing one filled.
                Singleton.Instance.Print.Error("SeniorBooking.SetDataModel", ex);
            }
        }

        public MSeniorBooking GetDataModel()
        {
            try
            {
                // A new model is built on each call, and only its Content is set.
                MSeniorBooking model = new MSeniorBooking();

                Template_SeniorBooking template = new Template_SeniorBooking();

                //标题
                template.title = this.TextBox_Title.Text.Trim();
                //描述
                template.desc_text = this.TextBox_Desc.Text.Trim();

                //图片
                template.pic_img = this.ImageItem_Image.GetImagePath();

                //展示的URL
                template.show_url = UrlItem_ShowUrl.GetUrl();
                //访问的URL
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();

                // Text-box values are trimmed, e.g. "  59.00 " is stored as "59.00"; URL and image
                // values are stored exactly as their pickers return them.
                template.subpath_h1_1 = TextBox_ProductName1.Text.Trim();
                template.subpath_price_1 = TextBox_ProductPrice1.Text.Trim();
                template.subpath_url_1 = HttpUrlItem_ProductUrl1.GetUrl();

                template.subpath_h1_2 = TextBox_ProductName2.Text.Trim();
                template.subpath_price_2 = TextBox_ProductPrice2.Text.Trim();
                template.subpath_url_2 = HttpUrlItem_ProductUrl2.GetUrl();

                template.subpath_h1_3 = TextBox_ProductName3.Text.Trim();
                template.subpath_price_3 = TextBox_ProductPrice3.Text.Trim();
                template.subpath_url_3 = HttpUrlItem_ProductUrl3.GetUrl();

                model.Content = MyJson.SerializeObject(template);
                return model;
            }
            catch (Exception ex)
            {
                // On any exception the caller gets null rather than a partial model, so the result
                // must be checked before use.
                Singleton.Instance.Print.Error("SeniorBuyInfo.GetDataModel", ex);
                return null;
            }

        }
    }
}
