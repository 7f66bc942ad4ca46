/*
 * Runs a popup where the user edits a senior detail and picks the targets it is added to, from a
 * tree of account, plan and group nodes. The tree loads once the window is shown, from the key and
 * parent ids passed to the constructor. Search text is debounced by a timer and combined with the
 * radio-button filter, and the result is handed to the tree helper. On save, the selected node ids
 * become the targets. The edited content is validated, copied into a fresh model and passed to the
 * add command, whose callback closes the window.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Editor.Bll.Validate.Template;
using Editor.Domain.CommEnum;
using Editor.Application.MainWindow;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.Template.Model;
using Pro.ExControls.Windows;
using ToolUtil = Pro.Common.Util;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorDetailAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorDetailAddWindow : PopupWindow
    {
        /// <summary>
        /// Shared key, passed to the tree load and search, the detail control, validation, defaults
        /// and the add command.
        /// </summary>
        private DBKey _Key;
        /// <summary>
        /// Holds the constructor's ids until the tree loads, then is overwritten on save by the
        /// tree's selection, which becomes the add targets.
        /// </summary>
        private List<long> _ParentIdList;

        private EditorSelectTreeHelper _SelectTreeHelper;

        /// <summary>
        /// Debounces typing so a search runs only after input pauses.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _SearchTimer;

        /// <summary>
        /// InitializeComponent must run before Initialize, which wires the named controls it
        /// creates.
        /// </summary>
        public SeniorDetailAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();

            _Key = aKey;
            _ParentIdList = aParents;
            this.Initialize();
        }

        private void Initialize()
        {
            try
            {
                // The tree offers the account's plans and groups for selection.
                _SelectTreeHelper = new EditorSelectTreeHelper(this.MySelectTree, new EDataType[]
                                                                                  {
                                                                                      EDataType.Account,
                                                                                      EDataType.Plan,
                                                                                      EDataType.Group
                                                                                  });

                // The default is set before the Checked handlers are attached, so it does not
                // start a search before the tree has loaded.
                this.radioButton_All.IsChecked = true;
                this.radioButton_All.Checked += new RoutedEventHandler(this.radioButton_Checked);
                this.radioButton_Empty.Checked += new RoutedEventHandler(this.radioButton_Checked);
                this.radioButton_Effective.Checked += new RoutedEventHandler(this.radioButton_Checked);
                this.radioButton_Pause.Checked += new RoutedEventHandler(this.radioButton_Checked);

                this.Button_Save.Click += new RoutedEventHandler(this.Button_Save_Click);
                this.Button_Cancel.Click += new RoutedEventHandler(this.Button_Cancel_Click);
                this.Loaded += new RoutedEventHandler(this.OnLoaded);

                //detail
                this.MyControl.InitControl(_Key, this);

                //search
                this._SearchTimer = new System.Windows.Threading.DispatcherTimer();
                // EditorConfig.TextSearchDelay is read as milliseconds.
                this._SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                this._SearchTimer.Tick += new EventHandler(this.TimerHandleTextSearch);
                // Clearing raises TextChanged, so it restarts the timer and later reruns the
                // search with an empty keyword.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                this.textBox_Search.TextChanged += new TextChangedEventHandler(this.textBox_Search_TextChanged);
            }
            catch (Exception e)
            {
                // A failure here is logged, and the window may stay open with only part of its
                // wiring done.
                ToolUtil.ToolLog.GetInstance().Print.Error(e);
            }
        }

        /// <summary>
        /// The finally block stops the timer, so each pause in typing yields one search even if
        /// that search throws.
        /// </summary>
        private void TimerHandleTextSearch(object obj, EventArgs e)
        {
            try
            {
                this.HandleTextSearch(this.textBox_Search.Text);
            }
            catch (Exception ex)
            {
                ToolUtil.ToolLog.GetInstance().Print.Error(ex);
            }
            finally
            {
                this._SearchTimer.Stop();
            }
        }

        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Restarting pushes the search back by a full interval on every keystroke: with a
                // 500 ms delay and keys at 0, 200 and 400 ms, the search runs at 900 ms.
                if (this._SearchTimer.IsEnabled)
                {
                    this._SearchTimer.Stop();
                }
                this._SearchTimer.Start();
            }
            catch (Exception ex)
            {
                ToolUtil.ToolLog.GetInstance().Print.Error(ex);
            }
        }

        private void HandleTextSearch(string aText)
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = this._Key;

                // The keyword is trimmed and always set, even when empty.
                string keyword = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Keyword] = keyword;

                // "All" adds no filter beyond the keyword, and the chain sets at most one extra
                // filter.
                if (this.radioButton_All.IsChecked == true)
                {

                }
                else if (this.radioButton_Empty.IsChecked == true)
                {
                    // Filters on SeniorDetail existence with the Empty status.
                    task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        Type = EDataType.SeniorDetail,
                        ExistStatus = ExistFilter.Empty
                    };
                }
                else if (this.radioButton_Effective.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Online;
                }
                else if (this.radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }


                // The box is disabled while ToSearch runs and re-enabled afterwards, and also in
                // the catch, so a failed search does not leave it locked.
                this.textBox_Search.IsEnabled = false;
                this._SelectTreeHelper.ToSearch(task);
                this.textBox_Search.IsEnabled = true;
            }
            catch (Exception e)
            {
                ToolUtil.ToolLog.GetInstance().Print.Error(e);
                this.textBox_Search.IsEnabled = true;
            }
        }

        /// <summary>
        /// Checked fires for the newly checked button, so changing the filter searches at once
        /// without the timer.
        /// </summary>
        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            this.HandleTextSearch(this.textBox_Search.Text);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loading waits for Loaded, so the tree control is ready when it is filled with
                // the key and the initial ids.
                this._SelectTreeHelper.ToLoad(this._Key, this._ParentIdList);
            }
            catch (Exception oE)
            {
                ToolUtil.ToolLog.GetInstance().Print.Error(oE);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception oE)
            {
                ToolUtil.ToolLog.GetInstance().Print.Error(oE);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null or empty selection stops the save with a prompt, leaving the window open.
                this._ParentIdList = this._SelectTreeHelper.GetSelectGroupIndex();
                if (this._ParentIdList == null || this._ParentIdList.Count == 0)
                {
                    MessageDialog.Show("请选择要保存的单元或计划。", "提示信息", MessageBoxButton.OK);
                    return;
                }

                MSeniorDetail data = this.MyControl.GetDataModel();

                //验证
                Template_SeniorDetail template = Pro.Common.MyJson.Deserialize<Template_SeniorDetail>(data.Content);
                ValidResult result = SeniorDetailValidate.Validate(this._Key, template);
                // A null result counts as a pass, and an error without a message shows an empty
                // dialog.
                if (result != null && result.IsError)
                {
                    string msg = "";
                    if (string.IsNullOrEmpty(result.Message) == false)
                    {
                        msg = result.Message;
                    }

                    MessageDialog.Show(msg);
                    return;
                }

                // The saved object is a new model with add defaults, not the control's model.
                MSeniorDetail addModel = this.CreateNew(this._Key, data);

                // The window stays open until the add command invokes OnAddComplete.
                Command.AddCommand.AddSeniorDetail(this._Key, this._ParentIdList, addModel, new Action<List<Int64>>(this.OnAddComplete));
            }
            catch (Exception oE)
            {
                ToolUtil.ToolLog.GetInstance().Print.Error(oE);
            }
        }

        private MSeniorDetail CreateNew(DBKey aKey, MSeniorDetail aModel)
        {
            MSeniorDetail addModel = new MSeniorDetail();

            try
            {
                // Defaults are applied first, so the content and the three relation properties
                // copied next are not overwritten by them. UpdateRepeat and UpdateBak run on the
                // filled model.
                Editor.BLL.EditorDB.BSeniorDetail.SetAddDefault(aKey, addModel);

                addModel.Content = aModel.Content;
                addModel.AppLibRelations = aModel.AppLibRelations;
                addModel.ImageLibRelations= aModel.ImageLibRelations;
                addModel.PhoneLibRelations = aModel.PhoneLibRelations;

                Editor.BLL.EditorDB.BSeniorDetail.UpdateRepeat(addModel);
                Editor.BLL.EditorDB.BSeniorDetail.UpdateBak(addModel);

            }
            catch (Exception oE)
            {
                ToolUtil.ToolLog.GetInstance().Print.Error(oE);
                // Rethrowing lets Button_Save_Click log the error again and skip the add command.
                throw;
            }

            return addModel;
        }

        /// <summary>
        /// The returned id list is ignored. The close goes through InvokeHelper at Normal
        /// dispatcher priority instead of calling Close directly.
        /// </summary>
        private void OnAddComplete(List<long> obj)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    this.Close();
                },
                System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception oE)
            {
                ToolUtil.ToolLog.GetInstance().Print.Error(oE);
            }
        }
    }
}
