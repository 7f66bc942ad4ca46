/*
 * A popup dialog that lets the user pick target groups in a tree of accounts, plans and groups,
 * then add a new SeniorAndroid record under them. The constructor wires the radio buttons, search
 * box and buttons and initializes the embedded edit control, and the tree is filled once the
 * window has loaded. Typing restarts a delay timer whose tick runs one filtered tree search, and
 * checking any radio button runs the same search at once. Save reads the selected groups,
 * validates the template parsed from the control's JSON content, builds a new database model and
 * hands it to the add command, whose callback closes the window.
 */
using Editor.Application.MainWindow;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using Microsoft.Win32;
using Pro.Common;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Bll.Validate.Template;
using Editor.Domain.Error;
using Privonex.Platform.Logging;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// Interaction logic for SeniorAndroidAddWindow.xaml
    /// </summary>
    public partial class SeniorAndroidAddWindow : PopupWindow
    {
        /// <summary>
        /// Database key shared by the edit control, tree load, search task, validation, model
        /// defaults and the add command.
        /// </summary>
        DBKey key;
        /// <summary>
        /// Ids from the caller used for the first tree load; Save replaces them with the currently
        /// selected group ids.
        /// </summary>
        List<long> parents;
        EditorSelectTreeHelper treeHelper;

        public SeniorAndroidAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            this.key = aKey;
            this.parents = aParents;

            InitEvent();
        }

        private void InitEvent()
        {
            try
            {
                // The tree shows only account, plan and group nodes.
                treeHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });

                // The initial check is set before the Checked handlers are attached, so it does
                // not start a search before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += RadioButton_AllChecked;
                radioButton_Empty.Checked += RadioButton_EmptyChecked;
                radioButton_Effective.Checked += RadioButton_EffectiveChecked;
                radioButton_Pause.Checked += RadioButton_PauseChecked;

                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                this.Loaded += SeniorAndroidAddWindow_Loaded;
                MyControl.InitControl(key, this);

                //搜索框搜索延迟设置
                _textDelayTimer = new System.Windows.Threading.DispatcherTimer();
                // Interval in milliseconds from configuration; with a value of 300, the search
                // runs 300 ms after the last keystroke.
                _textDelayTimer.Interval = new TimeSpan(0, 0, 0, 0, Editor.Domain.Config.EditorConfig.TextSearchDelay);
                _textDelayTimer.Tick += _textDelayTimer_Tick;

                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += TextBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat(ex.ToString());
            }
        }

        System.Windows.Threading.DispatcherTimer _textDelayTimer;

        void _textDelayTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                OnTextSearch();
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat(ex.ToString());
            }
            finally
            {
                // Stopping in finally makes each pause in typing give exactly one search, even
                // when the search throws.
                _textDelayTimer.Stop();
            }
        }

        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stop then Start restarts the countdown, so five keystrokes 100 ms apart with a
                // 300 ms delay give one search, 300 ms after the fifth.
                if (_textDelayTimer.IsEnabled)
                {
                    _textDelayTimer.Stop();
                }
                _textDelayTimer.Start();
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat(ex.ToString());
            }
        }


        /// <summary>
        /// 文本框搜索
        /// </summary>
        private void OnTextSearch()
        {
            try
            {
                TreeViewSearchTask aSearchTask = new TreeViewSearchTask();
                aSearchTask.Key = key;
                string searchText = textBox_Search.Text.Trim();
                // Trimming means surrounding spaces do not change the match; an empty box still
                // sets an empty word filter.
                aSearchTask.Search[TreeViewSearchType.Word] = searchText;
                // "All" adds no status filter. Only the search text set above narrows the
                // tree.
                if (radioButton_All.IsChecked == true)
                {

                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    //空子节点
                    aSearchTask.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist { ExistStatus = ExistFilter.Empty, Type = EDataType.SeniorAndroid };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    //生效
                    aSearchTask.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    //暂停
                    aSearchTask.Search[TreeViewSearchType.IsPause] = EPause.Yes;
                }
                // The box is locked while the tree searches so no new text arrives mid-search; it
                // is unlocked on success and in the catch, so a failed search never leaves it
                // disabled.
                textBox_Search.IsEnabled = false;

                treeHelper.ToSearch(aSearchTask);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat(ex.ToString());
                textBox_Search.IsEnabled = true;
            }
        }

        /// <summary>
        /// Checked fires only for the button that becomes checked, so switching filters runs one
        /// search with the newly chosen filter.
        /// </summary>
        private void RadioButton_AllChecked(object sender, RoutedEventArgs e)
        {
            OnTextSearch();
        }

        private void RadioButton_EffectiveChecked(object sender, RoutedEventArgs e)
        {
            OnTextSearch();
        }

        private void RadioButton_EmptyChecked(object sender, RoutedEventArgs e)
        {
            OnTextSearch();
        }

        private void RadioButton_PauseChecked(object sender, RoutedEventArgs e)
        {
            OnTextSearch();
        }

        /// <summary>
        /// Completion callback for the add command; it closes the window through InvokeHelper at
        /// Normal dispatcher priority instead of calling Close directly.
        /// </summary>
        private void AddCallBack(List<long> obj)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    this.Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat(ex.ToString());
            }
        }

        private void SeniorAndroidAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads the tree with the caller's key and parent ids once the window's controls
                // are loaded.
                treeHelper.ToLoad(key, parents);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat(ex.ToString());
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
                Logger.ErrorFormat(ex.ToString());
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null or empty selection shows a prompt and returns, leaving the window open so
                // the user can pick a group.
                this.parents = treeHelper.GetSelectGroupIndex();
                if (parents == null || parents.Count == 0)
                {
                    MessageDialog.Show("Please select a group.", "Prompt", MessageBoxButton.OK);
                    return;
                }
                MSeniorAndroid model = MyControl.GetDataModel();
                // The template is parsed only for validation; the raw JSON content is what gets
                // copied into the saved model.
                Template_SeniorAndroid template = MyJson.Deserialize<Template_SeniorAndroid>(model.Content);

                ValidResult validResult = SeniorAndroidValidate.Validate(key, template);
                // A null result counts as valid; an error with no message still shows a dialog,
                // with empty text.
                if (validResult != null && validResult.IsError)
                {
                    string message = "";
                    if (!string.IsNullOrEmpty(validResult.Message))
                    {
                        message = validResult.Message;
                    }
                    MessageDialog.Show(message);
                    return;
                }
                var dbModel = GetDBModel(key, model);

                // The window stays open here; it closes only when the command invokes AddCallBack.
                Editor.Application.Command.AddCommand.AddSeniorAndroid(key, parents, dbModel, AddCallBack);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat(ex.ToString());
            }
        }

        /// <summary>
        /// Starts from a blank model, applies the add defaults for the key, then copies the content
        /// and the app, image and phone library relations from the edited model. UpdateRepeat and
        /// UpdateBak run last so they see the copied values.
        /// </summary>
        private MSeniorAndroid GetDBModel(DBKey key, MSeniorAndroid model)
        {
            MSeniorAndroid dbModel = new MSeniorAndroid();
            try
            {
                Editor.BLL.EditorDB.BSeniorAndroid.SetAddDefault(key, dbModel);

                dbModel.Content = model.Content;
                dbModel.AppLibRelations = model.AppLibRelations;
                dbModel.ImageLibRelations = model.ImageLibRelations;
                dbModel.PhoneLibRelations = model.PhoneLibRelations;
                Editor.BLL.EditorDB.BSeniorAndroid.UpdateRepeat(dbModel);
                Editor.BLL.EditorDB.BSeniorAndroid.UpdateBak(dbModel);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat(ex.ToString());
                // Logged, then rethrown so the save's own catch sees the failure.
                throw;
            }
            // If any step above throws, the error goes on to the save, which then adds nothing.
            return dbModel;
        }
    }
}
