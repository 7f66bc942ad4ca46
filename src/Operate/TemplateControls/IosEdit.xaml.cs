/*
 * A WPF user control edits an iOS template made of an app name, a picture and a download URL.
 * InitControl gives the image item the key and gives the download URL item the key and owner
 * window. GetDataModel serializes the field values into Template_Ios JSON stored in MIos.Content,
 * and SetDataModel deserializes Content back into the fields. Both log exceptions, after which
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
	public partial class IosEdit : UserControl
	{
	    /// <summary>
	    /// 组件初始化
	    /// </summary>
		public IosEdit()
		{
			InitializeComponent();
		}
        /// <summary>
        /// 组件初始化
        /// </summary>
		public void InitControl(DBKey aKey,Window aOwner)
        {
            ImageItem_Image.InitControl(aKey);
            // Only the image and download URL items are initialised here, since this template has
            // no detail URL.
            HttpUrlItem_Download.InitControl(aKey,aOwner);
        }

        #region MIos

        #region EIos
        /// <summary>
        /// 获取数据模型
        /// </summary>
        /// <returns></returns>
		internal MIos GetDataModel()
        {
            try
            {
                MIos ret = new MIos();
                
                Template_Ios templateModel = new Template_Ios();
                templateModel.appname_h1 = TextBox_App.Text;
                templateModel.iosdownload_url = HttpUrlItem_Download.GetUrl();
                templateModel.pic_img = ImageItem_Image.GetImagePath();
                // Only Content is filled and no AppLibRelations are written, so a model saved from
                // this editor carries no library relation.
                ret.Content = MyJson.SerializeObject(templateModel);

                return ret;
            }
            catch (Exception ex)
            {
                // Any exception is logged and null is returned, so callers must check before using
                // the model.
                PrivonexHelper.Print.Error(Properties.Resources.String_LoadDataFial, ex);
                return null;
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="aModel"></param>
		internal void SetDataModel(MIos aModel)
        {
            try
            {
                //如果资源id为空返回
                if (aModel == null)
                    return;

                //加载模板数据
                Template_Ios templateModel = MyJson.Deserialize<Template_Ios>(aModel.Content);

                // A null templateModel makes this line throw, and the catch below logs it. Fields
                // assigned before a failing line keep their new values.
                TextBox_App.Text = templateModel.appname_h1;
                ImageItem_Image.SetImagePath(templateModel.pic_img);
                HttpUrlItem_Download.SetUrl(templateModel.iosdownload_url);
            }
            catch (Exception ex)
            {
                PrivonexHelper.Print.Error(Properties.Resources.String_LoadDataFial, ex);
            }
        }

        #endregion

        #endregion
    }
}
