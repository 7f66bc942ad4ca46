/*
 * Adds an iOS entry to one or more groups picked in a tree. The constructor stores the key and the
 * preselected group ids. Init then builds the tree helper over account, plan and group nodes,
 * wires the radio buttons, buttons and a debounce timer for the search box, and binds the edit
 * control to the key. When the window loads, the tree is loaded with the preselected ids, and
 * typing or switching a radio button rebuilds a search task. Save reads the checked groups,
 * validates the edited content, builds a new record from it and hands it to AddIos, whose callback
 * closes the window.
 */
using Editor.BLL.EditorDB;
using Editor.Domain;
using CommEnum = Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// IosAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class IosAddWindow
    {

        /// <summary>
        /// aParents are the group ids given to the tree when the window loads; Save replaces them
        /// with the groups checked at that time. InitializeComponent must run before Init, because
        /// Init uses the controls it creates.
        /// </summary>
        public IosAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            _key = aKey;
            _selectGroupIndex = aParents;
            Init();
        }
   
        #region 字段


        private DBKey _key;
        private List<long> _selectGroupIndex;

        private MainWindow.EditorSelectTreeHelper _selectTreeHelper;
        #endregion

        #region 初始化

        private void Init()
        {
            try
            {
                _selectTreeHelper = new MainWindow.EditorSelectTreeHelper(MySelectTree, new Editor.Domain.CommEnum.EDataType[] { CommEnum.EDataType.Account, CommEnum.EDataType.Plan, CommEnum.EDataType.Group });
                // This is set before the Checked handlers are attached below, so it starts no
                // search; the tree's first content comes from ToLoad in the Loaded handler.
                radioButton_All.IsChecked = true;

                radioButton_All.Checked += radioButton_All_Checked;
                radioButton_Empty.Checked += radioButton_Empty_Checked;
                radioButton_Effective.Checked += radioButton_Effective_Checked;
                radioButton_Pause.Checked += radioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                this.Loaded += IosAddWindow_Loaded;
                MyControl.InitControl(_key, this);
                _searchTimer = new System.Windows.Threading.DispatcherTimer();
                // TextSearchDelay is taken as milliseconds; for example, 500 gives a half-second
                // pause after the last keystroke before the search runs.
                _searchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                _searchTimer.Tick += new EventHandler(_searchTimer_Tick);
                // Clearing the box fires TextChanged, so the search reruns with an empty name
                // after the delay.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += textBox_Search_TextChanged;

            }
            catch (Exception ex)
            {
                MelvinoToolLib.PG.Print.Error(ex);
            }
        }

        System.Windows.Threading.DispatcherTimer _searchTimer;
        void _searchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                SearchTree();
            }
            catch (Exception ex)
            {
                MelvinoToolLib.PG.Print.Error(ex);
            }
            finally
            {
                // Stopped in finally so the search runs once per pause in typing, even when
                // SearchTree throws.
                _searchTimer.Stop();
            }
        }

        void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The timer restarts on every keystroke, so the search runs only once typing
                // pauses for the full interval; typing a, b and c quickly gives one Tick, which
                // searches for "abc".
                if (_searchTimer.IsEnabled)
                {
                    _searchTimer.Stop();
                }
                _searchTimer.Start();
            }
            catch (Exception ex)
            {
                MelvinoToolLib.PG.Print.Error(ex);
            }
        }

        private void SearchTree()
        {
            try
            {

                // The name filter is always set, even to an empty string, and the checked radio
                // button adds at most one more filter.
                var searchTask = new TreeViewSearchTask();
                searchTask.Key = _key;
                string searchText = textBox_Search.Text.Trim();
                searchTask.Search[TreeViewSearchType.Name] = searchText;

                // The All choice adds no filter beyond the name.
                if (radioButton_All.IsChecked == true)
                {

                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // ExistStatus 0 with type Ios selects groups that hold no iOS entries.
                    searchTask.Search[TreeViewSearchType.Empty] = new Editor.Domain.Common.TreeViewSearchExist()
                    {
                        ExistStatus = ExistFilter.Empty,
                        Type = CommEnum.EDataType.Ios
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    searchTask.Search[TreeViewSearchType.OnlineStatus] = CommEnum.EOnlineStatus.Online;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    searchTask.Search[TreeViewSearchType.Pause] = CommEnum.EPause.Pause;
                }
                // The box is disabled while the tree searches and enabled again here or in the
                // catch, so a failed search does not leave it locked.
                textBox_Search.IsEnabled = false;
                _selectTreeHelper.ToSearch(searchTask);
                textBox_Search.IsEnabled = true;

            }
            catch (Exception ex)
            {
                MelvinoToolLib.PG.Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }
        }
        /// <summary>
        /// Each handler fires only for the button that becomes checked, so one switch between radio
        /// buttons triggers one search.
        /// </summary>
        void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }

        void radioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }

        void radioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }

        void radioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }

        /// <summary>
        /// Called by AddIos after the add succeeds; InvokeOnCheck is used so Close runs through
        /// the window's dispatcher.
        /// </summary>
        void SaveSucceed(List<long> obj)
        {
            try
            {
                Editor.Domain.Common.InvokeHelper.InvokeOnCheck(this, new Action(() =>
                {
                    this.Close();
                }));

            }
            catch (Exception ex)
            {
                MelvinoToolLib.PG.Print.Error(ex);
            }
        }



        void IosAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loading waits for Loaded and passes the group ids given to the constructor.
                _selectTreeHelper.ToLoad(_key, _selectGroupIndex);
            }
            catch (Exception ex)
            {
                MelvinoToolLib.PG.Print.Error(ex);
            }
        }

        void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                MelvinoToolLib.PG.Print.Error(ex);
            }
        }

        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The field is overwritten with the current selection, so the constructor's ids
                // serve only the initial load.
                _selectGroupIndex = _selectTreeHelper.GetSelectGroupIndex();
                if (_selectGroupIndex == null || _selectGroupIndex.Count == 0)
                {
                    Pro.ExControls.Windows.MessageDialog.Show("请选择分组", "提示", MessageBoxButton.OK);
                    return;
                }

                var model = MyControl.GetDataModel();
                // The edit control returns the content as JSON; it is read into the iOS template
                // so IosValidate can check it against the key.
                var content = Pro.Common.MyJson.Deserialize<Editor.Domain.Template.Model.Template_Ios>(model.Content);
                var validRes = Editor.Bll.Validate.Template.IosValidate.Validate(_key, content);
                // A null result counts as valid. On error, the message falls back to an empty
                // string when Message is null or empty.
                if (validRes != null && validRes.IsError)
                {
                    string message = "";
                    if (!string.IsNullOrEmpty(validRes.Message))
                    {
                        message = validRes.Message;
                    }
                    Pro.ExControls.Windows.MessageDialog.Show(message);

                }
                else
                {
                    var insertModel = CreateAddModel(_key, model);
                    // SaveSucceed is passed as the callback, so the window stays open until AddIos
                    // calls it.
                    Editor.Application.Command.AddCommand.AddIos(_key, _selectGroupIndex, insertModel, SaveSucceed);
                }
            }
            catch (Exception ex)
            {
                MelvinoToolLib.PG.Print.Error(ex);
            }
        }

        private Editor.Domain.EditorDB.MIos CreateAddModel(Editor.Domain.Common.DBKey key, Editor.Domain.EditorDB.MIos aModel)
        {
            // A new record is built rather than reusing aModel, so only the content and the three
            // relation lists come from the editor; the other fields come from SetAddDefault for
            // the key.
            var addModel = new Editor.Domain.EditorDB.MIos();
            try
            {
                BIos.SetAddDefault(key, addModel);
                addModel.Content = aModel.Content;
                addModel.AppLibRelations = aModel.AppLibRelations;
                addModel.ImageLibRelations = aModel.ImageLibRelations;
                addModel.PhoneLibRelations = aModel.PhoneLibRelations;
                BIos.UpdateRepeat(addModel);
                BIos.UpdateBak(addModel);
            }
            catch (Exception ex)
            {
                MelvinoToolLib.PG.Print.Error(ex);
                // The rethrow sends the error to the catch in Button_Save_Click, which logs it a
                // second time and skips AddIos.
                throw;
            }
            // If any step throws, the error is logged and goes on to the save, which then adds
            // nothing.
            return addModel;
        }

        #endregion 
    }
}
