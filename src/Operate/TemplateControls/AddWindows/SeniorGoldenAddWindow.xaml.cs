/*
 * Provides a popup window for adding a SeniorGolden record under nodes chosen in a selection tree
 * of accounts, plans and groups. The constructor stores the key and initial parent list, and Init
 * wires the radio-button filters, buttons, load handler and a throttled text search. Once the
 * window is loaded, the tree is filled from that key and parent list. Each filter change, or a
 * pause in typing, runs ToSearch, which builds a search task for the tree. Save requires at least
 * one selected group and valid content, then builds a model from defaults plus the edited content
 * and passes it to AddCommand, whose callback closes the window.
 */
using Editor.Application.MainWindow;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Application.Command;
using Pro.ExControls.Windows;
using System.Collections.Generic;
using Editor.Domain.Error;
using Editor.Domain.Template.Model;
using Pro.Common;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorGoldenAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorGoldenAddWindow : PopupWindow
    {
        /// <summary>
        /// Key used for initializing the editor control, tree loading, searching, validation, model
        /// defaults and the add command.
        /// </summary>
        private DBKey _key = null;

        /// <summary>
        /// Starts as the parent list given to the constructor and used for the initial tree load;
        /// Save replaces it with the tree's current group selection.
        /// </summary>
        private List<long> parents = null;
        EditorSelectTreeHelper treeselector;
        public SeniorGoldenAddWindow(DBKey aKey, List<long> aParents)
        {
            this.InitializeComponent();

            _key = aKey;
            this.parents = aParents;
            this.Init();
        }

        private void Init()
        {
            try
            {
                // The tree helper is limited to Account, Plan and Group data types.
                treeselector = new EditorSelectTreeHelper(MySelectTree, new EDataType[] {EDataType.Account,EDataType.Plan,EDataType.Group });
                //搜索条件所有记录设置
                radioButton_All.IsChecked = true;
                // IsChecked is set before any Checked handler is attached, so opening the window
                // does not start a search.
                radioButton_All.Checked += RadioButton_All_Checked;
                radioButton_Empty.Checked += RadioButton_Empty_Checked;
                radioButton_Effective.Checked += RadioButton_Effective_Checked;
                radioButton_Pause.Checked += RadioButton_Pause_Checked;
                // 初始化保存按钮事件
                this.Button_Save.Click += this.Button_Save_Click;
                //初始化取消按钮事件
                this.Button_Cancel.Click += this.Button_Cancel_Click;
                this.Loaded += this.OnLoaded;

                // Prepares the embedded editor with the same key; Save later reads its data model
                // back through GetDataModel.
                MyControl.InitControl(_key, this);

                //搜索增加节流
                delayTimer = new DispatcherTimer();
                // The delay comes from EditorConfig.TextSearchDelay in milliseconds.
                delayTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                delayTimer.Tick += DelayTimer_Tick;
                // Clearing the box raises TextChanged, so clearing also leads to a delayed search.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                this.textBox_Search.TextChanged += TextBox_Search_TextChanged;

            }
            catch (Exception ex)
            {
                EditorInterface.Instance.Print.Error(ex);
            }
        }

        /// <summary>
        /// Runs at most one search per pause in typing, because the finally block stops the timer
        /// even when the search throws.
        /// </summary>
        private void DelayTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                ToSearch();
            }
            catch (Exception ex)
            {
                EditorInterface.Instance.Print.Error(ex);
            }
            finally
            {
                delayTimer.Stop();
            }
        }

        private DispatcherTimer delayTimer;
        /// <summary>
        /// 文字框搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stopping first makes the countdown start over on each keystroke. For example,
                // with a 300 ms delay and keys pressed 100 ms apart, the search runs once, 300 ms
                // after the last key.
                if (delayTimer.IsEnabled) { delayTimer.Stop(); }
                delayTimer.Start();
            }
            catch (Exception ex)
            {
                EditorInterface.Instance.Print.Error(ex);
            }

        }


        /// <summary>
        /// The trimmed name text is always part of the search. At most one extra condition is
        /// added, chosen by the checked radio button, and "All" adds none.
        /// </summary>
        private void ToSearch()
        {
            try
            {

                TreeViewSearchTask opSearch = new TreeViewSearchTask();
                opSearch.Key = _key;
                string searchString = this.textBox_Search.Text.Trim();
                opSearch.Search[TreeViewSearchType.Name] = searchString;
                if (this.radioButton_All.IsChecked == true)
                {

                }
                else if (this.radioButton_Empty.IsChecked == true)
                {
                    // The "empty" filter asks for nodes whose SeniorGolden existence status is 0.
                    opSearch.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        ExistStatus = ExistFilter.Empty,
                        Type = EDataType.SeniorGolden
                    };
                }
                else if (this.radioButton_Effective.IsChecked == true)
                {

                    // The "Effective" filter adds an online-status condition instead of an
                    // existence condition.
                    opSearch.Search[TreeViewSearchType.OnlineStatus] = Domain.CommEnum.EOnlineStatus.Effective;
                }
                else if (this.radioButton_Pause.IsChecked == true)
                {

                    opSearch.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }
                // The text box is disabled while the tree searches and is re-enabled on both the
                // success path and the error path.
                this.textBox_Search.IsEnabled = false;
                treeselector.ToSearch(opSearch);
                this.textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                EditorInterface.Instance.Print.Error(ex);
                this.textBox_Search.IsEnabled = true;
            }
        }

        /// <summary>
        /// Each radio button's Checked handler runs the search at once, without the typing delay.
        /// </summary>
        private void RadioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            ToSearch();
        }

        private void RadioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            ToSearch();
        }

        private void RadioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            ToSearch();
        }

        private void RadioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            ToSearch();
        }

        /// <summary>
        ///  新增成功后加载
        /// </summary>
        /// <param name="obj"></param>
        private void AddCallBack(List<long> obj)
        {
            try
            {
                // The list passed in by the add command is not used here; the callback only closes
                // the window through InvokeHelper.InvokeOnCheck at Normal priority.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    this.Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                EditorInterface.Instance.Print.Error(ex);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loading is deferred to the Loaded event, so the tree is filled only once the
                // window is shown.
                treeselector.ToLoad(_key, parents);
            }
            catch (Exception ex)
            {
                EditorInterface.Instance.Print.Error(ex);
            }
        }
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                EditorInterface.Instance.Print.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree's current group selection overwrites the constructor's parent list and
                // becomes the target of the add.
                this.parents = treeselector.GetSelectGroupIndex();
                if (this.parents == null || this.parents.Count == 0)
                {
                    // With no group selected, a message is shown and the window stays open, so
                    // nothing is added.
                    MessageDialog.Show("RES_Operate_Advertiser_Error_NoSelectGroup", "Tip", MessageBoxButton.OK);

                    return;
                }

                MSeniorGolden seniorGolden = this.MyControl.GetDataModel();
                // Validation works on the deserialized content, not on the MSeniorGolden wrapper.
                Template_SeniorGolden content = MyJson.Deserialize<Template_SeniorGolden>(seniorGolden.Content);

                ValidResult validResult = Bll.Validate.Template.SeniorGoldenValidate.Validate(_key, content);
                // A null result counts as passing. On an error with no message, an empty dialog
                // text is shown and the add is skipped.
                if (validResult != null && validResult.IsError)
                {
                    string info = "";
                    if (!string.IsNullOrEmpty(validResult.Message))
                    {
                        info = validResult.Message;
                    }
                    MessageDialog.Show(info);
                    return;
                }
                MSeniorGolden seniorGoldenSave = this.CreateAddModel(_key, seniorGolden);
                // The add runs asynchronously through AddCommand, and the window closes only from
                // AddCallBack.
                AddCommand.AddSeniorGolden(this._key, this.parents, seniorGoldenSave, AddCallBack);

            }
            catch (Exception ex)
            {
                EditorInterface.Instance.Print.Error(ex);
            }
        }

        //添加保存的数据
        private MSeniorGolden CreateAddModel(DBKey aKey, MSeniorGolden aSeniorGolden)
        {
            //================以下参照单个新增金字塔=================
            MSeniorGolden saveSeniorGolden = new MSeniorGolden();
            // Defaults are set first so that the copied Content and the three relation lists
            // replace them, and UpdateRepeat and UpdateBak then run on the finished model.
            try
            {
                //使用默认值初始化
                Editor.BLL.EditorDB.BSeniorGolden.SetAddDefault(aKey, saveSeniorGolden);
                //根据需求修改值================
                saveSeniorGolden.Content = aSeniorGolden.Content;
                saveSeniorGolden.AppLibRelations = aSeniorGolden.AppLibRelations;
                saveSeniorGolden.ImageLibRelations = aSeniorGolden.ImageLibRelations;
                saveSeniorGolden.PhoneLibRelations = aSeniorGolden.PhoneLibRelations;
                //----------------------------------------
                //更新关联数
                Editor.BLL.EditorDB.BSeniorGolden.UpdateRepeat(saveSeniorGolden);
                //根据需求做特殊处理
                Editor.BLL.EditorDB.BSeniorGolden.UpdateBak(saveSeniorGolden);
                //=================以上参照单个新增金字塔================
            }
            catch (Exception ex)
            {
                EditorInterface.Instance.Print.Error(ex);
                // The exception is logged and rethrown, so Save's own handler catches it and
                // AddSeniorGolden is never called.
                throw;
            }
            return saveSeniorGolden;
        }
    }
}
