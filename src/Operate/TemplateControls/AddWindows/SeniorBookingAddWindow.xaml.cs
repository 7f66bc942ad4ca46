/*
 * Provides a popup for adding a senior booking under one or more groups picked in a tree. The
 * constructor stores the database key and parent ids, builds a tree helper for account, plan and
 * group data, and wires the radio filters, a delayed text search and the embedded editor control.
 * On load the tree is filled from the stored key and parent ids. Save takes the tree's group
 * selection and validates the editor's JSON content. It then copies the content into a fresh model
 * and hands it to the add command, whose callback closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Application.Command;
using Editor.Application.MainWindow;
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

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorBookingAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBookingAddWindow : PopupWindow
    {
        #region 全局变量

        private DBKey MyDBKey;

        /// <summary>
        /// Holds the parent ids from the constructor until the tree loads; Save then overwrites it
        /// with the tree's current group selection.
        /// </summary>
        private List<long> MyDBGroup;

        private EditorSelectTreeHelper MyTreeManager;

        /// <summary>
        /// Delays the search while typing: each text change restarts it, and its tick runs one
        /// search and stops it.
        /// </summary>
        private DispatcherTimer SearchTimer;

        #endregion

        #region 初始化和加载

        public SeniorBookingAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            MyDBKey = aKey;
            MyDBGroup = aParents;
            InitControl();
        }

        private void InitControl()
        {
            try
            {
                // The tree helper must exist before InitStatus and the search wiring, since their
                // handlers call into it.
                MyTreeManager = new EditorSelectTreeHelper(MySelectTree, new[]
                {
                    EDataType.Account, EDataType.Plan,
                    EDataType.Group
                });
                InitStatus();
                InitFunEvent();

                MyControl.InitControl(MyDBKey, this);
                
                SearchTimer = new DispatcherTimer();
                // The five-argument TimeSpan takes days, hours, minutes, seconds and milliseconds,
                // so the configured delay is read as milliseconds.
                SearchTimer.Interval = new TimeSpan(0,0,0, 0, EditorConfig.TextSearchDelay);
                SearchTimer.Tick += SearchTimer_Tick;
                // Clearing the box raises TextChanged, so the clear button also schedules a
                // delayed search.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += TextBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                log.Print.Error(ex);
            }
        }

        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                MySearch();
            }
            catch (Exception ex)
            {
                log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer fire once per pause in typing, even when the
                // search throws.
                SearchTimer.Stop();
            }
        }

        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stop and then Start resets the countdown: with a 500 ms delay, keys at 0 and 300
                // ms give a single search at about 800 ms.
                if (SearchTimer.IsEnabled)
                {
                    SearchTimer.Stop();
                }
                SearchTimer.Start();
            }
            catch (Exception ex)
            {
                log.Print.Error(ex);
            }
        }

        #endregion

        #region 过滤处理

        private void InitStatus()
        {
            // All is checked before its handler is attached, so setting the default starts no
            // search during construction.
            radioButton_All.IsChecked = true;
            radioButton_All.Checked += radioButton_All_Checked;
            radioButton_Empty.Checked += radioButton_Checked;
            radioButton_Effective.Checked += radioButton_Checked;
            radioButton_Pause.Checked += radioButton_Checked;
        }

        private void MySearch()
        {
            try
            {
                TreeViewSearchTask aTask = new TreeViewSearchTask();
                aTask.Key = MyDBKey;
                string aFilter = textBox_Search.Text.Trim();
                aTask.Search[TreeViewSearchType.Text] = aFilter;
                // With All selected, only the text filter goes into the task.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // Empty adds an existence filter on the senior booking data type. Effective
                    // and Pause add an online-status filter and a pause filter instead.
                    aTask.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        ExistStatus = ExistFilter.Empty,
                        Type = EDataType.SeniorBooking
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    aTask.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Online;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    aTask.Search[TreeViewSearchType.Pause] = EPause.Y;
                }
                // The box is disabled while the tree search runs and enabled again afterwards,
                // including in the catch block below.
                textBox_Search.IsEnabled = false;
                MyTreeManager.ToSearch(aTask);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                log.Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }
        }

        /// <summary>
        /// Radio buttons search at once, without the timer delay; Checked fires only when a button
        /// becomes checked.
        /// </summary>
        private void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            MySearch();
        }

        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            MySearch();
        }

        #endregion

        #region 普通事件

        private void InitFunEvent()
        {
            Button_Save.Click += Button_Save_Click;
            Button_Cancel.Click += Button_Cancel_Click;
            this.Loaded += SeniorBookingAddWindow_Loaded;
        }

        private void OnAddComplete(List<long> obj)
        {
            try
            {
                // The list passed by the add command is ignored; Close is run through InvokeHelper
                // at Normal dispatcher priority rather than called directly.
                InvokeHelper.InvokeOnCheck(this, CloseWindow, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                log.Print.Error(ex);
            }
        }

        private void SeniorBookingAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the parent ids given at construction, before Save replaces them.
                MyTreeManager.ToLoad(MyDBKey,MyDBGroup);
            }
            catch (Exception ex)
            {
                log.Print.Error(ex);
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
                log.Print.Error(ex);
            }
        }

        private void CloseWindow()
        {
            Close();
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MyDBGroup = MyTreeManager.GetSelectGroupIndex();
                // If no group is selected, a tip is shown and the window stays open.
                if (MyDBGroup == null || MyDBGroup.Count == 0)
                {
                    MessageDialog.Show(MessageDialogText.Msg255, MessageDialogText.Tip, MessageBoxButton.OK);
                    return;
                }
                MSeniorBooking Entity = MyControl.GetDataModel();
                // The editor's Content is JSON for the senior booking template; a null validation
                // result counts as passing.
                Template_SeniorBooking Template = MyJson.Deserialize<Template_SeniorBooking>(Entity.Content);
                ValidResult Valid = SeniorBookingValidate.Validate(MyDBKey, Template);
                if (Valid != null && Valid.IsError)
                {
                    // An error with an empty message still shows a dialog, with empty text.
                    string msg = "";
                    if (!string.IsNullOrEmpty(Valid.Message))
                    {
                        msg = Valid.Message;
                    }
                    MessageDialog.Show(msg);
                    return;
                }
                // A new model is built instead of passing the editor's entity. Only the content
                // and the three relation lists carry over, on top of the add defaults.
                MSeniorBooking Model = CopyNew(MyDBKey, Entity);
                // The window closes only when the add command invokes OnAddComplete, so it stays
                // open if that callback never comes.
                AddCommand.AddSeniorBooking(MyDBKey, MyDBGroup, Model, OnAddComplete);
            }
            catch (Exception ex)
            {
                log.Print.Error(ex);
            }
        }

        private MSeniorBooking CopyNew(DBKey key, MSeniorBooking Entity)
        {
            MSeniorBooking Model = new MSeniorBooking();
            try
            {
                // Defaults go in first so the copied content is not overwritten. UpdateRepeat and
                // UpdateBak run last, on the fully filled model.
                BSeniorBooking.SetAddDefault(key, Model);
                Model.Content = Entity.Content;
                Model.AppLibRelations = Entity.AppLibRelations;
                Model.ImageLibRelations = Entity.ImageLibRelations;
                Model.PhoneLibRelations = Entity.PhoneLibRelations;
                BSeniorBooking.UpdateRepeat(Model);
                BSeniorBooking.UpdateBak(Model);
            }
            catch (Exception ex)
            {
                log.Print.Error(ex);
                throw;
            }
            // If a step throws, the error goes on to the save, which then adds nothing.
            return Model;
        }

        #endregion





    }
}
