/*
 * Builds an iOS multi-app template record from a form with a title, a show URL, a target URL and
 * three app slots, where each slot is filled either by hand or from an app picker, depending on
 * which of its tabs is selected. InitControl hands the same key and owner window to the URL inputs
 * and the manual slot controls, and only the key to the pickers. GetDataModel reads every input
 * into a Template_SeniorIosMulti and collects one AppLibRelation for each slot filled from a
 * picker. It then stores both as separate JSON strings on a new MSeniorIosMulti.
 */
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Privonex.shenmaapi.Model;
using Pro.PlatformShenma;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Editor.BLL;
using Editor.Application.Operate.TemplateControls.Common;
using Pro.Common.Interface;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorIosMultiAdd.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosMultiAdd : UserControl
    {
        public SeniorIosMultiAdd()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The manual and picker controls of every slot are initialised here, whichever tab is
        /// currently selected.
        /// </summary>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);

            SeniorIosMultiManual1.InitControl(aKey, aOwner);
            IosAuto1.InitControl(aKey);

            SeniorIosMultiManual2.InitControl(aKey, aOwner);
            IosAuto2.InitControl(aKey);

            SeniorIosMultiManual3.InitControl(aKey, aOwner);
            IosAuto3.InitControl(aKey);
        }
        /// <summary>
        /// When any step throws, the exception is logged and null is returned instead, so callers
        /// must check for null.
        /// </summary>
        public MSeniorIosMulti GetDataModel()
        {
            try
            {
                MSeniorIosMulti item = new MSeniorIosMulti();
                var template = new Template_SeniorIosMulti();
                // Only picker-filled slots add an entry here. When all three slots are filled by
                // hand, the list stays empty but is still serialised.
                var relations = new List<AppLibRelation>();

                template.title = TextBox_Title.Text.Trim();
                template.show_url = UrlItem_ShowUrl.GetUrl();
                template.target_url = HttpUrlItem_VisitUrl.GetUrl();

                // Slot 1 by hand copies the name, download URL and image path. If the tab is not
                // selected or the control returns null, these fields keep their defaults.
                if (TabItemManual1.IsSelected)
                {
                    var model = SeniorIosMultiManual1.GetDataModel();
                    if (model != null)
                    {
                        template.appname1_h1 = model.AppName;
                        template.iosdownload_url_1 = model.DownloadUrl;
                        template.pic1_img = model.ImagePath;
                    }
                }
                // This check runs after the manual one, so if both tabs of a slot reported
                // selected, the picker's values would overwrite the manual ones. A picker result
                // with no App is skipped, which leaves the slot empty and adds no relation.
                if (TabItemAuto1.IsSelected)
                {
                    var model = IosAuto1.GetDataModel();
                    if (model != null && model.App != null)
                    {
                        template.appname1_h1 = model.App.appName;
                        template.iosdownload_url_1 = model.App.downloadUrl;
                        template.pic1_img = model.App.appLogo;

                        // The index records which of the three slots (1, 2 or 3) the app fills,
                        // matching the numbered template fields. It is paired with the chosen
                        // app's id and its source id.
                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = model.App.appId;
                        relation.iosSourceId = model.AppSourceID;
                        relation.index = 1;
                        relations.Add(relation);
                    }
                }

                // Slots 2 and 3 repeat the slot 1 pattern against their own numbered fields and
                // use relation index 2 and 3.
                if (TabItemManual2.IsSelected)
                {
                    var model = SeniorIosMultiManual2.GetDataModel();
                    if (model != null)
                    {
                        template.appname2_h1 = model.AppName;
                        template.iosdownload_url_2 = model.DownloadUrl;
                        template.pic2_img = model.ImagePath;
                    }
                }
                if (TabItemAuto2.IsSelected)
                {
                    var model = IosAuto2.GetDataModel();
                    if (model != null && model.App != null)
                    {
                        template.appname2_h1 = model.App.appName;
                        template.iosdownload_url_2 = model.App.downloadUrl;
                        template.pic2_img = model.App.appLogo;

                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = model.App.appId;
                        relation.iosSourceId = model.AppSourceID;
                        relation.index = 2;
                        relations.Add(relation);
                    }
                }

                if (TabItemManual3.IsSelected)
                {
                    var model = SeniorIosMultiManual3.GetDataModel();
                    if (model != null)
                    {
                        template.appname3_h1 = model.AppName;
                        template.iosdownload_url_3 = model.DownloadUrl;
                        template.pic3_img = model.ImagePath;
                    }
                }
                if (TabItemAuto3.IsSelected)
                {
                    var model = IosAuto3.GetDataModel();
                    if (model != null && model.App != null)
                    {
                        template.appname3_h1 = model.App.appName;
                        template.iosdownload_url_3 = model.App.downloadUrl;
                        template.pic3_img = model.App.appLogo;

                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = model.App.appId;
                        relation.iosSourceId = model.AppSourceID;
                        relation.index = 3;
                        relations.Add(relation);
                    }
                }

                // Content and AppLibRelations are independent JSON strings. For example, a picker
                // in slot 1 and manual entry in slots 2 and 3 gives full Content but only one
                // relation, with index 1.
                item.Content = JsonHelper.SerializeObject(template);
                item.AppLibRelations = JsonHelper.SerializeObject(relations);
                return item;
            }
            catch (Exception ex)
            {
                App.Instance.GetService<ILog>().Print.Error("获取多应用展示2.0-IOS-手动添加-界面输入数据出错", ex);
                return null;
            }
        }
    }
}
