/*
 * Loads and saves one hunter-style template record, which has a title, a description, a show URL,
 * a target URL and a single heading. SetDataModel parses the record's Content JSON into the
 * controls. GetDataModel trims the text boxes and serializes them into a fresh model. There is no
 * image item, so pic_img is neither shown nor written.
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
    /// 超级猎人
    /// </summary>
    public partial class SeniorHunter : UserControl
    {
        public SeniorHunter()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only two URL items exist here, and both are UrlItem controls. Each receives the key and
        /// owner window.
        /// </summary>
        public void InitControl(Editor.Domain.Common.DBKey aKey, Window aOwner)
        {

            this.UrlItem_ShowUrl.InitControl(aKey, aOwner);
            this.UrlItem_VisitUrl.InitControl(aKey, aOwner);

            


        }
        internal void SetDataModel(MSeniorHunter aModel)
        {

            try
            {
                // A null model, or a Content that deserializes to null, returns without changing
                // any control.
                if (aModel == null)
                {
                    return;

                }
                Template_SeniorHunter template = MyJson.Deserialize<Template_SeniorHunter>(aModel.Content);

                if (template == null)
                {
                    return;
                }
                this.TextBox_Title.Text = template.title;
                this.TextBox_desc.Text = template.desc_text;
     
                this.UrlItem_ShowUrl.SetUrl(template.show_url);

                this.UrlItem_VisitUrl.SetUrl(template.target_url);

                // The single heading is stored as h1_1.
                this.TextBox_h1.Text = template.h1_1;
     
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed load leaves the controls partly or
                // wholly as they were.
                Seltetia.BaseBusiness.AppBaseBusinessIns.Print.Error("SeniorHunter.SetDataModel", ex);
            }





        }

        public MSeniorHunter GetDataModel()
        {

            try
            {

                // Only Content is set; other model members keep their defaults.
                MSeniorHunter model = new MSeniorHunter();



                Template_SeniorHunter template = new Template_SeniorHunter();
                template.title = this.TextBox_Title.Text.Trim();
                template.desc_text = this.TextBox_desc.Text.Trim();
      
                // pic_img is never assigned, so it keeps whatever default Template_SeniorHunter
                // gives it.
                template.show_url = this.UrlItem_ShowUrl.GetUrl();
                template.target_url = this.UrlItem_VisitUrl.GetUrl();
                template.h1_1 = this.TextBox_h1.Text.Trim();
                



                model.Content = MyJson.SerializeObject(template);
                return model;


            }
            catch (Exception ex)
            {
                // Any failure is logged and null is returned, which callers must check for.
                Seltetia.BaseBusiness.AppBaseBusinessIns.Print.Error("SeniorDetail.GetDataModel", ex);
                return null;
            }


        }
    }
}
