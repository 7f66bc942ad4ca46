/*
 * Loads and saves one detail-style template record. SetDataModel parses the record's Content JSON
 * and fills the form's text boxes, image item and URL items with it. GetDataModel reads the same
 * controls back, trims the free text and serializes a new template into a fresh model's Content.
 * Neither data method passes the key or the owner window, so the child items receive them only
 * through InitControl.
 */
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Pro.Common;
using System;
using System.Windows;
using System.Windows.Controls;



namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// 详细自定义模板
    /// </summary>
    public partial class SeniorDetail : UserControl
    {
        public SeniorDetail()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Gives the key and owner window to each of the three URL items, and only the key to the
        /// image item, whose InitControl takes no owner.
        /// </summary>
        public void InitControl(Editor.Domain.Common.DBKey aKey, Window aOwner)
        {

            this.UrlItem_ShowUrl.InitControl(aKey, aOwner);
            this.HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);

            this.ImageItem_Image.InitControl(aKey);

            this.HttpUrlItem_ProductVisitUrl.InitControl(aKey, aOwner);

        }
        internal void SetDataModel(MSeniorDetail aModel)
        {

            try
            {
                // A null model, or a Content that deserializes to null, returns before any control
                // is touched, so the form keeps whatever it already showed.
                if (aModel == null)
                {
                    return;

                }
                Template_SeniorDetail template = MyJson.Deserialize<Template_SeniorDetail>(aModel.Content);

                if (template == null)
                {
                    return;
                }
                // Values are assigned untrimmed, as stored. GetDataModel trims, so a loaded title
                // " Sale " comes back from it as "Sale".
                this.TextBox_Title.Text = template.title;
                this.TextBox_Desc.Text = template.desc_text;
                this.ImageItem_Image.SetImagePath(template.pic_img);
                this.UrlItem_ShowUrl.SetUrl(template.show_url);

                this.HttpUrlItem_VisitUrl.SetUrl(template.target_url);

                this.HttpUrlItem_ProductVisitUrl.SetUrl(template.subpath_url);
                // Product lines pair by index: TextBox_ProductInfoN holds subpath_h1_N and
                // TextBox_ProductDescN holds subpath_h1_des_N, the same pairing GetDataModel
                // writes.
                this.TextBox_ProductInfo1.Text = template.subpath_h1_1;
                this.TextBox_ProductDesc1.Text = template.subpath_h1_des_1;
                this.TextBox_ProductInfo2.Text = template.subpath_h1_2;
                this.TextBox_ProductDesc2.Text = template.subpath_h1_des_2;
                this.TextBox_ProductInfo3.Text = template.subpath_h1_3;
                this.TextBox_ProductDesc3.Text = template.subpath_h1_des_3;


            }
            catch (Exception ex)
            {
                // Anything thrown by deserialization or a child setter is only logged. Controls
                // assigned before the throw keep their new values.
                Seltetia.BaseBusiness.AppBaseBusinessIns.Print.Error("SeniorDetail.SetDataModel", ex);
            }





        }

        public MSeniorDetail GetDataModel()
        {

            try
            {

                // Only Content is set on this model; its other members keep their defaults.
                MSeniorDetail model = new MSeniorDetail();



                Template_SeniorDetail template = new Template_SeniorDetail();
                template.title = this.TextBox_Title.Text.Trim();
                template.desc_text = this.TextBox_Desc.Text.Trim();
                template.pic_img = this.ImageItem_Image.GetImagePath();
                template.show_url = this.UrlItem_ShowUrl.GetUrl();
                template.target_url = this.HttpUrlItem_VisitUrl.GetUrl();

                template.subpath_url = this.HttpUrlItem_ProductVisitUrl.GetUrl();
                template.subpath_h1_1 = this.TextBox_ProductInfo1.Text.Trim();
                template.subpath_h1_des_1 = this.TextBox_ProductDesc1.Text.Trim();
                template.subpath_h1_2 = this.TextBox_ProductInfo2.Text.Trim();
                template.subpath_h1_des_2 = this.TextBox_ProductDesc2.Text.Trim();
                template.subpath_h1_3 = this.TextBox_ProductInfo3.Text.Trim();
                template.subpath_h1_des_3 = this.TextBox_ProductDesc3.Text.Trim();



                model.Content = MyJson.SerializeObject(template);
                return model;


            }
            catch (Exception ex)
            {
                // Any failure is logged and null is returned, so callers must check for null
                // before reading Content.
                Seltetia.BaseBusiness.AppBaseBusinessIns.Print.Error("SeniorDetail.GetDataModel", ex);
                return null;
            }


        }
    }
}
