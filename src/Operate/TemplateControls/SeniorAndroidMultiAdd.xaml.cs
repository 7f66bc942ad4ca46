/*
 * Builds the content for a three-app Android template from a form where each app slot is filled
 * either by hand or by picking an app from a library. InitControl must run first so the URL fields
 * and the per-slot child controls receive the database key and owner window. GetDataModel then
 * reads the shared title and URLs, takes each slot from its selected manual or automatic tab, and
 * serializes the result as JSON. Library picks also produce relation records, so the saved model
 * links back to the chosen apps and channels.
 */
using Editor.Application.Operate.TemplateControls.Common;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Privonex.shenmaapi.Model;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorAndroidMultiAdd.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidMultiAdd : UserControl
    {
        public SeniorAndroidMultiAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the key to every child control; the automatic pickers take only the key, while the
        /// URL fields and manual editors also get the owner window.
        /// </summary>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);

            SeniorAndroidMultiManual1.InitControl(aKey, aOwner);
            AndroidAuto1.InitControl(aKey);

            SeniorAndroidMultiManual2.InitControl(aKey, aOwner);
            AndroidAuto2.InitControl(aKey);

            SeniorAndroidMultiManual3.InitControl(aKey, aOwner);
            AndroidAuto3.InitControl(aKey);
        }

        /// <summary>
        /// Returns null instead of throwing when any step fails, so callers must check for null
        /// before saving.
        /// </summary>
        public MSeniorAndroidMulti GetDataModel()
        {
            try
            {
                MSeniorAndroidMulti model = new MSeniorAndroidMulti();
                Template_SeniorAndroidMulti template = new Template_SeniorAndroidMulti();
                // Collects one entry per slot filled from the library; it is serialized even when
                // no slot uses the library.
                List<AppLibRelation> relations = new List<AppLibRelation>();

                template.title = TextBox_Title.Text.Trim();
                template.show_url = UrlItem_ShowUrl.GetUrl();
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();

                // Each slot checks its manual and automatic tabs with separate ifs; a slot whose
                // selected tab yields nothing (a null manual model, or a pick lacking app or
                // channel info) keeps whatever the new template holds for its fields.
                if (TabItemManual1.IsSelected)
                {
                    MSeniorAndroidMultiManual manual = SeniorAndroidMultiManual1.GetDataModel();
                    if (manual != null)
                    {
                        template.appname1_h1 = manual.AppName;
                        template.androiddownload_url_1 = manual.DownloadUrl;
                        template.pic1_img = manual.ImagePath;
                    }
                }
                if (TabItemAuto1.IsSelected)
                {
                    var app1 = AndroidAuto1.GetSelectedInfo();
                    // Both the app and its channel are needed: the name and logo come from the
                    // app, and the download URL comes from the channel.
                    if (app1.AppInfo != null && app1.AppChannelInfo != null)
                    {
                        template.appname1_h1 = app1.AppInfo.appName;
                        template.androiddownload_url_1 = app1.AppChannelInfo.channelDownUrl;
                        template.pic1_img = app1.AppInfo.appLogo;

                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = app1.AppInfo.appId;
                        relation.appSourceId = app1.AppChannelInfo.channelId;
                        // The index ties the relation to its slot number, not to its position in
                        // the list; picking from the library in slots 1 and 3 only gives two
                        // entries, with indexes 1 and 3.
                        relation.index = 1;
                        relations.Add(relation);
                    }
                }

                // Slots 2 and 3 repeat the slot 1 logic with their own controls, fields and
                // relation index.
                if (TabItemManual2.IsSelected)
                {
                    MSeniorAndroidMultiManual manual = SeniorAndroidMultiManual2.GetDataModel();
                    if (manual != null)
                    {
                        template.appname2_h1 = manual.AppName;
                        template.androiddownload_url_2 = manual.DownloadUrl;
                        template.pic2_img = manual.ImagePath;
                    }
                }
                if (TabItemAuto2.IsSelected)
                {
                    var app2 = AndroidAuto2.GetSelectedInfo();
                    if (app2.AppInfo != null && app2.AppChannelInfo != null)
                    {
                        template.appname2_h1 = app2.AppInfo.appName;
                        template.androiddownload_url_2 = app2.AppChannelInfo.channelDownUrl;
                        template.pic2_img = app2.AppInfo.appLogo;

                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = app2.AppInfo.appId;
                        relation.appSourceId = app2.AppChannelInfo.channelId;
                        relation.index = 2;
                        relations.Add(relation);
                    }
                }


                if (TabItemManual3.IsSelected)
                {
                    MSeniorAndroidMultiManual manual = SeniorAndroidMultiManual3.GetDataModel();
                    if (manual != null)
                    {
                        template.appname3_h1 = manual.AppName;
                        template.androiddownload_url_3 = manual.DownloadUrl;
                        template.pic3_img = manual.ImagePath;
                    }
                }
                if (TabItemAuto3.IsSelected)
                {
                    var app3 = AndroidAuto3.GetSelectedInfo();
                    if (app3.AppInfo != null && app3.AppChannelInfo != null)
                    {
                        template.appname3_h1 = app3.AppInfo.appName;
                        template.androiddownload_url_3 = app3.AppChannelInfo.channelDownUrl;
                        template.pic3_img = app3.AppInfo.appLogo;

                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = app3.AppInfo.appId;
                        relation.appSourceId = app3.AppChannelInfo.channelId;
                        relation.index = 3;
                        relations.Add(relation);
                    }
                }

                // Template fields and relations go into separate JSON strings on the model.
                model.Content = JsonHelper.SerializeObject(template);
                model.AppLibRelations = JsonHelper.SerializeObject(relations);
                return model;
            }
            catch (Exception e)
            {
                // The logged message reports an error while getting data; the null return is how
                // callers learn of it.
                Program.iCore.Print.Error("获取数据发生错误", e);
                return null;
            }
        }
    }
}
