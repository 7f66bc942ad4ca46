/*
 * A WPF user control lets the user pick a logo from a library list and shows a preview of it.
 * InitControl stores the key and owner, sets up the combo box to show each CommonControlItem's
 * Text and select by its Value, wires the handlers and fills the list through LoadLibRelation. The
 * refresh button disables the controls and queues LoadResourceThread on the thread pool, which
 * calls LibRelationFactory.Load, rebuilds the list through InvokeHelper.Invoke and re-enables the
 * controls in its finally block. GetDataModel saves the chosen logo URL as Content plus one
 * ImageLibRelation that carries the logo id. SetDataModel restores the preview and reselects the
 * matching list item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Editor.Domain.Template.Model;
using Pro.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.EditorModel.Page;
using Editor.BLL.Factory;
using Privonex.shenmaapi.Model;
using System.Windows.Media.Imaging;

namespace Editor.Application.Operate.TemplateControls
{
	public partial class Highlight : UserControl
	{
        /// <summary>
        /// Passed to LibRelationFactory both when loading resources and when reading the logo list;
        /// it is set by InitControl and stays null until then.
        /// </summary>
        DBKey DBKey;
        Window Owner;

        /// <summary>
        /// 组件初始化
        /// </summary>
		public Highlight()
		{
			InitializeComponent();
		}
        /// <summary>
        /// 组件初始化
        /// </summary>
		public void InitControl(DBKey aKey, Window aOwner)
        {
            DBKey = aKey;
            Owner = aOwner;

            #region Image

            // Each item is a CommonControlItem, so SelectedValue becomes the wrapped LogoLibItem
            // and the list shows its Text, which holds the logo name.
            ComboBox_Image.SelectedValuePath = "Value";
            ComboBox_Image.DisplayMemberPath = "Text";
            // The handler is attached before LoadLibRelation runs, so the SelectedIndex = 0 set in
            // LoadLibData already fires it and previews the first logo.
            ComboBox_Image.SelectionChanged += ComboBox_Image_SelectionChanged;
            #endregion

            Button_Refresh.Click += Button_Refresh_Click;
            LoadLibRelation();
        }

        #region Image
        /// <summary>
        /// Image选项框变化
        /// </summary>
		private void ComboBox_Image_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedItem is null while LoadLibData clears the list, and in that case the
                // preview keeps its previous image.
                if (ComboBox_Image.SelectedItem != null)
                {
                    // The cast relies on every item being a CommonControlItem that wraps a
                    // LogoLibItem, as LoadLibData builds them. Any other item makes this throw,
                    // and the catch logs it.
                    LogoLibItem logoItem = (ComboBox_Image.SelectedItem as CommonControlItem).Value as LogoLibItem;
                    // A logoUrl that is not an absolute URI shows no preview.
                    Image_Logo.Source = Uri.TryCreate(logoItem.logoUrl, UriKind.Absolute, out Uri aLogo) ? new BitmapImage(aLogo) : null;
                }
            }
            catch (Exception ex)
            {
                PrivonexHelper.Print.Error(Properties.Resources.String_ValueChangeFial, ex);
            }
        }

        #endregion


        /// <summary>
        /// 刷新资源列表
        /// </summary>
		private void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both controls stay disabled during the download, so the user can neither pick a
                // logo nor start a second refresh. LoadLibUI turns them back on.
                ComboBox_Image.IsEnabled = false;
                Button_Refresh.IsEnabled = false;
                Button_Refresh.Content = Properties.Resources.String_Downloading;

                // The loading runs on a pool thread so the window stays responsive, and
                // LoadResourceThread sends its UI changes back through InvokeHelper.
                ThreadPool.QueueUserWorkItem(LoadResourceThread);
            }
            catch (Exception ex)
            {
                PrivonexHelper.Print.Error(Properties.Resources.String_RefreshResourcesFial, ex);
            }
        }

        /// <summary>
        /// 加载所有的资源关系
        /// </summary>
        void LoadLibRelation()
        {
            // Called from both InitControl and LoadResourceThread, so the list rebuild goes
            // through InvokeHelper.Invoke against the combo box instead of touching it directly.
            InvokeHelper.Invoke(ComboBox_Image, LoadLibData);
        }

        /// <summary>
        /// 加载资源后刷新UI
        /// </summary>
        void LoadLibUI()
        {
            // Reached from the finally block of LoadResourceThread, so the controls come back on
            // and the button label resets even when loading failed.
            InvokeHelper.Invoke(Button_Refresh, () => {
                ComboBox_Image.IsEnabled = true;
                Button_Refresh.IsEnabled = true;
                Button_Refresh.Content = Properties.Resources.String_RefreshData;
            });
        }
        #region MHighlight

        /// <summary>
        /// 获取数据模型
        /// </summary>
        /// <returns></returns>
		internal MHighlight GetDataModel()
        {
            try
            {
                // With no logo selected there is nothing to save. The null returned here looks the
                // same to callers as the null returned after a logged exception.
                if (ComboBox_Image.SelectedItem == null)
                    return null;

                MHighlight ret = new MHighlight();
                LogoLibItem image = (ComboBox_Image.SelectedItem as CommonControlItem).Value as LogoLibItem;
                Template_Highlight templateModel = new Template_Highlight();
                // Content holds only logo_img, which is the selected logo's URL.
                templateModel.logo_img = image.logoUrl;
                ret.Content = MyJson.SerializeObject(templateModel);

                #region 素材资源
                ImageLibRelation relation = new ImageLibRelation();
                // The single relation uses the fixed values 1 for indexInMaterial and libType, and
                // libId ties it to the logo's logoId. SetDataModel later matches
                // relations[0].libId against logoId to reselect the item.
                relation.indexInMaterial = 1;
                relation.libId = image.logoId;
                relation.libType = 1;
                List<ImageLibRelation> relations = new List<ImageLibRelation>() { relation };

                // The relation list is stored as a JSON array with exactly one element, separately
                // from Content.
                ret.ImageLibRelations = JsonHelper.SerializeObject(relations);
                #endregion

                return ret;
            }
            catch (Exception ex)
            {
                PrivonexHelper.Print.Error(Properties.Resources.String_LoadDataFial, ex);
                return null;
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="aModel"></param>
		internal void SetDataModel(MHighlight aModel)
        {
            //如果资源id为空返回
            if (aModel == null) return;
            try
            {
                Template_Highlight templateModel = MyJson.Deserialize<Template_Highlight>(aModel.Content);
                // The preview comes from the saved URL, not from the list, so the saved logo is
                // still shown if it is no longer among the loaded items.
                Image_Logo.Source = Uri.TryCreate(templateModel.logo_img, UriKind.Absolute, out Uri aLogo) ? new BitmapImage(aLogo) : null;

                #region 选中素材资源
                //素材资源
                List<ImageLibRelation> relations = MyJson.Deserialize<List<ImageLibRelation>>(aModel.ImageLibRelations);
                // Only the first relation is used. A missing or empty list leaves the current
                // selection unchanged.
                if (relations != null && relations.Count>0)
                {
                    ImageLibRelation logoLibRelation = relations[0];
                    // If the list has not been loaded yet, nothing is selected. When a match is
                    // selected, SelectionChanged fires and replaces the preview with that item's
                    // logoUrl.
                    if (ComboBox_Image.ItemsSource != null)
                    {
                        // A linear scan compares each logoId with libId, and the first match wins.
                        // With no match the selection set by LoadLibData stays, usually the first
                        // item.
                        foreach (var item in ComboBox_Image.Items)
                        {
                            if (((item as CommonControlItem).Value as LogoLibItem).logoId == logoLibRelation.libId)
                            {
                                ComboBox_Image.SelectedItem = item;
                                break;
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                PrivonexHelper.Print.Error(Properties.Resources.String_LoadDataFial, ex);
            }
        }

        #endregion

        #region 数据加载线程
        /// <summary>
        /// 资源下载线程
        /// </summary>
        /// <param name="aState"></param>
        void LoadResourceThread(object aState)
        {
            // LibRelationFactory.Load runs off the UI thread, and the list is then rebuilt from
            // what GetLogoRelation returns.
            try
            {
                //加载资源
                LibRelationFactory.Load(DBKey);
                //加载数据
                LoadLibRelation();
            }
            catch (Exception ex)
            {
                // Errors here are logged without a resource message, and the finally block still
                // re-enables the controls.
                PrivonexHelper.Print.Error(ex );
            }
            finally
            {
                //加载资源后刷新UI
                LoadLibUI();
            }
        }

        #endregion

        #region 数据加载
        /// <summary>
        /// 加载Logo资源关系
        /// </summary>
        void LoadLibData()
        {
            try
            {
                #region Image
                //切换Image
                List<LogoLibItem> data = LibRelationFactory.GetLogoRelation(DBKey);
                // The list and selection are cleared first, so a null result leaves an empty list
                // instead of stale logos.
                ComboBox_Image.ItemsSource = null;
                ComboBox_Image.SelectedIndex = -1;
                if (data != null)
                {
                    // Each LogoLibItem is wrapped with its name as Text and the item itself as
                    // Value, which matches the member paths set in InitControl.
                    ObservableCollection<CommonControlItem> items = new ObservableCollection<CommonControlItem>();
                    foreach (LogoLibItem item in data)
                    {
                        CommonControlItem comboItem = new CommonControlItem();
                        comboItem.Text = item.logoName;
                        comboItem.Value = item;
                        items.Add(comboItem);
                    }
                    ComboBox_Image.ItemsSource = items;
                    // Selecting the first entry fires SelectionChanged, which shows that logo's
                    // preview.
                    ComboBox_Image.SelectedIndex = 0;
                }
                #endregion
            }
            catch (Exception ex)
            {
                PrivonexHelper.Print.Error(Properties.Resources.String_LoadResourceFial, ex);
            }
        }
        #endregion
    }
}
