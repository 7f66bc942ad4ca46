/*
 * Edits an existing MSeniorAndroid. LoadDataModel deserializes its Content into a
 * Template_SeniorAndroid and copies every field into the form, with the image and download URL as
 * plain editable inputs. GetDataModel reads the form back into a new model. Unlike the add form,
 * there is no tab choice and no app relation list. Errors in either direction are logged, and
 * GetDataModel then returns null.
 */
using Editor.Application.Common;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Pro.Common;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.TemplateControls
{
	/// <summary>
	/// SeniorAndroidEdit.xaml 的交互逻辑
	/// </summary>
	public partial class SeniorAndroidEdit : UserControl
	{
		public SeniorAndroidEdit()
		{
			InitializeComponent();
		}

		public void InitControl(DBKey aKey, Window aOwner)
		{
			// Each child input receives the key, and the URL inputs also receive the owner window.
			this.UrlItem_ShowUrl.InitControl(aKey, aOwner);
			this.HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
			this.ImageItem_Image.InitControl(aKey);
			this.HttpUrlItem_Download.InitControl(aKey, aOwner);
		}

		internal void LoadDataModel(MSeniorAndroid model)
		{
			try
			{
				if (model == null)
				{
					return;
				}

				Template_SeniorAndroid template = MyJson.Deserialize<Template_SeniorAndroid>(model.Content);
				// When the content deserializes to null, the method returns without touching the
				// fields, so they keep their current values.
				if (template == null)
				{
					return;
				}

				this.TextBox_Title.Text = template.title;
				this.TextBox_App.Text = template.appname_h1;
				this.TextBox_Desc.Text = template.appdesc_text;
				this.UrlItem_ShowUrl.SetUrl(template.show_url);
				this.HttpUrlItem_VisitUrl.SetUrl(template.target_url);
				this.ImageItem_Image.SetImagePath(template.pic_img);
				this.HttpUrlItem_Download.SetUrl(template.androiddownload_url);
			}
			catch (System.Exception ex)
			{
				SystemContext.Instance.Print.Error("加载数据模型时出错", ex);
			}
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

				template.pic_img = this.ImageItem_Image.GetImagePath();
				template.androiddownload_url = this.HttpUrlItem_Download.GetUrl();

				// Only Content is set on the returned model; text values are trimmed, while the
				// URL and image values are taken as the child controls return them.
				model.Content = MyJson.SerializeObject(template);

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
