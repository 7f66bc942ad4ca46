/*
 * Builds a new iOS app template model from the form, taking the download URL and icon either from
 * a manual-entry panel or from an automatically chosen app. InitControl passes the database key to
 * the URL items and both panels; the auto panel gets no owner window. GetDataModel fills the
 * shared title, app name, description and URLs first, then branches on whichever tab is selected.
 * Only the auto branch also records an app-library relation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.Operate.TemplateControls.Common;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Privonex.shenmaapi.Model;
using Pro.Common;

namespace Editor.Application.Operate.TemplateControls
{
    public partial class SeniorIosAdd
    {
        public SeniorIosAdd()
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

            SeniorIosManual1.InitControl(aKey, aOwner);
            IosAuto1.InitControl(aKey);
        }

        /// <summary>
        /// 得到数据模型
        /// </summary>
        /// <returns></returns>
        public MSeniorIos GetDataModel()
        {
            try
            {
                // Content is assigned only inside a tab branch, so if neither tab is selected or
                // the selected panel returns no data, the returned model has no serialized
                // Content.
                var dbModel = new MSeniorIos();
                var template = new Template_SeniorIos();
                template.title = TextBox_Title.Text.Trim();
                template.appname_h1 = TextBox_App.Text.Trim();
                template.appdesc_text = TextBox_Desc.Text.Trim();

                template.show_url = UrlItem_ShowUrl.GetUrl();
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();

                //手动
                if(TabItemManual.IsSelected)
                {
                    //下载相关
                    var manualModel = SeniorIosManual1.GetDataModel();
                    if(manualModel != null)
                    {
                        // The manual panel supplies its own download URL and image path, which
                        // fill the same template fields the auto branch uses.
                        template.iosdownload_url = manualModel.DownloadUrl;
                        template.pic_img = manualModel.ImagePath;
                        dbModel.Content = MyJson.SerializeObject(template);
                    }
                }

                //自动
                if(TabItemAuto.IsSelected)
                {
                    var libModel = IosAuto1.GetDataModel();
                    // Both the result and its App must be non-null, because the download URL, logo
                    // and app id are all read from App.
                    if(libModel != null && libModel.App != null)
                    {
                        template.iosdownload_url = libModel.App.downloadUrl; //应用下载地址
                        template.pic_img = libModel.App.appLogo;
                        // This branch serializes with JsonHelper, while the manual branch uses
                        // MyJson.
                        dbModel.Content = JsonHelper.SerializeObject(template);
                        // A single relation is stored with index 1, linking the app id to the
                        // selected source id; it is serialized as a one-element list into
                        // AppLibRelations.
                        var relation = new AppLibRelation { appId = libModel.App.appId, iosSourceId = libModel.AppSourceID, index = 1 };
                        var relations = new List<AppLibRelation> { relation };
                        dbModel.AppLibRelations = JsonHelper.SerializeObject(relations);
                    }
                }

                return dbModel;
            }
            catch(Exception ex)
            {
                Context.Instance().Print.Error("SeniorIosAdd.GetDataModel", ex);
                // Any failure is logged and returns null instead of a partial model.
                return null;
            }
        }
    }
}
