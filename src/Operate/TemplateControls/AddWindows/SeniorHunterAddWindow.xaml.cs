/*
 * A popup for adding a SeniorHunter item to one or more groups picked in a tree of accounts, plans
 * and groups. The constructor stores the key and the preselected parents and wires the handlers,
 * and the Loaded event fills the tree with that selection. Typing restarts a debounce timer whose
 * tick calls OnSearch once, while the radio filters call OnSearch at once; either way a
 * TreeViewSearchTask is built from the text and the chosen filter. Save reads the selected groups,
 * validates the edited template, builds a fresh model copy and hands it to AddCommand with AddOk,
 * which closes the window.
 */
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.BLL.EditorDB;
using Editor.Bll.Validate.Template;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorHunterAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorHunterAddWindow : PopupWindow
    {
        #region 参数

        /// <summary>
        /// Database key shared by the tree, the edit control, the validator and the copy step.
        /// </summary>
        DBKey Key;
        /// <summary>
        /// 关联任务组
        /// </summary>
        List<long> Parents;

        /// <summary>
        /// Wraps MySelectTree limited to Account, Plan and Group nodes; used to load, search and
        /// read the selected groups.
        /// </summary>
        EditorSelectTreeHelper TreeHelper;

        /// <summary>
        /// Debounce timer for the search box; it is stopped after each tick, so one burst of typing
        /// gives one search.
        /// </summary>
        DispatcherTimer SearchTimer;

        #endregion

        #region 构造

        public SeniorHunterAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();

            Key = aKey;
            Parents = aParents;

            // Init reads named XAML controls, so it must run after InitializeComponent.
            Init();
        }

        private void Init()
        {
            try
            {
                TreeHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account,EDataType.Plan, EDataType.Group });

                //搜索
                radioButton_All.IsChecked = true;
                // The handlers are attached after radioButton_All is set as the default, so that
                // default does not start a search before the tree is loaded.
                radioButton_All.Checked += RadioAllExistCheck_Checked;
                radioButton_Empty.Checked += RadioNullCheck_Checked;
                radioButton_Effective.Checked += RadioValidCheck_Checked;
                radioButton_Pause.Checked += RadioPauseCheck_Checked;

                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                this.Loaded += SeniorHunterAddWindow_Loaded;

                // The control is bound to the key and this window here; Button_Save_Click later
                // reads the edited model back through GetDataModel.
                MyControl.InitControl(Key, this);

                SearchTimer = new DispatcherTimer();
                // The delay is read as milliseconds from EditorConfig.TextSearchDelay.
                SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                SearchTimer.Tick += Timer_Tick;
                // Clearing the box raises TextChanged, so it also schedules a fresh search.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += textBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }



        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                OnSearch();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer one-shot even if the search fails.
                SearchTimer.Stop();
            }
        }


        #endregion


        #region   搜索



        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Restarting the timer pushes the search back on each keystroke: with a 300 ms
                // delay and a key every 100 ms, the search runs 300 ms after the last key.
                if (SearchTimer.IsEnabled)
                {
                    SearchTimer.Stop();
                }

                SearchTimer.Start();

            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }


        private void OnSearch()
        {
            try
            {

                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = Key;

                // The trimmed name is always set, even when empty, so the radio filter alone can
                // drive the search.
                string searchText = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Name] = searchText;

                // The All option adds no criterion beyond the name.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // The Empty filter looks for groups whose SeniorHunter ExistStatus is 0.
                    task.Search[TreeViewSearchType.ExistStatus] = new TreeViewSearchExist()
                    {
                        Type = EDataType.SeniorHunter,
                        ExistStatus = ExistFilter.Empty
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Online;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.IsPause] = EPause.Yes;
                }

                // The box is disabled while ToSearch runs and is re-enabled in the catch as well,
                // so a failed search does not leave it locked.
                this.textBox_Search.IsEnabled = false;
                TreeHelper.ToSearch(task);
                this.textBox_Search.IsEnabled = true;

            }
            catch (Exception ex)
            {
                Log.Error(ex);
                this.textBox_Search.IsEnabled = true;
            }
        }

        /// <summary>
        /// Radio changes search at once, without the timer delay.
        /// </summary>
        private void RadioAllExistCheck_Checked(object sender, RoutedEventArgs e)
        {
            OnSearch();
        }

        private void RadioValidCheck_Checked(object sender, RoutedEventArgs e)
        {
            OnSearch();
        }

        private void RadioNullCheck_Checked(object sender, RoutedEventArgs e)
        {
            OnSearch();
        }

        private void RadioPauseCheck_Checked(object sender, RoutedEventArgs e)
        {
            OnSearch();
        }

        #endregion



        private void AddOk(List<long> obj)
        {
            try
            {
                // Closing goes through InvokeHelper.InvokeOnCheck because this method runs as the
                // callback passed to AddCommand.AddSeniorHunter.
                InvokeHelper.InvokeOnCheck(this, delegate { Close(); });
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        #region 查询信息
        /// <summary>
        /// 查询信息
        /// </summary>
        private void SeniorHunterAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading on Loaded, not in the constructor, fills the tree once the window exists and
            // marks the groups passed in as Parents.
            try
            {
                //加载之前已选中数据
                TreeHelper.ToLoad(Key, Parents);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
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
                Log.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Parents is replaced by the current tree selection; a null or empty result stops
                // the save with a prompt.
                Parents = TreeHelper.GetSelectGroupIndex();
                if (Parents == null || Parents.Count == 0)
                {
                    MessageDialog.Show("请选择分组", "操作提示");
                    return;
                }


                MSeniorHunter model = MyControl.GetDataModel();
                // The control's JSON content is parsed into a template so the rules can be checked
                // before anything is added.
                var template = Pro.Common.MyJson.Deserialize<Template_SeniorHunter>(model.Content);

                //约束判断
                var validResult = SeniorHunterValidate.Validate(Key, template);
                // A null result counts as a pass; an error with no message still shows a dialog,
                // with empty text.
                if (validResult != null && validResult.IsError)
                {
                    string msg = "";
                    if (!string.IsNullOrEmpty(validResult.Message)) { msg = validResult.Message; }
                    MessageDialog.Show(msg);
                    return;
                }

                // The add uses a new model built from the edited one rather than the control's own
                // instance.
                var dbCopy = Copy(Key, model);

                AddCommand.AddSeniorHunter(Key, Parents, dbCopy, AddOk);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Starts from the add defaults for the key, copies the content and the three library
        /// relations, and only then runs UpdateRepeat and UpdateBak, since both work on the copied
        /// content.
        /// </summary>
        private MSeniorHunter Copy(DBKey aDBKey, MSeniorHunter mData)
        {
            MSeniorHunter item = new MSeniorHunter();
            try
            {
                BSeniorHunter.SetAddDefault(aDBKey, item);
                //复制内容
                item.Content = mData.Content;
                item.AppLibRelations = mData.AppLibRelations;
                item.ImageLibRelations = mData.ImageLibRelations;
                item.PhoneLibRelations = mData.PhoneLibRelations;

                //格式化
                BSeniorHunter.UpdateRepeat(item);
                //生成物料库
                BSeniorHunter.UpdateBak(item);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // Rethrowing makes Button_Save_Click log the error and skip the add.
                throw;
            }
            return item;
        }





        #endregion
    }
}
