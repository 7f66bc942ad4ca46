/*
 * Builds an MSeniorAndroid from a new-entry form. Title, app name and description are trimmed from
 * text boxes, and both URLs come from child URL controls. The download URL and image come from
 * whichever tab is selected. The manual tab takes them from SeniorAndroidManual1. The auto tab
 * takes them from the app and channel chosen in AndroidAuto1 and also writes a one-entry
 * AppLibRelations list. Errors are logged and yield null.
 */
using Editor.Application.Common;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Pro.Common;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using AppLibRelation = Privonex.shenmaapi.Model.AppLibRelation;

namespace Editor.Application.Operate.TemplateControls
{
	/// <summary>
	/// SeniorAndroidAdd.xaml 的交互逻辑
	/// </summary>
	public partial class SeniorAndroidAdd : UserControl
	{
		public SeniorAndroidAdd()
		{
			InitializeComponent();
		}

		public void InitControl(DBKey aKey, Window aOwner)
		{
			// Every child input gets the key, and all of them except AndroidAuto1 also get the
			// owner window.
			this.UrlItem_ShowUrl.InitControl(aKey, aOwner);
			this.HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);

			this.SeniorAndroidManual1.InitControl(aKey, aOwner);
			this.AndroidAuto1.InitControl(aKey);
		}

		public MSeniorAndroid GetDataModel()
		{
			try
			{
				MSeniorAndroid model = new MSeniorAndroid();

				Template_SeniorAndroid template = new Template_SeniorAndroid();
				template.title = this.TextBox_Title.Text.Trim();
				template.appname_h1 = this.TextBox_App.Text.Trim();
				template.appdesc_text = this.TextBox_Desc.Text.Trim();
				template.show_url = this.UrlItem_ShowUrl.GetUrl();
				template.target_url = this.HttpUrlItem_VisitUrl.GetUrl();

				if (this.TabItemManual.IsSelected == true)
				{
					Common.MSeniorAndroidManual manual = this.SeniorAndroidManual1.GetDataModel();
					// If the manual control returns null, Content is left unset, but the model is
					// still returned.
					if (manual != null)
					{
						template.androiddownload_url = manual.DownloadUrl;
						template.pic_img = manual.ImagePath;
						model.Content = MyJson.SerializeObject(template);
					}
				}

                if (this.TabItemAuto.IsSelected == true)
                {
                    var android = this.AndroidAuto1.GetSelectedInfo();
                    // Both the app and its channel are needed; if either is missing, Content and
                    // AppLibRelations stay unset.
                    if (android.AppInfo != null && android.AppChannelInfo != null)
                    {
                        template.androiddownload_url = android.AppChannelInfo.channelDownUrl;
                        template.pic_img = android.AppInfo.appLogo;
                        model.Content = JsonHelper.SerializeObject(template);

                        // Links the chosen app to its channel, which is stored as appSourceId, as
                        // a single entry at index 1.
                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = android.AppInfo.appId;
                        relation.appSourceId = android.AppChannelInfo.channelId;
                        relation.index = 1;
                        List<AppLibRelation> relations = new List<AppLibRelation>();
                        relations.Add(relation);
                        model.AppLibRelations = JsonHelper.SerializeObject(relations);
                    }
                }

				return model;
			}
			catch (System.Exception ex)
			{
				SystemContext.Instance.Print.Error("获取可编辑模块数据时出错", ex);
				return null;
			}
		}
	}
}
