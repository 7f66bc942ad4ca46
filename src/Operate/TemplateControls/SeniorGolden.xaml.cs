/*
 * Loads and saves one golden-style template record. The header part has a title, a description, an
 * image, a show URL and a target URL. It is followed by three groups, each with a heading and
 * three text/URL pairs. SetDataModel parses the record's Content JSON and copies each value into
 * its control. GetDataModel reads every control back, trims the text boxes and serializes a new
 * template into the Content of a fresh model. The key and owner window reach the child items only
 * through InitControl, because neither data method passes them.
 */
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Pro.Common;
using System;
using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;


namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// 黄金自定义模板
    /// </summary>
    public partial class SeniorGolden : UserControl
    {
        public SeniorGolden()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Gives the key and owner to the main show and target URL items and to all nine group URL
        /// items, and only the key to the image item. A URL item added to a group needs its own
        /// call here.
        /// </summary>
        public void InitControl(Editor.Domain.Common.DBKey aKey, Window aOwner)
        {

            this.UrlItem_ShowUrl.InitControl(aKey, aOwner);
            this.HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);

            this.ImageItem_Image.InitControl(aKey);

            this.HttpUrlItem_VisitUrl1_1.InitControl(aKey, aOwner);
            this.HttpUrlItem_VisitUrl1_2.InitControl(aKey, aOwner);
            this.HttpUrlItem_VisitUrl1_3.InitControl(aKey, aOwner);

            this.HttpUrlItem_VisitUrl2_1.InitControl(aKey, aOwner);
            this.HttpUrlItem_VisitUrl2_2.InitControl(aKey, aOwner);
            this.HttpUrlItem_VisitUrl2_3.InitControl(aKey, aOwner);

            this.HttpUrlItem_VisitUrl3_1.InitControl(aKey, aOwner);
            this.HttpUrlItem_VisitUrl3_2.InitControl(aKey, aOwner);
            this.HttpUrlItem_VisitUrl3_3.InitControl(aKey, aOwner);




        }
        internal void SetDataModel(MSeniorGolden aModel)
        {

            try
            {
                // A null model, or a Content that deserializes to null, leaves every control
                // unchanged and returns quietly.
                if (aModel == null)
                {
                    return;

                }
                Template_SeniorGolden template = MyJson.Deserialize<Template_SeniorGolden>(aModel.Content);

                if (template == null)
                {
                    return;
                }
                // Text is assigned as stored, without trimming. Only GetDataModel trims, so
                // surrounding spaces are lost on the next save.
                this.TextBox_Title.Text = template.title;
                this.TextBox_Desc.Text = template.desc_text;
                this.ImageItem_Image.SetImagePath(template.pic_img);
                this.UrlItem_ShowUrl.SetUrl(template.show_url);

                this.HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                // Group N's heading goes to TextBox_LabelN from h1_N. Its item M pairs
                // TextBox_SubN_M with subpath_text_N_M and HttpUrlItem_VisitUrlN_M with
                // subpath_url_N_M. For example, group 2 item 3 uses TextBox_Sub2_3 and
                // subpath_url_2_3.
                this.TextBox_Label1.Text = template.h1_1;
                this.TextBox_Sub1_1.Text = template.subpath_text_1_1;
                this.HttpUrlItem_VisitUrl1_1.SetUrl(template.subpath_url_1_1);

                this.TextBox_Sub1_2.Text = template.subpath_text_1_2;
                this.HttpUrlItem_VisitUrl1_2.SetUrl(template.subpath_url_1_2);

                this.TextBox_Sub1_3.Text = template.subpath_text_1_3;
                this.HttpUrlItem_VisitUrl1_3.SetUrl(template.subpath_url_1_3);



                // Second group, with the same index pattern and N = 2.
                this.TextBox_Label2.Text = template.h1_2;
                this.TextBox_Sub2_1.Text = template.subpath_text_2_1;
                this.HttpUrlItem_VisitUrl2_1.SetUrl(template.subpath_url_2_1);

                this.TextBox_Sub2_2.Text = template.subpath_text_2_2;
                this.HttpUrlItem_VisitUrl2_2.SetUrl(template.subpath_url_2_2);

                this.TextBox_Sub2_3.Text = template.subpath_text_2_3;
                this.HttpUrlItem_VisitUrl2_3.SetUrl(template.subpath_url_2_3);


                // Third group, with the same index pattern and N = 3.
                this.TextBox_Label3.Text = template.h1_3;
                this.TextBox_Sub3_1.Text = template.subpath_text_3_1;
                this.HttpUrlItem_VisitUrl3_1.SetUrl(template.subpath_url_3_1);

                this.TextBox_Sub3_2.Text = template.subpath_text_3_2;
                this.HttpUrlItem_VisitUrl3_2.SetUrl(template.subpath_url_3_2);

                this.TextBox_Sub3_3.Text = template.subpath_text_3_3;
                this.HttpUrlItem_VisitUrl3_3.SetUrl(template.subpath_url_3_3);

            }
            catch (Exception ex)
            {
                // Anything thrown by deserialization or a setter is logged and swallowed. Controls
                // filled before the throw keep the new values, and later ones keep the old ones.
                Seltetia.BaseBusiness.AppBaseBusinessIns.Print.Error("SeniorDetail.SetDataModel", ex);
            }





        }

        public MSeniorGolden GetDataModel()
        {

            try
            {

                // Only Content is filled in; every other member of this model keeps its default.
                MSeniorGolden model = new MSeniorGolden();



                Template_SeniorGolden template = new Template_SeniorGolden();
                template.title = this.TextBox_Title.Text.Trim();
                template.desc_text = this.TextBox_Desc.Text.Trim();
                template.pic_img = this.ImageItem_Image.GetImagePath();
                template.show_url = this.UrlItem_ShowUrl.GetUrl();
                template.target_url = this.HttpUrlItem_VisitUrl.GetUrl();

                // This must mirror the mapping in SetDataModel field for field. A pair swapped in
                // only one method would move a value to a different slot on each load and save.
                template.h1_1 = this.TextBox_Label1.Text.Trim();
                template.subpath_text_1_1 = this.TextBox_Sub1_1.Text.Trim();
                template.subpath_url_1_1 = this.HttpUrlItem_VisitUrl1_1.GetUrl();

                template.subpath_text_1_2 = this.TextBox_Sub1_2.Text.Trim();
                template.subpath_url_1_2 = this.HttpUrlItem_VisitUrl1_2.GetUrl();

                template.subpath_text_1_3 = this.TextBox_Sub1_3.Text.Trim();
                template.subpath_url_1_3 = this.HttpUrlItem_VisitUrl1_3.GetUrl();



                template.h1_2 = this.TextBox_Label2.Text.Trim();
                template.subpath_text_2_1 = this.TextBox_Sub2_1.Text.Trim();
                template.subpath_url_2_1 = this.HttpUrlItem_VisitUrl2_1.GetUrl();

                template.subpath_text_2_2 = this.TextBox_Sub2_2.Text.Trim();
                template.subpath_url_2_2 = this.HttpUrlItem_VisitUrl2_2.GetUrl();

                template.subpath_text_2_3 = this.TextBox_Sub2_3.Text.Trim();
                template.subpath_url_2_3 = this.HttpUrlItem_VisitUrl2_3.GetUrl();


                // The third group closes the nine text/URL pairs; every subpath field is written
                // on each save, including empty ones.
                template.h1_3 = this.TextBox_Label3.Text.Trim();
                template.subpath_text_3_1 = this.TextBox_Sub3_1.Text.Trim();
                template.subpath_url_3_1 = this.HttpUrlItem_VisitUrl3_1.GetUrl();

                template.subpath_text_3_2 = this.TextBox_Sub3_2.Text.Trim();
                template.subpath_url_3_2 = this.HttpUrlItem_VisitUrl3_2.GetUrl();

                template.subpath_text_3_3 = this.TextBox_Sub3_3.Text.Trim();
                template.subpath_url_3_3 = this.HttpUrlItem_VisitUrl3_3.GetUrl();


                // Content is the only carrier of the form's data, so whatever the serializer emits
                // here is what SetDataModel later parses.
                model.Content = MyJson.SerializeObject(template);
                return model;


            }
            catch (Exception ex)
            {
                // Any failure is logged and null is returned in place of a model, so callers must
                // handle null.
                Seltetia.BaseBusiness.AppBaseBusinessIns.Print.Error("SeniorGolden.GetDataModel", ex);
                return null;
            }


        }
    }
}
