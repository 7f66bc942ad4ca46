/*
 * Shows a popup for adding an Android template under account, campaign or ad group nodes that the
 * user picks in a tree. Once the window is loaded, the tree is filled from the key and the parents
 * passed in. Typing in the search box restarts a debounce timer, and each tick runs one tree
 * search. Choosing a radio button runs the search at once. Save reads the tree selection,
 * validates the edited content and builds a fresh model from the add defaults before handing it to
 * the add command, whose callback closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.Application.Resources;
using Editor.BLL.EditorDB;
using Editor.Bll.Validate.Template;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.Template.Model;
using Pro.Common;
using Pro.ExControls.Windows;
using Editor.Domain.CommEnum;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// AndroidAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AndroidAddWindow : PopupWindow
    {
        private DBKey _Key;
        /// <summary>
        /// Starts as the parents passed to the constructor for the first tree load, then is
        /// overwritten on save with the user's selection.
        /// </summary>
        private List<long> _Parents;
        private EditorSelectTreeHelper _EditorSelectTreeHelper;
        /// <summary>
        /// One-shot debounce timer: each text change restarts it, and each tick stops it after
        /// searching.
        /// </summary>
        private DispatcherTimer _SearchTimer;

        public AndroidAddWindow(DBKey aKey, List<long> aParents)
        {
            // Init touches named controls, so it must run after InitializeComponent.
            this.InitializeComponent();
            _Key = aKey;
            _Parents = aParents;
            Init();
        }

        private void Init()
        {
            try
            {
                _EditorSelectTreeHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Campaign, EDataType.AdGroup });
                // Checked before the handlers below are attached, so no search runs while the
                // window is being built.
                radioButton_All.IsChecked = true;
                
                radioButton_All.Checked += RadioButton_Click;
                radioButton_Empty.Checked += RadioButton_Click;
                radioButton_Effective.Checked += RadioButton_Click;
                radioButton_Pause.Checked += RadioButton_Click;
                Button_Save.Click += ButtonSave_Click;
                Button_Cancel.Click += ButtonClose_Click;
                // Filling the tree waits until the window is loaded instead of running in the
                // constructor.
                this.Loaded += WindowDataLoaded;
                MyControl.InitControl(_Key, this);

                _SearchTimer = new DispatcherTimer();
                // The delay is in milliseconds. If it were 300, keystrokes at 0, 100 and 200 ms
                // would give one search, at 500 ms.
                _SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                _SearchTimer.Tick += _SearchTimer_Tick;
                // Clearing raises TextChanged, so the debounced search reruns with no name text.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += textBoxSearch_TextChanged;
            }
            catch (Exception ex)
            {
                SingleTon.Print.Error(ex);
            }
        }

        private void _SearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                SearchFolder();
            }
            catch (Exception ex)
            {
                SingleTon.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally keeps the timer one-shot even when the search throws.
                _SearchTimer.Stop();
            }
        }

        private void textBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stopping first makes Start begin a full interval again, so a search waits for a
                // pause in typing.
                if (_SearchTimer.IsEnabled)
                {
                    _SearchTimer.Stop();
                }
                _SearchTimer.Start();
            }
            catch (Exception ex)
            {
                SingleTon.Print.Error(ex);
            }
        }

        private void SearchFolder()
        {
            try
            {
                Domain.Common.TreeViewSearchTask aSearchTask = new TreeViewSearchTask();
                aSearchTask.Key = _Key;
                // The name filter is set on every search, including the All case.
                string aText = textBox_Search.Text.Trim();
                aSearchTask.Search[TreeViewSearchType.Name] = aText;
                // Only the first checked button adds a filter, and All adds none. At most one
                // extra condition joins the name filter.
                if (radioButton_All.IsChecked == true)
                {

                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    aSearchTask.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist() { ExistStatus = ExistFilter.Empty, Type = Domain.CommEnum.EDataType.Android };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    aSearchTask.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Online;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    aSearchTask.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                // The search box is disabled while the tree is filtered, and re-enabled after, so
                // text changes cannot start another search in the middle of this one. If ToSearch
                // throws, the catch below enables the box again.
                textBox_Search.IsEnabled = false;
                _EditorSelectTreeHelper.ToSearch(aSearchTask);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                SingleTon.Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }
        }

        /// <summary>
        /// Wired to Checked, so it runs only when a button becomes checked. The search then runs at
        /// once and skips the timer.
        /// </summary>
        private void RadioButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SearchFolder();
        }

        private void OnAddComplete(List<long> obj)
        {
            try
            {
                // The add command calls this back when it finishes, so the window closes only
                // after a successful add request. The close goes through InvokeHelper at Normal
                // priority on this window.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                SingleTon.Print.Error(ex);
            }
        }

        private void WindowDataLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the constructor's parents, because save has not yet replaced them.
                _EditorSelectTreeHelper.ToLoad(_Key, _Parents);
            }
            catch (Exception ex)
            {
                SingleTon.Print.Error(ex);
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                SingleTon.Print.Error(ex);
            }
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // On save, whatever is selected in the tree replaces the parents; with no
                // selection, a tip is shown and nothing is added.
                _Parents = _EditorSelectTreeHelper.GetSelectGroupIndex();
                if (_Parents == null || _Parents.Count == 0)
                {
                    MessageDialog.Show(StringResources.TreeSelectNodeError, StringResources.Tip, MessageBoxButton.OK);
                    return;
                }

                MAndroid mDataModel = MyControl.GetDataModel();
                // The validator checks the deserialized template form of the content, while the
                // MAndroid model itself is what gets saved.
                Template_Android aTemplateModel = MyJson.Deserialize<Template_Android>(mDataModel.Content);

                ValidResult aValidResult = AndroidValidate.Validate(_Key, aTemplateModel);
                // A null result counts as valid. On an error, the window stays open and shows the
                // message, or an empty one.
                if (aValidResult != null && aValidResult.IsError)
                {
                    string aMessage = "";
                    if (!string.IsNullOrEmpty(aValidResult.Message))
                    {
                        aMessage = aValidResult.Message;
                    }
                    MessageDialog.Show(aMessage);
                    return;
                }

                // Only the rebuilt model from GetSaveModel is sent to the add command, not the
                // edited one.
                mDataModel = GetSaveModel(_Key, mDataModel);
                AddCommand.AddAndroid(_Key, _Parents, mDataModel, OnAddComplete);
            }
            catch (Exception ex)
            {
                SingleTon.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds a new model that starts from the add defaults for this key and copies over only
        /// the content and the app, image and phone library relations from the edited model; the
        /// repeat and bak values are worked out from that copy. If any step throws, the error
        /// goes on to the save, which then adds nothing.
        /// </summary>
        private MAndroid GetSaveModel(DBKey aKey, MAndroid aMDataModel)
        {
            MAndroid aNewModel = new MAndroid();
            try
            {
                // Defaults go in first so the copied fields below override them.
                BAndroid.SetAddDefault(aKey, aNewModel);
                aNewModel.Content = aMDataModel.Content;
                aNewModel.AppLibRelations = aMDataModel.AppLibRelations;
                aNewModel.ImageLibRelations = aMDataModel.ImageLibRelations;
                aNewModel.PhoneLibRelations = aMDataModel.PhoneLibRelations;
                // Repeat and bak are updated only after the content and relations are copied, so
                // they reflect the edited values.
                BAndroid.UpdateRepeat(aNewModel);
                BAndroid.UpdateBak(aNewModel);
            }
            catch (Exception ex)
            {
                SingleTon.Print.Error(ex);
                // Rethrown after logging so that ButtonSave_Click's catch stops before AddAndroid
                // runs.
                throw;
            }
            return aNewModel;
        }
    }
}
