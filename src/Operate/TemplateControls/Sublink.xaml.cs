/*
 * Edits four sub-links, each a display text plus a URL, stored as JSON in an MSublink's Content.
 * SetDataModel parses Content into a Template_Sublink and fills the four text boxes and URL
 * controls pair by pair. GetDataModel reads the same pairs back into a new record, trimming the
 * texts.
 */
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Pro.Common;
using Pro.PlatformShenma;
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Operate.TemplateControls.Common;
using Pro.Common.Interface;


namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// Sublink.xaml 的交互逻辑
    /// </summary>
    public partial class Sublink : UserControl
    {
        public Sublink()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the four URL controls receive the key and owner window, and the text boxes are not
        /// initialised here.
        /// </summary>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            HttpUrlItem_VisitUrl1.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl2.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl3.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl4.InitControl(aKey, aOwner);
        }
        /// <summary>
        /// A null model or null parse result returns without touching the form. An exception is
        /// logged and swallowed, so pairs filled before it keep their values.
        /// </summary>
        internal void SetDataModel(MSublink aModel)
        {
            try
            {
                if (aModel == null) return;
                var template = MyJson.Deserialize<Template_Sublink>(aModel.Content);
                if (template == null) return;

                TextBox_Sub1.Text = template.subpath_text_1;
                HttpUrlItem_VisitUrl1.SetUrl(template.subpath_url_1);
                TextBox_Sub2.Text = template.subpath_text_2;
                HttpUrlItem_VisitUrl2.SetUrl(template.subpath_url_2);
                TextBox_Sub3.Text = template.subpath_text_3;
                HttpUrlItem_VisitUrl3.SetUrl(template.subpath_url_3);
                TextBox_Sub4.Text = template.subpath_text_4;
                HttpUrlItem_VisitUrl4.SetUrl(template.subpath_url_4);
            }
            catch (Exception ex)
            {
                App.Instance.GetService<ILog>().Print.Error("获取多应用展示2.0-PC-填充界面出错", ex);
            }
        }
        /// <summary>
        /// Pairs are read in order 1 to 4 into their numbered fields. A blank text box still writes
        /// its pair, with an empty string after Trim. On any exception the error is logged and null
        /// is returned, so callers must handle null.
        /// </summary>
        public MSublink GetDataModel()
        {
            try
            {
                MSublink item = new MSublink();
                var template = new Template_Sublink();

                template.subpath_text_1 = TextBox_Sub1.Text.Trim();
                template.subpath_url_1 = HttpUrlItem_VisitUrl1.GetUrl();
                template.subpath_text_2 = TextBox_Sub2.Text.Trim();
                template.subpath_url_2 = HttpUrlItem_VisitUrl2.GetUrl();
                template.subpath_text_3 = TextBox_Sub3.Text.Trim();
                template.subpath_url_3 = HttpUrlItem_VisitUrl3.GetUrl();
                template.subpath_text_4 = TextBox_Sub4.Text.Trim();
                template.subpath_url_4 = HttpUrlItem_VisitUrl4.GetUrl();

                item.Content = MyJson.SerializeObject(template);
                return item;
            }
            catch (Exception ex)
            {
                App.Instance.GetService<ILog>().Print.Error("获取子链-界面输入数据出错", ex);
                return null;
            }
        }
    }
}
