/*
 * Implements a popup window for adding a SeniorIos record under one or more chosen groups. The
 * constructor stores the database key and the starting group ids, and Init wires the selection
 * tree, filter radio buttons, buttons and a debounce timer. On Loaded the tree is filled from
 * those ids. Typing in the search box and changing the filter both lead to Search, which rebuilds
 * a TreeViewSearchTask for the tree helper. Save reads the selected groups, validates the edited
 * template, builds a new model and hands it to AddCommand, whose completion callback closes the
 * window.
 */
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.Bll.Validate.Template;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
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
    ///     SeniorIosAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosAddWindow : PopupWindow
    {
        /// <summary>
        /// Database key from the constructor; it is used for control setup, tree loading,
        /// searching, validation and building the model.
        /// </summary>
        DBKey dbkey;
        /// <summary>
        /// Holds the constructor's group ids until the tree loads, then is replaced on Save by the
        /// groups selected in the tree.
        /// </summary>
        List<long> parents;
        EditorSelectTreeHelper helper;
        /// <summary>
        /// Debounce timer: each text change restarts it, and its Tick runs one search and then
        /// stops it.
        /// </summary>
        DispatcherTimer _timer;

        /// <summary>
        ///     构造
        /// </summary>
        /// <param name="aKey">数据库类型</param>
        /// <param name="aParents">选中的分组ID</param>
        public SeniorIosAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            this.dbkey = aKey;
            parents = aParents;

            Init();
        }

        private void Init()
        {
            try
            {
                helper = new EditorSelectTreeHelper(MySelectTree, new EDataType[]
                {
                    EDataType.Account,
                    EDataType.Plan,
                    EDataType.Group
                });
                // Set before the Checked handlers are attached, so opening the window does not
                // start a search.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += RadioButton_All_Checked;
                radioButton_Empty.Checked += RadioButton_Empty_Checked;
                radioButton_Effective.Checked += RadioButton_Effective_Checked;
                radioButton_Pause.Checked += RadioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                Loaded += SeniorIosAddWindow_Loaded;
                // MyControl is the editor whose model Save later reads through GetDataModel.
                MyControl.InitControl(dbkey, this);
                _timer = new DispatcherTimer();
                // The interval is EditorConfig.TextSearchDelay milliseconds; with 300, keystrokes
                // at 0, 100 and 200 ms give a single search at 500 ms.
                _timer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                _timer.Tick += Timer_Tick;
                // Clearing the text raises TextChanged, so an empty-name search follows through
                // the timer.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += TextBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                AppLogger.Current().Print.Error(ex);
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                Search();
            }
            catch (Exception ex)
            {
                AppLogger.Current().Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes each burst of typing produce only one search, even
                // when Search throws.
                _timer.Stop();
            }
        }

        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stopping first restarts the countdown, so the search waits for a pause in
                // typing.
                if (_timer.IsEnabled) _timer.Stop();
                _timer.Start();
            }
            catch (Exception ex)
            {
                AppLogger.Current().Print.Error(ex);
            }
        }

        private void Search()
        {
            try
            {
                // Each call builds a new task from the current text and radio state; the name
                // filter is always set, even when it is empty.
                var task = new TreeViewSearchTask();
                task.Key = dbkey;
                var search = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Name] = search;
                // "All" adds no filter besides the name.
                if (radioButton_All.IsChecked == true) { }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // "Empty" keeps entries whose SeniorIos existence status is 0.
                    task.Search[TreeViewSearchType.TemplateExist] = new TreeViewSearchExist
                    {
                        ExistStatus = ExistFilter.Empty,
                        Type = EDataType.SeniorIos
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    // "Effective" limits the tree to items whose online status is Online.
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Online;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    // "Pause" limits the tree to items marked as paused.
                    task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }
                // The search box is disabled while the tree search runs and re-enabled afterwards;
                // if ToSearch throws, the catch below logs the error and enables the box again.
                textBox_Search.IsEnabled = false;
                helper.ToSearch(task);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                AppLogger.Current().Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }
        }

        /// <summary>
        /// Checked fires only when a button becomes selected, so a filter change searches at once,
        /// without the timer delay.
        /// </summary>
        void RadioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            Search();
        }

        void RadioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            Search();
        }

        void RadioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            Search();
        }

        void RadioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Completion callback passed to AddCommand.AddSeniorIos; the window is closed through
        /// InvokeHelper so Close runs on the dispatcher whichever thread invokes the callback.
        /// </summary>
        private void OnAddComplete(List<long> obj)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(
                this,
                () =>
                {
                    Close();
                },
                DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                AppLogger.Current().Print.Error(ex);
            }
        }

        void SeniorIosAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs on Loaded, not in the constructor, and fills the tree using the groups
                // passed when the window was created.
                helper.ToLoad(dbkey, parents);
            }
            catch (Exception ex)
            {
                AppLogger.Current().Print.Error(ex);
            }
        }

        void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                AppLogger.Current().Print.Error(ex);
            }
        }

        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty or null selection stops the save with a warning and leaves the window
                // open.
                parents = helper.GetSelectGroupIndex();
                if (null == parents || parents.Count == 0)
                {
                    MessageDialog.Show("请选择一个资源分组！", "警告", MessageBoxButton.OK);
                    return;
                }
                var dataModel = MyControl.GetDataModel();
                // The content JSON is deserialized only so it can be validated; the saved model
                // later copies the raw content string.
                var template = MyJson.Deserialize<Template_SeniorIos>(dataModel.Content);
                var result = SeniorIosValidate.Validate(dbkey, template);
                // A null result counts as valid; when there is an error without a message, an
                // empty dialog is shown.
                if (null != result && result.IsError)
                {
                    var txt = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        txt = result.Message;
                    }
                    MessageDialog.Show(txt);
                    return;
                }
                var newModel = ToAddModel(dbkey, dataModel);
                // The window stays open until AddCommand calls OnAddComplete, which then closes
                // it.
                AddCommand.AddSeniorIos(dbkey, parents, newModel, OnAddComplete);
            }
            catch (Exception ex)
            {
                AppLogger.Current().Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds a fresh model instead of saving the control's own: add defaults come first, then
        /// the user's content and library relations are copied over, and duplicate and backup
        /// fields are computed last from the completed model. If any step throws, the error is
        /// logged and goes on to the save, which then adds nothing.
        /// </summary>
        private MSeniorIos ToAddModel(DBKey aKey, MSeniorIos aDataModel)
        {
            var model = new MSeniorIos();
            try
            {
                Editor.BLL.EditorDB.BSeniorIos.SetAddDefault(aKey, model);
                model.Content = aDataModel.Content;
                model.AppLibRelations = aDataModel.AppLibRelations;
                model.ImageLibRelations = aDataModel.ImageLibRelations;
                model.PhoneLibRelations = aDataModel.PhoneLibRelations;
                Editor.BLL.EditorDB.BSeniorIos.UpdateRepeat(model);
                Editor.BLL.EditorDB.BSeniorIos.UpdateBak(model);
            }
            catch (Exception ex)
            {
                AppLogger.Current().Print.Error(ex);
                // The rethrow sends the exception to Button_Save_Click, where it is logged a
                // second time and AddSeniorIos is not called.
                throw;
            }
            return model;
        }
    }
}
