/*
 * A WPF user control offers two ways to describe an iOS app, a manual tab and an automatic tab,
 * and turns the data of the selected tab into an MIos. InitControl passes the key and owner to the
 * manual child and only the key to the auto child. GetDataModel checks which tab is selected. The
 * manual path copies the name, download URL and image path into Template_Ios JSON stored as
 * Content. The auto path copies the chosen app's name, download URL and logo the same way and also
 * records one AppLibRelation holding the app id and source id.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Editor.Domain.Template.Model;
using Pro.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.EditorModel.Page;
using Editor.Application.Operate.TemplateControls.Common;
using AppLibRelation = Privonex.shenmaapi.Model.AppLibRelation;

namespace Editor.Application.Operate.TemplateControls
{
	public partial class IosAdd : UserControl
	{
	    /// <summary>
	    /// 组件初始化
	    /// </summary>
		public IosAdd()
		{
			InitializeComponent();
		}
        /// <summary>
        /// 组件初始化
        /// </summary>
		public void InitControl(Editor.Domain.Common.DBKey aKey, Window aOwner)
        {
            //手工添加
            IosManual1.InitControl(aKey, aOwner);
            //自动添加
            IosAuto1.InitControl(aKey);
        }

        /// <summary>
        /// 获取数据模型
        /// </summary>
        /// <returns></returns>
		public MIos GetDataModel()
        {
            try
            {
                // This object is returned even when the selected tab yields no data, so callers
                // can get an MIos whose Content was never set rather than null.
                MIos ret = new MIos();

                //手工添加App
                if (this.TabItemManual.IsSelected)
                {
                    MIosManual model= this.IosManual1.GetDataModel();
                    // A null manual model leaves Content unset.
                    if (model!=null)
                    {
                        Template_Ios template = new Template_Ios();
                        template.appname_h1 = model.AppName;
                        template.iosdownload_url = model.DownloadUrl;
                        template.pic_img = model.ImagePath;
                        ret.Content = MyJson.SerializeObject(template);
                    }
                }
                
                //自动添加App
                if (this.TabItemAuto.IsSelected)
                {
                    MIosAuto model = this.IosAuto1.GetDataModel();
                    // The auto path needs both a model and a chosen App, and otherwise it leaves
                    // Content and AppLibRelations unset.
                    if (model != null && model.App!=null)
                    {
                        Template_Ios template = new Template_Ios();
                        template.appname_h1 = model.App.appName;
                        template.iosdownload_url = model.App.downloadUrl;
                        template.pic_img = model.App.appLogo;
                        ret.Content = JsonHelper.SerializeObject(template);

                        #region 素材资源
                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = model.App.appId;
                        relation.iosSourceId = model.AppSourceID;
                        // Exactly one relation is stored, with index fixed at 1, linking the app
                        // id to the selected source id.
                        relation.index = 1;
                        List<AppLibRelation> relations = new List<AppLibRelation>() { relation };
                        ret.AppLibRelations = JsonHelper.SerializeObject(relations);
                        #endregion

                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                // Only an exception produces null here, which is different from the unset-Content
                // case above.
                PrivonexHelper.Print.Error(Properties.Resources.String_LoadDataFial,ex);
                return null;
            }
        }
    }
}
