/*
 * Popup window for adding a Sublink under one or more groups chosen in a tree of accounts, plans
 * and groups. The tree loads when the window is shown. A search box and four radio filters rebuild
 * the tree through DoSearch, and a DispatcherTimer debounces typing in the box. Saving reads the
 * selected groups and validates the edited content. It then builds a new model from defaults plus
 * the edited content and relations and hands it to the add command, whose completion callback
 * closes the window.
 */
using Editor.BLL.EditorDB;
using Editor.Bll.Validate.Template;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.Template.Model;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SublinkAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SublinkAddWindow : PopupWindow
    {
        /// <summary>
        /// Database key passed in; it feeds the tree, the editing control, validation, the new
        /// model's defaults and the add command.
        /// </summary>
        DBKey _Key = null;
        /// <summary>
        /// Parent group ids: first those from the caller, used to load the tree, then replaced by
        /// the tree's selection on save.
        /// </summary>
        List<long> _Parents = null;
        Editor.Application.MainWindow.EditorSelectTreeHelper _SelectTreeHelper = null;
        /// <summary>
        /// Debounce timer for the search box; it fires once per burst of typing and stops itself
        /// after each tick.
        /// </summary>
        DispatcherTimer _SearchTimer;

        #region SublinkAddWindow - 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SublinkAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            _Key = aKey;
            _Parents = aParents;
            this.InitEvent();
        }
        #endregion

        #region InitEvent() - 事件初始化
        /// <summary>
        /// 事件初始化
        /// </summary>
        private void InitEvent()
        {
            try
            {
                //0-树
                this._SelectTreeHelper = new MainWindow.EditorSelectTreeHelper(this.MySelectTree,
                    new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });

                //2-搜索
                this.radioButton_All.IsChecked = true;
                // All is checked before the Checked handlers are attached, so this initial check
                // does not run a search.
                this.radioButton_All.Checked += new RoutedEventHandler(radioButton_All_Checked);
                this.radioButton_Empty.Checked += new RoutedEventHandler(radioButton_Empty_Checked);
                this.radioButton_Effective.Checked += new RoutedEventHandler(radioButton_Effective_Checked);
                this.radioButton_Pause.Checked += new RoutedEventHandler(radioButton_Pause_Checked);

                //3-保存取消
                this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
                this.Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);
                // Tree loading waits for the Loaded event rather than running in the constructor.
                this.Loaded += new RoutedEventHandler(SublinkAddWindow_Loaded);

                //create
                this.MyControl.InitControl(_Key, this);

                //search - time
                this._SearchTimer = new DispatcherTimer();
                // TextSearchDelay is read as milliseconds; for example, a value of 500 runs a
                // search half a second after the last keystroke.
                this._SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                this._SearchTimer.Tick += new EventHandler(_SearchTimer_Tick);
                // When the box had text, clearing it raises TextChanged, so the clear button also
                // schedules a search with an empty word.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                this.textBox_Search.TextChanged += new TextChangedEventHandler(textBox_Search_TextChanged);
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region _SearchTimer_Tick() - 响应搜索定时触发搜索
        /// <summary>
        /// 响应搜索定时触发搜索节点
        /// </summary>
        void _SearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                this.DoSearch();
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes each burst of typing yield one search, even when
                // DoSearch throws.
                this._SearchTimer.Stop();
            }
        }
        #endregion

        #region textBox_Search_TextChanged() - 搜索
        /// <summary>
        /// 搜索
        /// </summary>
        void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stopping before Start restarts the countdown, so every keystroke pushes the
                // search back by the full delay; with a 500 ms delay, five characters typed 100 ms
                // apart give one search.
                if (this._SearchTimer.IsEnabled == true)
                {
                    this._SearchTimer.Stop();
                }
                this._SearchTimer.Start();
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region DoSearch() - 执行搜索
        /// <summary>
        /// 执行搜索
        /// </summary>
        private void DoSearch()
        {
            try
            {
                // A new task is built on each search from the current text and radio state.
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = this._Key;
                // The text is trimmed, so a box holding only spaces searches with an empty word.
                String searchText = this.textBox_Search.Text.Trim();
                // The word is set for every filter. The chain below adds at most one more
                // condition, taken from the first checked button in the order All, Empty,
                // Effective, Pause; All adds none.
                task.Search[TreeViewSearchType.SearchWord] = searchText;

                //全部
                if (this.radioButton_All.IsChecked == true)
                {
                }
                //空
                else if (this.radioButton_Empty.IsChecked == true)
                {
                    // Empty means groups that have no Sublink child (ExistStatus 0). The search
                    // word still applies alongside this filter.
                    task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist() { Type = EDataType.Sublink, ExistStatus = ExistFilter.Empty };
                }
                //有效
                else if (this.radioButton_Effective.IsChecked == true)
                {
                    // Effective restricts the search to items whose online status is Online.
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Online;
                }
                //暂停
                else if (this.radioButton_Pause.IsChecked == true)
                {
                    // Pause restricts the search to items marked as paused.
                    task.Search[TreeViewSearchType.Pause] = EPause.Yes;
                }
                // The box is disabled while the tree searches, so edits cannot queue another
                // search against a half-filled tree. If ToSearch throws, the catch below enables
                // the box again.
                this.textBox_Search.IsEnabled = false;
                this._SelectTreeHelper.ToSearch(task);
                this.textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
                this.textBox_Search.IsEnabled = true;
            }
        }
        #endregion

        #region radioButton_All_Checked() - 选中 - 全部
        /// <summary>
        /// 选中 - 全部
        /// </summary>
        void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            // The Checked event fires only when a button becomes checked, so each switch of filter
            // runs one immediate search without the timer delay.
            this.DoSearch();
        }
        #endregion

        #region radioButton_Effective_Checked() - 选中 - 有效
        /// <summary>
        /// 选中 - 有效
        /// </summary>
        void radioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            this.DoSearch();
        }
        #endregion

        #region radioButton_Empty_Checked() - 选中 - 空
        /// <summary>
        /// 选中 - 空
        /// </summary>
        void radioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            this.DoSearch();
        }
        #endregion

        #region radioButton_Pause_Checked() - 选中 - 暂停
        /// <summary>
        /// 选中 - 暂停
        /// </summary>
        void radioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            this.DoSearch();
        }
        #endregion

        #region AddComplete() - 添加完成
        /// <summary>
        /// 添加完成
        /// </summary>
        private void AddComplete(List<long> obj)
        {
            try
            {
                // Passed to AddCommand.AddSublink as its completion callback; Close is called
                // through InvokeOnCheck with this window as the target.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    this.Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region SublinkAddWindow_Loaded() - Loaded
        /// <summary>
        /// Loaded
        /// </summary>
        void SublinkAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads the tree for the key with the parent ids given to the constructor.
                this._SelectTreeHelper.ToLoad(this._Key, this._Parents);
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region Button_Cancel_Click() - 取消
        /// <summary>
        /// 取消
        /// </summary>
        void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region Button_Save_Click() - 保存
        /// <summary>
        /// 保存
        /// </summary>
        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The caller's parent list is replaced by the groups currently selected in the
                // tree, and the Sublink is added under these.
                this._Parents = this._SelectTreeHelper.GetSelectGroupIndex();
                // A null or empty selection shows a message and stops, so nothing is validated or
                // added.
                if (_Parents == null || _Parents.Count == 0)
                {
                    MessageDialog.Show(EStringTable.Manager.GetString(27), EStringTable.Tip.GetString(27), MessageBoxButton.OK);
                    return;
                }
                MSublink model = this.MyControl.GetDataModel();
                // The editor's Content is JSON. It is parsed into Template_Sublink only for
                // validation; the raw Content string is what gets saved.
                Template_Sublink template = MyJson.Deserialize<Template_Sublink>(model.Content);
                ValidResult result = SublinkValidate.Validate(this._Key, template);
                // A null result counts as valid, and an error without a message shows an empty
                // dialog.
                if (result != null && result.IsError == true)
                {
                    String aError = "";
                    if (String.IsNullOrEmpty(result.Message) == false)
                    {
                        aError = result.Message;
                    }
                    MessageDialog.Show(aError);
                    return;
                }
                // A fresh model is built rather than saving the editor's model, so only Content
                // and the three relation lists carry over.
                MSublink addModel = this.GetAddModel(this._Key, model);
                // AddComplete is passed as the callback, so the window stays open until the add
                // command calls it.
                Editor.Application.Command.AddCommand.AddSublink(this._Key, this._Parents, addModel, AddComplete);
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region GetAddModel() - 获取模板数据
        /// <summary>
        /// 获取模板数据
        /// </summary>
        private MSublink GetAddModel(DBKey aKey, MSublink aModel)
        {
            MSublink addModel = new MSublink();
            try
            {
                // Defaults are applied first so that the fields copied below override them.
                BSublink.SetAddDefault(aKey, addModel);
                addModel.Content = aModel.Content;
                addModel.AppLibRelations = aModel.AppLibRelations;
                addModel.ImageLibRelations = aModel.ImageLibRelations;
                addModel.PhoneLibRelations = aModel.PhoneLibRelations;
                // UpdateRepeat and UpdateBak run last, after Content and the relations are set, so
                // they see the final values.
                BSublink.UpdateRepeat(addModel);
                BSublink.UpdateBak(addModel);
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
                // The error is logged here and rethrown, so Button_Save_Click logs it a second
                // time.
                throw;
            }
            // If a step throws, the error goes on to the save, which then adds nothing.
            return addModel;
        }
        #endregion
    }
}
