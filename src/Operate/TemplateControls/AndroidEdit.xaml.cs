/*
 * A WPF user control edits an Android app template made of an app name, a picture, a download URL
 * and a detail URL. InitControl hands the database key to the child image and URL items, and the
 * URL items also get the owner window. GetDataModel copies the current field values into a
 * Template_Android and stores its JSON in MAndroid.Content, and SetDataModel reads that JSON back
 * into the fields. Both methods log exceptions through PrivonexHelper.Print.Error, after which
 * GetDataModel returns null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Editor.Domain.Template.Model;
using Pro.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.EditorModel.Page;
namespace Editor.Application.Operate.TemplateControls
{
	public partial class AndroidEdit : UserControl
	{
	    /// <summary>
	    /// 组件初始化
	    /// </summary>
		public AndroidEdit()
		{
			InitializeComponent();
		}
        /// <summary>
        /// 组件初始化
        /// </summary>
		public void InitControl(DBKey aKey, Window aOwner)
        {
            ImageItem_Image.InitControl(aKey);
            // Both URL items receive the owner window, while the image item above is given only
            // the key.
            HttpUrlItem_Download.InitControl(aKey,aOwner);
            HttpUrlItem_Detail.InitControl(aKey, aOwner);
        }

        #region MAndroid

        /// <summary>
        /// 获取数据模型
        /// </summary>
        /// <returns></returns>
		internal MAndroid GetDataModel()
        {
            try
            {
                MAndroid ret = new MAndroid();

                Template_Android templateModel = new Template_Android();
                templateModel.appname_h1 = TextBox_App.Text;
                templateModel.androiddetail_url = HttpUrlItem_Detail.GetUrl();
                templateModel.androiddownload_url = HttpUrlItem_Download.GetUrl();
                templateModel.pic_img = ImageItem_Image.GetImagePath();
                // Only Content is filled on the returned MAndroid, so the whole template travels
                // as one JSON string with the fields appname_h1, androiddetail_url,
                // androiddownload_url and pic_img.
                ret.Content = MyJson.SerializeObject(templateModel);

                return ret;
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into a null result, so callers must check for
                // null before using the model.
                PrivonexHelper.Print.Error(Properties.Resources.String_LoadDataFial,ex);
                return null;
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="aModel"></param>
		internal void SetDataModel(MAndroid aModel)
        {
            try
            {
                // A null model leaves every field as it was.
                if (aModel == null)
                    return;

                //加载模板数据
                Template_Android templateModel = MyJson.Deserialize<Template_Android>(aModel.Content);

                // If templateModel is null, this line throws a NullReferenceException that the
                // catch below logs, and fields assigned before a failing line keep their new
                // values.
                TextBox_App.Text = templateModel.appname_h1;
                ImageItem_Image.SetImagePath(templateModel.pic_img);
                HttpUrlItem_Download.SetUrl(templateModel.androiddownload_url);
                HttpUrlItem_Detail.SetUrl(templateModel.androiddetail_url);
            }
            catch (Exception ex)
            {
                PrivonexHelper.Print.Error(Properties.Resources.String_LoadDataFial, ex);
            }
        }

        #endregion

    }
}
