/*
 * Runs a popup for adding a SeniorImgLink item under one or more groups chosen in a tree. The
 * constructor stores the key and starting parent ids before Init wires the events, and the Loaded
 * handler fills the tree from those parents. The tree can be filtered by keyword, with a delay
 * after typing, and by one status radio button. Save takes the checked groups, checks the edited
 * template and sends a fresh model to AddCommand. The window closes when AddCommand calls back.
 */
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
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
    /// SeniorImgLinkAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorImgLinkAddWindow : PopupWindow
    {
        /// <summary>
        /// Passed to the tree, the editor control, validation and the add command.
        /// </summary>
        DBKey Key;
        /// <summary>
        /// Holds the starting parent ids until the Loaded handler runs; Save then replaces it with
        /// the groups checked in the tree.
        /// </summary>
        List<long> Parents;

        EditorSelectTreeHelper Helper;
        /// <summary>
        /// One-shot timer that delays the search until typing pauses.
        /// </summary>
        DispatcherTimer KeyupTimer;

        public SeniorImgLinkAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            Key = aKey;
            Parents = aParents;
            Init();
        }

        void Init()
        {
            try
            {
                // The tree shows the account, its plans and their groups.
                Helper = new EditorSelectTreeHelper(MySelectTree, new EDataType[]
                {
                    EDataType.Account,
                    EDataType.Plan,
                    EDataType.Group
                });
                // Set before the Checked handlers are attached, so opening the window starts no
                // search.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += RadioButton_All_Checked;
                radioButton_Empty.Checked += RadioButton_Empty_Checked;
                radioButton_Effective.Checked += RadioButton_Effective_Checked;
                radioButton_Pause.Checked += RadioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                Loaded += SeniorImgLinkAddWindow_Loaded;
                // The editor control gets the same key and this window as its owner.
                MyControl.InitControl(Key, this);

                KeyupTimer = new DispatcherTimer();
                // The delay is EditorConfig.TextSearchDelay milliseconds.
                KeyupTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                KeyupTimer.Tick += new EventHandler(KeyupTimer_Tick);
                // Clearing the text raises TextChanged, so it also schedules a search.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += new TextChangedEventHandler(textBox_Search_TextChanged);
            }
            catch (Exception ex)
            {
                Pro.Global.Instance().Print.Error(ex);
            }
        }

        void KeyupTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Search();
            }
            catch (Exception ex)
            {
                Pro.Global.Instance().Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes each tick run Search once, even if Search throws.
                KeyupTimer.Stop();
            }
        }

        void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Each keystroke restarts the delay. If a key is pressed every 200 ms with a 300
                // ms delay, Search runs only once, 300 ms after the last key.
                if (KeyupTimer.IsEnabled)
                {
                    KeyupTimer.Stop();
                }
                KeyupTimer.Start();
            }
            catch (Exception ex)
            {
                Pro.Global.Instance().Print.Error(ex);
            }
        }

        void Search()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = Key;
                // The keyword filter is always set, from the trimmed text, so "  abc " searches
                // for "abc" and blank text gives an empty keyword.
                var keyword = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Keyword] = keyword;
                {
                    // Only the first checked radio button adds a filter, and "All" adds none, so
                    // at most one status filter goes with the keyword.
                    if (radioButton_All.IsChecked == true)
                    {
                    }
                    else if (radioButton_Empty.IsChecked == true)
                    {
                        // The "Empty" filter matches groups by ExistStatus 0 for SeniorImgLink
                        // data.
                        task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist
                        {
                            ExistStatus = ExistFilter.Empty,
                            Type = EDataType.SeniorImgLink,
                        };
                    }
                    else if (radioButton_Effective.IsChecked == true)
                    {
                        task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Online;//现已上线
                    }
                    else if (radioButton_Pause.IsChecked == true)
                    {
                        task.Search[TreeViewSearchType.IsPause] = EPause.Pause;
                    }
                }
                // The box is turned off while the tree searches and turned on again afterwards, in
                // the catch as well.
                textBox_Search.IsEnabled = false;
                Helper.ToSearch(task);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Pro.Global.Instance().Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }
        }

        /// <summary>
        /// Checked fires only for the button that becomes checked, so switching filters runs one
        /// search.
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
        /// Callback given to AddCommand; the id list is not read, and the window simply closes.
        /// </summary>
        void OnAddComplete(List<long> obj)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    Close();
                });
            }
            catch (Exception ex)
            {
                Pro.Global.Instance().Print.Error(ex);
            }
        }

        void SeniorImgLinkAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads the tree for the key with the starting parent ids.
                Helper.ToLoad(Key, Parents);
            }
            catch (Exception ex)
            {
                Pro.Global.Instance().Print.Error(ex);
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
                Pro.Global.Instance().Print.Error(ex);
            }
        }
        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The checked group ids become the parents for the add; with none checked, a
                // warning is shown and nothing is saved.
                Parents = Helper.GetSelectGroupIndex();
                if (Parents == null || Parents.Count == 0)
                {
                    MessageDialog.Show("请先选择分组", "警告", MessageBoxButton.OK);
                    return;
                }
                MSeniorImgLink dataModel = MyControl.GetDataModel();
                // Validation works on the template parsed from the editor's JSON content, not on
                // the model itself.
                var template = MyJson.Deserialize<Template_SeniorImgLink>(dataModel.Content);
                /*
                 * 检查
                 */
                ValidResult validResult = Bll.Validate.Template.SeniorImgLinkValidate.Validate(Key, template);

                // A null result counts as valid. An error with no message shows an empty dialog.
                if (validResult != null && validResult.IsError)
                {
                    string msg = "";
                    if (!string.IsNullOrEmpty(validResult.Message))
                    {
                        msg = validResult.Message;
                    }
                    MessageDialog.Show(msg);
                    return;
                }

                // The add uses a new model built from the edited one, not the model from the
                // editor control.
                MSeniorImgLink newDataModel = GetNewDataModel(Key, dataModel);
                AddCommand.AddSeniorImgLink(Key, Parents, newDataModel, OnAddComplete);
            }
            catch (Exception ex)
            {
                Pro.Global.Instance().Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds a new model from the add defaults for the key, then copies Content and the three
        /// library relation lists from the edited model.
        /// </summary>
        MSeniorImgLink GetNewDataModel(DBKey aKey, MSeniorImgLink old)
        {
            MSeniorImgLink dataModel = new MSeniorImgLink();
            try
            {
                BSeniorImgLink.SetAddDefault(aKey, dataModel);
                dataModel.Content = old.Content;
                dataModel.AppLibRelations = old.AppLibRelations;
                dataModel.ImageLibRelations = old.ImageLibRelations;
                dataModel.PhoneLibRelations = old.PhoneLibRelations;
                // These two calls come after the copy, so they work on the copied content and
                // relations.
                BSeniorImgLink.UpdateRepeat(dataModel);
                BSeniorImgLink.UpdateBak(dataModel);
            }
            catch (Exception ex)
            {
                // On failure the exception is logged and goes on to the save, which then adds
                // nothing.
                Pro.Global.Instance().Print.Error(ex);
                // The rethrow reaches the catch in Button_Save_Click, which logs the error again
                // and skips AddSeniorImgLink.
                throw;
            }
            return dataModel;
        }
    }
}
