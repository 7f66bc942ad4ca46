/*
 * Provides a popup that adds a highlight to chosen destinations. When the window loads, it fills a
 * tree of accounts, campaigns and ad groups, which a debounced keyword box and four radio-button
 * filters then narrow. On save, it reads the selected groups, validates the highlight content from
 * MyControl, builds a new record with defaults plus that content and its library relations, and
 * hands it to AddCommand.AddHighlight. The add command's completion callback closes the window.
 * Each event handler logs its own exceptions instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.Bll.Validate.Template;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// HighlightAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class HighlightAddWindow : PopupWindow
    {
        /// <summary>
        /// Key shared by the tree helper, MyControl, validation, the defaults setup and the add
        /// command.
        /// </summary>
        private DBKey myKey;
        /// <summary>
        /// Holds the parent ids used for the first tree load; Button_Save_Click replaces it with
        /// the tree's current selection.
        /// </summary>
        private List<long> myParents;
        private EditorSelectTreeHelper myTreeHelper;

        /// <summary>
        /// One-shot debounce timer: it is restarted on every text change and stopped after its
        /// first tick.
        /// </summary>
        private DispatcherTimer myTimer;

        public HighlightAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();

            myKey = aKey;
            myParents = aParents;
            Init();
        }

        private void Init()
        {
            try
            {
                // The tree only offers these three data types as possible destinations.
                myTreeHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Campaign, EDataType.Adgroup });
                // This is set before the Checked handlers are attached, so it triggers no search;
                // the first tree fill comes from Window_Loaded instead.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += RadioButton_All_Checked;
                radioButton_Empty.Checked += RadioButton_Empty_Checked;
                radioButton_Effective.Checked += RadioButton_Effective_Checked;
                radioButton_Pause.Checked += RadioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                Loaded += Window_Loaded;
                MyControl.InitControl(myKey, this);

                myTimer = new DispatcherTimer();
                myTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                myTimer.Tick += myTimer_Tick;
                // Clearing the text raises TextChanged, so the clear button also schedules a fresh
                // search.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += textBox_Search_TextChanged;
            }
            catch (Exception e)
            {
                DomainGlobal.CurEnvir.Print.Error(e);
            }
        }

        /// <summary>
        /// Runs at most one search per burst of typing; the finally block stops the timer even if
        /// the search throws.
        /// </summary>
        private void myTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                DoSearch();
            }
            catch (Exception ex)
            {
                DomainGlobal.CurEnvir.Print.Error(ex);
            }
            finally
            {
                myTimer.Stop();
            }
        }

        /// <summary>
        /// Restarting on each change delays the search until typing pauses. For example, with a 300
        /// ms delay and five keys pressed 100 ms apart, one search runs 300 ms after the last key.
        /// </summary>
        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (myTimer.IsEnabled)
                    myTimer.Stop();
                myTimer.Start();
            }
            catch (Exception ex)
            {
                DomainGlobal.CurEnvir.Print.Error(ex);
            }
        }

        /// <summary>
        /// The task always carries the trimmed keyword, which may be empty, plus at most one filter
        /// chosen by the checked radio button. The All button adds no filter.
        /// </summary>
        private void DoSearch()
        {
            try
            {
                TreeViewSearchTask SearchTask = new TreeViewSearchTask();
                SearchTask.Key = myKey;

                string SearchText = textBox_Search.Text.Trim();
                SearchTask.Search[TreeViewSearchType.Keyword] = SearchText;
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // Asks for the Exist filter with Empty status for the Highlight type.
                    SearchTask.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist { ExistStatus = ExistFilter.Empty, Type = EDataType.Highlight };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    SearchTask.Search[TreeViewSearchType.Status] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    SearchTask.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }
                // The box is locked while the tree searches, and the catch block unlocks it too,
                // so a failed search does not leave it disabled.
                textBox_Search.IsEnabled = false;
                myTreeHelper.ToSearch(SearchTask);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                DomainGlobal.CurEnvir.Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }
        }

        /// <summary>
        /// Checked fires only for the button that becomes checked, so each switch of filter runs
        /// exactly one search.
        /// </summary>
        private void RadioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            DoSearch();
        }

        private void RadioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            DoSearch();
        }

        private void RadioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            DoSearch();
        }

        private void RadioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            DoSearch();
        }

        /// <summary>
        /// The ids passed by the add command are not used; completion only closes the window
        /// through InvokeHelper at Normal dispatcher priority.
        /// </summary>
        private void OnAddComplete(List<long> obj)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, Close, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                DomainGlobal.CurEnvir.Print.Error(ex);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                myTreeHelper.ToLoad(myKey, myParents);
            }
            catch (Exception ex)
            {
                DomainGlobal.CurEnvir.Print.Error(ex);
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
                DomainGlobal.CurEnvir.Print.Error(ex);
            }
        }

        /// <summary>
        /// Checks run in order: destination selected, then content validated. Either failure shows
        /// a dialog and returns before anything is added.
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                myParents = myTreeHelper.GetSelectGroupIndex();
                if (myParents == null || myParents.Count == 0)
                {
                    MessageDialog.Show("请选择目的地。", "缺少参数", MessageBoxButton.OK);
                    return;
                }


                MHighlight model = MyControl.GetDataModel();
                // The editor's content is a JSON string, deserialized here only so
                // HighlightValidate can check it.
                Editor.Domain.Template.Model.Template_Highlight template = MyJson.Deserialize<Editor.Domain.Template.Model.Template_Highlight>(model.Content);
                ValidResult result = HighlightValidate.Validate(myKey, template);
                // A null result counts as valid; an error with no message shows an empty dialog.
                if (result != null && result.IsError)
                {
                    string msg = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        msg = result.Message;
                    }
                    MessageDialog.Show(msg);
                    return;
                }

                // A fresh record is built rather than passing the editor's model on directly.
                MHighlight addItem = GetAddItem(myKey, model);
                AddCommand.AddHighlight(myKey, myParents, addItem, OnAddComplete);

            }
            catch (Exception ex)
            {
                DomainGlobal.CurEnvir.Print.Error(ex);
            }
        }

        /// <summary>
        /// Returns a new MHighlight whose defaults come from the key and whose content and
        /// relations come from aModel.
        /// </summary>
        private MHighlight GetAddItem(DBKey aKey, MHighlight aModel)
        {
            MHighlight model = new MHighlight();
            try
            {
                // Defaults are applied first so the fields copied below overwrite any default
                // values for them.
                Editor.BLL.EditorDB.BHighlight.SetAddDefault(aKey, model);

                model.Content = aModel.Content;
                model.AppLibRelations = aModel.AppLibRelations;
                model.ImageLibRelations = aModel.ImageLibRelations;
                model.PhoneLibRelations = aModel.PhoneLibRelations;
                // These two updates run only after all copies, on the completed model.
                Editor.BLL.EditorDB.BHighlight.UpdateRepeat(model);
                Editor.BLL.EditorDB.BHighlight.UpdateBak(model);
            }
            catch (Exception ex)
            {
                DomainGlobal.CurEnvir.Print.Error(ex);
                throw;
            }

            // If any step above throws, the error goes on to the save, which then adds nothing.
            return model;
        }
    }
}
