/*
 * Adds a senior banner under one or more chosen groups. The user picks target groups in a
 * selection tree limited to accounts, plans and groups, and can narrow the tree with a keyword box
 * and four status radio buttons. Typed keywords are debounced through a one-shot DispatcherTimer,
 * while radio changes search at once. Both paths go through TheSearch and then TreeHelper. On
 * save, the selected group ids replace Parents, the editor control's content is validated, and a
 * fresh add model is handed to AddCommand.AddSeniorBanner. Its completion callback closes the
 * window.
 */
using Editor.Application.MainWindow;
using Editor.Application.strings;
using Editor.Bll.Validate.Template;
using CommEnum = Editor.Domain.CommEnum;
using Editor.Domain.Common;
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
    /// SeniorBannerAddWindow.xaml çš„äº¤äº’é€»è¾‘
    /// </summary>
    public partial class SeniorBannerAddWindow : PopupWindow
    {
        /// <summary>
        /// Database key shared by the tree helper, the editor control, every search task,
        /// validation and the add command.
        /// </summary>
        Editor.Domain.Common.DBKey Key;
        /// <summary>
        /// Group ids preselected when the tree loads. Save overwrites them with the current tree
        /// selection, which is then passed to the add command.
        /// </summary>
        List<long> Parents;
        /// <summary>
        /// Wraps MySelectTree. It loads it from Key and Parents, runs searches on it and returns
        /// the selected group ids.
        /// </summary>
        EditorSelectTreeHelper TreeHelper;

        public SeniorBannerAddWindow(Editor.Domain.Common.DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            Key = aKey;
            Parents = aParents;
            Initialization();
        }
        void Initialization()
        {
            try
            {
                TreeHelper = new EditorSelectTreeHelper(MySelectTree, new CommEnum.EDataType[] { CommEnum.EDataType.Account, CommEnum.EDataType.Plan, CommEnum.EDataType.Group });
                // Checked before the handlers are attached, so setting the default does not fire a
                // search before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += RadioButton_All_Checked;
                radioButton_Empty.Checked += RadioButton_Empty_Checked;
                radioButton_Effective.Checked += RadioButton_Effective_Checked;
                radioButton_Pause.Checked += RadioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                // The tree is filled from Key and Parents on Loaded, not here, so the groups
                // passed in are preselected once the window is shown.
                this.Loaded += SeniorBannerAddWindow_Loaded;
                MyControl.InitControl(Key, this);
                // Debounce timer with an interval of EditorConfig.TextSearchDelay milliseconds. If
                // that were 300, keys typed 100 ms apart would keep restarting it, and one search
                // would run 300 ms after the last key.
                SearchTimer = new DispatcherTimer();
                SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                SearchTimer.Tick += SearchTimer_Tick;
                // Clearing the box raises TextChanged, so it schedules a search with an empty
                // keyword.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += TextBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogFactory.Print.Error(ex);
            }
        }
        DispatcherTimer SearchTimer;
        /// <summary>
        /// Runs the delayed search once per pause in typing.
        /// </summary>
        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                TheSearch();
            }
            catch (Exception ex)
            {
                LogFactory.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer one-shot even when the search throws;
                // otherwise it would search again on every interval.
                SearchTimer.Stop();
            }
        }
        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stop followed by Start restarts the full interval, so each keystroke pushes the
                // search back.
                if (SearchTimer.IsEnabled)
                {
                    SearchTimer.Stop();
                }
                SearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogFactory.Print.Error(ex);
            }
        }
        /// <summary>
        /// Builds one search task per call. The trimmed keyword is always set, possibly empty. At
        /// most one extra filter is added, taken from the first checked radio button in the order
        /// All, Empty, Effective, Pause.
        /// </summary>
        void TheSearch()
        {
            try
            {
                TreeViewSearchTask search = new TreeViewSearchTask();
                search.Key = Key;
                var keyword = textBox_Search.Text.Trim();
                search.Search[TreeViewSearchType.Keyword] = keyword;
                // All adds no filter, so only the keyword narrows the tree.
                if (radioButton_All.IsChecked == true)
                {

                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // Adds an Exist entry with status Empty for the SeniorBanner data type.
                    search.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist() { ExistStatus = ExistFilter.Empty, Type = CommEnum.EDataType.SeniorBanner };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    search.Search[TreeViewSearchType.Status] = CommEnum.EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    search.Search[TreeViewSearchType.Pause] = CommEnum.EPause.Pause;
                }
                // The box is disabled while ToSearch runs so the user cannot type into it
                // mid-search. If ToSearch throws, the catch enables the box
                // again.
                textBox_Search.IsEnabled = false;
                TreeHelper.ToSearch(search);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                LogFactory.Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }
        }
        /// <summary>
        /// Radio handlers search immediately and bypass the timer. WPF raises Checked only on the
        /// newly checked button, so one selection change causes one search.
        /// </summary>
        private void RadioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            TheSearch();
        }
        private void RadioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            TheSearch();
        }
        private void RadioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            TheSearch();
        }
        private void RadioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            TheSearch();
        }
        /// <summary>
        /// Callback passed to AddSeniorBanner. It may run off the UI thread, so the close is
        /// marshalled through InvokeHelper. The id list it receives is ignored.
        /// </summary>
        private void OnAddComplete(List<long> obj)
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
                LogFactory.Print.Error(ex);
            }
        }
        private void SeniorBannerAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Fills the tree from Key and preselects the Parents ids.
                TreeHelper.ToLoad(Key, Parents);
            }
            catch (Exception ex)
            {
                LogFactory.Print.Error(ex);
            }
        }
        void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes without saving, so nothing is added.
                this.Close();
            }
            catch (Exception ex)
            {
                LogFactory.Print.Error(ex);
            }
        }
        /// <summary>
        /// Save runs four steps in order: read selected groups, read the control's model, validate,
        /// then add. Any failure returns early and leaves the window open.
        /// </summary>
        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //èŽ·å–é€‰ä¸­çš„æ–‡ä»¶å¤¹
                Parents = TreeHelper.GetSelectGroupIndex();
                // With no group selected, a message is shown and nothing is added. Parents is left
                // as the empty or null result.
                if (Parents == null || Parents.Count == 0)
                {
                    MessageDialog.Show(EditorLang.GetLang_ApplicationEdit(EditorLangIndex.Id_9), EditorLang.GetLang_ApplicationEdit(EditorLangIndex.Id_10), MessageBoxButton.OK);
                    return;
                }
                //èŽ·å–ä¸‹UIæŽ§ä»¶çš„æ¨¡åž‹
                var model = MyControl.GetDataModel();
                // The JSON content is deserialized here only for validation. The add model copies
                // the raw content string, not this object.
                var template = MyJson.Deserialize<Template_SeniorBanner>(model.Content);
                //éªŒè¯åŽæ‰¿
                var result = SeniorBannerValidate.Validate(Key, template);
                // A null result counts as passing. A failing result with no message shows an empty
                // dialog text.
                if (result != null && result.IsError)
                {
                    string message = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        message = result.Message;
                    }
                    MessageDialog.Show(message);
                    return;
                }

                //åˆ›å»ºæ·»åŠ æ¨¡åž‹
                var addModel = CreateAddModel(Key, model);


                //æ·»åŠ 
                Editor.Application.Command.AddCommand.AddSeniorBanner(Key, Parents, addModel, new Action<List<long>>(OnAddComplete));
            }
            catch (Exception ex)
            {
                // Catches errors from deserialization, validation, CreateAddModel and the add
                // call. The error is logged and the window stays open.
                LogFactory.Print.Error(ex);
            }
        }
       

        /// <summary>
        /// Starts from a fresh model with add defaults for aKey, then copies over only the content
        /// and the app, image and phone library relations. The repeat and backup fields are updated
        /// afterwards so they are derived from the copied content. If any step throws, the error
        /// goes on to the save, which then adds nothing.
        /// </summary>
        MSeniorBanner CreateAddModel(DBKey aKey, MSeniorBanner aModel)
        {
            // Created outside the try so it can be returned after the try completes.
            MSeniorBanner addModel = new MSeniorBanner();
            try
            {
                // Defaults are applied first, so the values copied below override them.
                BLL.EditorDB.BSeniorBanner.SetAddDefault(aKey, addModel);
                addModel.Content = aModel.Content;
                addModel.AppLibRelations = aModel.AppLibRelations;
                addModel.ImageLibRelations = aModel.ImageLibRelations;
                addModel.PhoneLibRelations = aModel.PhoneLibRelations;
                BLL.EditorDB.BSeniorBanner.UpdateRepeat(addModel);
                BLL.EditorDB.BSeniorBanner.UpdateBak(addModel);
            }
            catch (Exception ex)
            {
                LogFactory.Print.Error(ex);
                // Rethrown after logging, so the caller's catch logs the same exception again and
                // skips the add.
                throw;
            }
            return addModel;
        }
    }
}
