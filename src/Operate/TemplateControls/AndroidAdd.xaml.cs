/*
 * Builds the Android template data model from one of two child editors: a manual entry tab and an
 * automatic tab that picks an app and a channel. InitControl hands the database key to both
 * editors. GetDataModel then reads whichever tab is selected, copies its four fields into a
 * Template_Android, and stores that as JSON in MAndroid.Content. The automatic path also stores a
 * serialized app-library relation.
 */
namespace Editor.Application.Operate.TemplateControls
{
    using Editor.Domain;
    using Editor.Domain.Common;
    using Editor.Domain.EditorDB;
    using Editor.Domain.Template.Model;
    using Jwsem.shenmaapi.Model;
    using AppLibRelation = Privonex.shenmaapi.Model.AppLibRelation;
    using System;
    using System.Collections.Generic;
    using System.Windows;

    public partial class AndroidAdd
    {
        public AndroidAdd()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// If neither tab yields data, for example the manual editor returns null or the auto
        /// selection lacks app or channel info, this returns an MAndroid with no Content. Any
        /// exception, including one from a null selection object, is logged and gives null, so
        /// callers must check both cases.
        /// </summary>
        public MAndroid GetDataModel()
        {
            try
            {
                MAndroid android = new MAndroid();
                if (this.TabItemManual.IsSelected)
                {
                    Common.MAndroidManual manual = this.AndroidManual1.GetDataModel();
                    if (manual != null)
                    {
                        Template_Android template = new Template_Android();
                        template.appname_h1 = manual.AppName;
                        template.androiddetail_url = manual.DetailUrl;
                        template.androiddownload_url = manual.DownloadUrl;
                        template.pic_img = manual.ImagePath;
                        android.Content = Pro.Common.MyJson.SerializeObject(template);
                    }
                }
                if (this.TabItemAuto.IsSelected)
                {
                    TuiguangAppChannleInfo selectedInfo = this.AndroidAuto1.GetSelectedInfo();
                    if ((selectedInfo.AppInfo != null) && (selectedInfo.AppChannelInfo != null))
                    {
                        Template_Android template = new Template_Android();
                        template.appname_h1 = selectedInfo.AppInfo.appName;
                        template.androiddetail_url = selectedInfo.AppChannelInfo.channelDetail;
                        template.androiddownload_url = selectedInfo.AppChannelInfo.channelDownUrl;
                        template.pic_img = selectedInfo.AppInfo.appLogo;
                        android.Content = JsonHelper.SerializeObject(template);
                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = selectedInfo.AppInfo.appId;
                        relation.appSourceId = selectedInfo.AppChannelInfo.channelId;
                        // The single relation always gets index 1 and is wrapped in a one-element
                        // list, so AppLibRelations holds a JSON array, not a single object.
                        relation.index = 1;
                        List<AppLibRelation> relations = new List<AppLibRelation> {
                            relation
                        };
                        android.AppLibRelations = JsonHelper.SerializeObject(relations);
                    }
                }
                return android;
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error("GetDataModel sum.", exception);
                return null;
            }
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            this.AndroidManual1.InitControl(aKey, aOwner);
            // The auto editor receives only the key; the owner window goes to the manual editor
            // alone.
            this.AndroidAuto1.InitControl(aKey);
        }
    }
}
