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
                // With no record, nothing is cleared, so fields from an earlier record stay on
                // screen.
                if (aModel == null)
                {
                    return;

                }
                // A null result covers content that deserializes to nothing; the panel then keeps
                // whatever its fields held before.
                Template_SeniorDetail vModel1 = MyJson.Deserialize<Template_SeniorDetail>(aModel.Content);

                if (vModel1 == null)
                {
                    return;
                }
                this.TextBox_Title.Text = vModel1.title;
                this.TextBox_Desc.Text = vModel1.desc_text;
                // Image and link values go to their child controls as stored, without trimming.
                this.ImageItem_Image.SetImagePath(vModel1.pic_img);
                this.UrlItem_ShowUrl.SetUrl(vModel1.show_url);

                this.HttpUrlItem_VisitUrl.SetUrl(vModel1.target_url);

                // One landing link serves all three product info and description pairs.
                this.HttpUrlItem_ProductVisitUrl.SetUrl(vModel1.subpath_url);
                this.TextBox_ProductInfo1.Text = vModel1.subpath_h1_1;
                this.TextBox_ProductDesc1.Text = vModel1.subpath_h1_des_1;
                this.TextBox_ProductInfo2.Text = vModel1.subpath_h1_2;
                this.TextBox_ProductDesc2.Text = vModel1.subpath_h1_des_2;
                this.TextBox_ProductInfo3.Text = vModel1.subpath_h1_3;
                this.TextBox_ProductDesc3.Text = vModel1.subpath_h1_des_3;


            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed, so any fields assigned before the throwing
                // line stay filled and the rest keep old values.
                Seltetia.BaseBusiness.AppBaseBusinessIns.Print.Error("SeniorDetail.SetDataModel", ex);
            }





        }

        /// <summary>
        /// Builds a new record whose only filled member is Content. Returns null after logging any
        /// failure, so callers must check for null before saving.
        /// </summary>
        public MSeniorDetail GetDataModel()
        {

            try
            {

                MSeniorDetail vModel1 = new MSeniorDetail();



                Template_SeniorDetail vModel2 = new Template_SeniorDetail();
                // Text entries are trimmed, so an entry of only spaces is stored as an empty
                // string. Image and link values are kept as their controls return them.
                vModel2.title = this.TextBox_Title.Text.Trim();
                vModel2.desc_text = this.TextBox_Desc.Text.Trim();
                vModel2.pic_img = this.ImageItem_Image.GetImagePath();
                vModel2.show_url = this.UrlItem_ShowUrl.GetUrl();
                vModel2.target_url = this.HttpUrlItem_VisitUrl.GetUrl();

                vModel2.subpath_url = this.HttpUrlItem_ProductVisitUrl.GetUrl();
                vModel2.subpath_h1_1 = this.TextBox_ProductInfo1.Text.Trim();
                vModel2.subpath_h1_des_1 = this.TextBox_ProductDesc1.Text.Trim();
                vModel2.subpath_h1_2 = this.TextBox_ProductInfo2.Text.Trim();
                vModel2.subpath_h1_des_2 = this.TextBox_ProductDesc2.Text.Trim();
                vModel2.subpath_h1_3 = this.TextBox_ProductInfo3.Text.Trim();
                vModel2.subpath_h1_des_3 = this.TextBox_ProductDesc3.Text.Trim();



                // Only the JSON content is set here. The record's other members keep their
                // defaults.
                vModel1.Content = MyJson.SerializeObject(vModel2);
                return vModel1;


            }
            catch (Exception ex)
            {
                Seltetia.BaseBusiness.AppBaseBusinessIns.Print.Error("SeniorDetail.GetDataModel", ex);
                return null;
            }


        }
    }
}
