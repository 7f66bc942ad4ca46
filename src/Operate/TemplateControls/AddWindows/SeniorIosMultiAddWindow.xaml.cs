/*
 * A popup window for adding one SeniorIosMulti item under folders the user picks in a tree of
 * accounts, plans and groups. The tree is loaded with the key and the starting parents when the
 * window loads, and it is filtered by the search text together with the checked radio button.
 * Typing is debounced through a timer, while a radio change searches at once. On save, the
 * selected groups replace the parents, the edited template is validated, and a fresh add model is
 * handed to AddCommand, whose completion callback closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.BLL.EditorDB;
using Editor.Bll.Validate.Template;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Template;
using Editor.Domain.Template.Model;
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Pro.Common;
using Pro.ExControls.Windows;
using PopupWindow = Pro.ExControls.Windows.PopupWindow;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorIosMultiAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosMultiAddWindow : PopupWindow
    {
        /// <summary>
        /// The database key. It is used for the tree load and search, the editor control,
        /// validation and the add.
        /// </summary>
        DBKey key;
        /// <summary>
        /// Holds the constructor's parent ids until the tree loads; Save overwrites it with the
        /// groups selected at that time.
        /// </summary>
        List<long> parents;

        EditorSelectTreeHelper helper;

        /// <summary>
        /// Debounce timer: each keystroke restarts it, and its tick runs one search and then stops.
        /// </summary>
        DispatcherTimer timer;
        public SeniorIosMultiAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            key = aKey;
            parents = aParents;
            Init();
        }

        void Init()
        {
            try
            {
                // The tree shows the account's plans and groups; the Empty filter in Search tests
                // existence of EDataType.SeniorIosMulti.
                helper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] 
                { 
                    EDataType.Account, 
                    EDataType.Plan, 
                    EDataType.Group, 
                });
                // Checked before the handlers are attached, so this initial state starts no
                // search; the tree search waits for the Loaded handler.
                radioButton_All.IsChecked = true;
                this.radioButton_All.Checked += radioButton_Checked;
                this.radioButton_Empty.Checked += radioButton_Checked;
                this.radioButton_Effective.Checked += radioButton_Checked;
                this.radioButton_Pause.Checked += radioButton_Checked;
                this.Button_Save.Click += Button_Save_Click;
                this.Button_Cancel.Click += Button_Cancel_Click;
                this.Loaded += SeniorIosMultiAddWindow_Loaded;
                MyControl.InitControl(key,this);
                this.timer = new DispatcherTimer();
                // With a delay of 500 ms, typing "a" and then "b" 200 ms later restarts the count,
                // and the search runs 500 ms after "b".
                this.timer.Interval = TimeSpan.FromMilliseconds(EditorConfig.TextSearchDelay);
                this.timer.Tick += delegate(object sender, EventArgs e){
                    try
                    {
                        Search();
                    }
                    catch (Exception ex)
                    {
                        MyLogger.GetInstance.Print.Error(ex);
                    }
                    finally
                    {
                        // Stopping in finally makes each pause in typing give a single search,
                        // even when Search throws.
                        timer.Stop();
                    }
                };
                // Clearing non-empty text raises TextChanged, so the filter is lifted after the
                // usual delay.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                this.textBox_Search.TextChanged += delegate(object sender, TextChangedEventArgs e)
                {
                    try
                    {
                        // Stopping first makes the count start again from this keystroke instead
                        // of running on from an earlier one.
                        if (timer.IsEnabled)
                        {
                            this.timer.Stop();
                        }
                        this.timer.Start();
                    }
                    catch (Exception ex)
                    {
                        MyLogger.GetInstance.Print.Error(ex);
                    }
                };

            }
            catch (Exception ex)
            {
                MyLogger.GetInstance.Print.Error(ex);
            }
        }

        void Search()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = key;
                var searchValue = textBox_Search.Text.Trim();
                // The trimmed text is always set, including when it is empty, and it is combined
                // with whichever status filter is chosen below.
                task.Search[TreeViewSearchType.Text] = searchValue;

                // Only the first checked button in this order adds a filter. All adds none, so it
                // matches on the text alone.
                if (radioButton_All.IsChecked == true)
                {					
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    TreeViewSearchExist exist = new TreeViewSearchExist();
                    exist.ExistStatus = ExistFilter.Empty;
                    exist.Type = EDataType.SeniorIosMulti;
                    task.Search[TreeViewSearchType.Exist] = exist;
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.PauseType] = EPause.Pause;
                }
                // The search box is disabled while the helper searches so typing cannot restart
                // the timer during the search; if ToSearch throws, the catch enables the box
                // again.
                textBox_Search.IsEnabled = false;
                helper.ToSearch(task);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MyLogger.GetInstance.Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }

        }

        /// <summary>
        /// Shared by all four radio buttons. It searches at once, without going through the timer.
        /// </summary>
        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Passed to AddCommand.AddSeniorIosMulti as its completion callback; the close goes through InvokeHelper
        /// so it runs on the window's dispatcher even if the callback arrives from another thread.
        /// </summary>
        void OnAddComplete(List<long> obj)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this,()=>{
                    Close();
                }, DispatcherPriority.Normal);
            }
            catch(Exception ex)
            {
                MyLogger.GetInstance.Print.Error(ex);
            }
        }

        void SeniorIosMultiAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs after Init has built the helper, so the tree is filled for this key with
                // the constructor's parents.
                helper.ToLoad(key, parents);
            }
            catch (Exception ex)
            {
                MyLogger.GetInstance.Print.Error(ex);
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
                MyLogger.GetInstance.Print.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty or null selection shows an error dialog and returns before the
                // control's data is read.
                parents = helper.GetSelectGroupIndex();
                if (parents == null || parents.Count == 0)
                {
                    MessageDialog.Show("必须选择文件夹","错误",MessageBoxButton.OK);                    
                    return;
                }
                MSeniorIosMulti data = MyControl.GetDataModel();
                // Content is a JSON string. It is parsed here only for validation; the add itself
                // still carries the Content string.
                Template_SeniorIosMulti template = MyJson.Deserialize<Template_SeniorIosMulti>(data.Content);
                var valid = SeniorIosMultiValidate.Validate(key, template);
                // A null result counts as valid. An error with no message still stops the save,
                // showing an empty dialog.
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
                // The add uses a fresh record built by CreateAddModel, not the control's model, so
                // defaults for a new item are applied.
                var newData = CreateAddModel(key, data);
                // The window stays open until OnAddComplete is called; a failed validation or an
                // exception leaves it open for another try.
                AddCommand.AddSeniorIosMulti(key, parents, newData, this.OnAddComplete);
            }
            catch (Exception ex)
            {
                MyLogger.GetInstance.Print.Error(ex);
            }
        }



        MSeniorIosMulti CreateAddModel(DBKey key, MSeniorIosMulti data)
        {
            // If any step below throws, the error is logged and goes on to the save, which then
            // adds nothing.
            MSeniorIosMulti addModel = new MSeniorIosMulti();
            try
            {
                // Defaults are set first, so the content and relation fields copied next replace
                // any defaults for them. UpdateRepeat and UpdateBak then run on the fully filled
                // model.
                BSeniorIosMulti.SetAddDefault(key, addModel);
                addModel.Content = data.Content;
                addModel.AppLibRelations = data.AppLibRelations;
                addModel.ImageLibRelations = data.ImageLibRelations;
                addModel.PhoneLibRelations = data.PhoneLibRelations;
                BSeniorIosMulti.UpdateRepeat(addModel);
                BSeniorIosMulti.UpdateBak(addModel);
            }
            catch (Exception ex)
            {
                MyLogger.GetInstance.Print.Error(ex);
                // The rethrow sends the error to Button_Save_Click's catch, which logs it a second
                // time and skips the AddCommand call.
                throw;
            }
            return addModel;
        }
    }
}
