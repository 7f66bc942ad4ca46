/*
 * Lets the user add one senior CSS item under groups picked in a tree of accounts, plans and
 * groups, which the window loads once it is shown and filters as the user types or changes the
 * radio buttons. Typing restarts a timer so that a search runs only once input pauses, and each
 * search rebuilds a task from the current text and radio choice. Saving takes the checked groups
 * and the edited model from MyControl. It validates the content, builds a fresh model and passes
 * it to the add command, whose callback closes the window.
 */
using Editor.Domain;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Editor.Application.MainWindow;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System.Windows.Threading;
using Editor.Domain.Config;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorCssAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorCssAddWindow : PopupWindow
    {
        /// <summary>
        /// Database key used for the editor control, every search task, validation, the tree load
        /// and the add.
        /// </summary>
        private DBKey key;
        /// <summary>
        /// Starts as the parents passed to the constructor, which are used for the first tree load,
        /// and is replaced by the tree selection when saving.
        /// </summary>
        private List<long> parentIDs;
        private EditorSelectTreeHelper MyTreeHelper;
        /// <summary>
        /// Debounce timer: each keystroke restarts it, and it fires a search once TextSearchDelay
        /// passes with no further typing.
        /// </summary>
        private DispatcherTimer SearchTimer;
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aParents"></param>
        public SeniorCssAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            this.key = aKey;
            this.parentIDs = aParents;
            Init();
        }

        private void Init()
        {
            try
            {
                MyTreeHelper = new EditorSelectTreeHelper(MySelectTree, Editor.Domain.CommEnum.EDataType.Account, Editor.Domain.CommEnum.EDataType.Plan, Editor.Domain.CommEnum.EDataType.Group);
                //绑定树状图、搜索按钮
                radioButton_All.IsChecked = true;
                // The All button is checked before the handlers are attached, so setting it does
                // not start a search during construction.
                radioButton_All.Checked += radioButton_All_Checked;
                radioButton_Empty.Checked += radioButton_Empty_Checked;
                radioButton_Effective.Checked += radioButton_Effective_Checked;
                radioButton_Pause.Checked += radioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                this.Loaded += SeniorCssAddWindow_Loaded;
                // MyControl must be initialised here with the key before Button_Save_Click can
                // read its data model.
                MyControl.InitControl(key, this);
                SearchTimer = new DispatcherTimer();
                // TextSearchDelay is used as milliseconds, since it fills the millisecond slot of
                // the TimeSpan.
                SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                SearchTimer.Tick += SearchTimer_Tick;
                // Clearing the box raises TextChanged, so an empty-text search follows after the
                // delay.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += textBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogUtil.Print.Error(ex);
            }
        }

        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                ToSearch();
            }
            catch (Exception ex)
            {
                LogUtil.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer fire once per pause, even when the search
                // throws.
                SearchTimer.Stop();
            }
        }

        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stop then Start resets the countdown, so typing two letters within the delay
                // gives one search after the second letter.
                if (SearchTimer.IsEnabled)
                {
                    SearchTimer.Stop();
                }
                SearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogUtil.Print.Error(ex);
            }
        }
        private void ToSearch()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = key;
                var text = textBox_Search.Text.Trim();
                // The trimmed text is always set, so a search with only whitespace sends an empty
                // string.
                task.Search[TreeViewSearchType.Text] = text;
                // All adds no filter beyond the text. The other buttons each add exactly one
                // status filter, and only the first checked button in this order counts.
                if (radioButton_All.IsChecked == true)
                {

                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // Matches nodes that have no SeniorCss child.
                    task.Search[TreeViewSearchType.ExistChild] = new TreeViewSearchExist()
                    {
                        ExistStatus = ExistFilter.Empty,
                        Type = EDataType.SeniorCss
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.已上线;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.PauseStatus] = EPause.Yes;
                }
                // The box is disabled for the duration of the call, and the catch below enables it
                // again so a failed search does not leave it locked.
                textBox_Search.IsEnabled = false;
                //搜索
                MyTreeHelper.ToSearch(task);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                LogUtil.Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }
        }

        private void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            // Checked is raised only when a button becomes checked, so each change of choice runs
            // one immediate search without the timer.
            ToSearch();
        }

        private void radioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            ToSearch();
        }

        private void radioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            ToSearch();
        }

        private void radioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            ToSearch();
        }
        /// <summary>
        /// 添加后回调
        /// </summary>
        /// <param name="obj"></param>
        private void OnAddComplete(List<long> obj)
        {
            try
            {
                // The list argument is not used, and Close runs through InvokeOnCheck at Normal
                // dispatcher priority.
                this.InvokeOnCheck(() =>
                {
                    Close();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogUtil.Print.Error(ex);
            }
        }

        private void SeniorCssAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads the tree only after the window is loaded, using the constructor's key and
                // parent IDs.
                MyTreeHelper.ToLoad(key, parentIDs);
            }
            catch (Exception ex)
            {
                LogUtil.Print.Error(ex);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                LogUtil.Print.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null or empty selection shows a prompt and keeps the window open without
                // adding anything.
                parentIDs = MyTreeHelper.GetSelectGroupIndex();
                if (parentIDs == null || parentIDs.Count == 0)
                {
                    MessageDialog.Show("请选择生成位置！", "提示", MessageBoxButton.OK);
                    return;
                }
                var model = MyControl.GetDataModel();
                var content = Pro.Common.MyJson.Deserialize<Editor.Domain.Template.Model.Template_SeniorCss>(model.Content);
                var valid = Editor.Bll.Validate.Template.SeniorCssValidate.Validate(key, content);
                // A null result counts as valid. An error with no message shows an empty dialog.
                if (valid != null && valid.IsError)
                {
                    string msg = "";
                    if (!string.IsNullOrEmpty(valid.Message))
                    {
                        msg = valid.Message;
                    }
                    MessageDialog.Show(msg);
                    return;
                }
                var addModel = BuildModel(key, model);
                // OnAddComplete is passed as the callback that closes the window once the elements are
                // added; the window stays open if the add never calls back.
                Editor.Application.Command.AddCommand.AddSeniorCss(key, parentIDs, addModel, OnAddComplete);
            }
            catch (Exception ex)
            {
                Editor.Domain.LogUtil.Print.Error(ex);
            }
        }
        /// <summary>
        /// 生成模型
        /// </summary>
        /// <param name="key"></param>
        /// <param name="aModel"></param>
        /// <returns></returns>
        private Domain.EditorDB.MSeniorCss BuildModel(Editor.Domain.Common.DBKey key, Editor.Domain.EditorDB.MSeniorCss aModel)
        {
            // If a step below throws, the error is logged and goes on to the save, which then
            // adds nothing.
            var addModel = new Domain.EditorDB.MSeniorCss();
            try
            {
                // The fields copied below are set after SetAddDefault, so they take the place of
                // any value it gives them.
                BLL.EditorDB.BSeniorCss.SetAddDefault(key, addModel);
                addModel.Content = aModel.Content;
                addModel.AppLibRelations = aModel.AppLibRelations;
                addModel.ImageLibRelations = aModel.ImageLibRelations;
                addModel.PhoneLibRelations = aModel.PhoneLibRelations;
                // UpdateRepeat and UpdateBak run last, once the content and relations are on the
                // new model.
                BLL.EditorDB.BSeniorCss.UpdateRepeat(addModel);
                BLL.EditorDB.BSeniorCss.UpdateBak(addModel);
            }
            catch (Exception ex)
            {
                LogUtil.Print.Error(ex);
                // The rethrow sends the exception to Button_Save_Click's catch, which logs it a
                // second time, so AddSeniorCss is not called and the window stays open.
                throw;
            }
            return addModel;
        }
    }
}
