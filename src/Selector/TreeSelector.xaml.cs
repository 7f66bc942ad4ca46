/*
 * Dialog window for picking plans or ad units from a tree; the chosen UUIDs come back in
 * ReturnUuids, with ReturnResult set to true. Init picks the tree levels from the requested type
 * and defers filling the tree until the window's Loaded event. It also wires a search box whose
 * typing is debounced by a DispatcherTimer before DoSearch runs. Save asks the tree helper for the
 * selected plan or group list and keeps the window open while that list is empty.
 */
namespace Editor.Application.Selector
{
    using Editor.Application.MainWindow;
    using Editor.Domain.CommEnum;
    using Editor.Domain.Common;
    using Editor.Domain.Config;
    using Pro.ExControls.Windows;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public partial class TreeSelector
    {
        /// <summary>
        /// Set true only when Save finds a non-empty selection; Cancel sets it false.
        /// </summary>
        public bool ReturnResult;

        /// <summary>
        /// Starts as an empty list so callers never see null before Save; Save replaces it with the
        /// helper's result.
        /// </summary>
        public List<long> ReturnUuids;

        private DBKey Key { get; set; }

        private EDataType SelectType { get; set; }

        /// <summary>
        /// Built in Init, which the constructor calls after InitializeComponent, so MySelectTree
        /// already exists when the helper wraps it.
        /// </summary>
        private EditorSelectTreeHelper helper;

        /// <summary>
        /// Debounce timer: typing restarts it and its tick runs a single search.
        /// </summary>
        private DispatcherTimer searchTimer;

        public TreeSelector(DBKey aKey, EDataType aSelectType)
        {
            this.ReturnUuids = new List<long>();
            this.InitializeComponent();
            this.SelectType = aSelectType;
            this.Key = aKey;
            this.Init();
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.ReturnResult = false;
            base.Close();
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only EDataType.Plan reads plan selections; every other type, not just AdUnit,
                // reads GetSelectGroupIndex.
                if (this.SelectType == EDataType.Plan)
                {
                    this.ReturnUuids = this.helper.GetSelectPlanIndex();
                    if ((this.ReturnUuids == null) || (this.ReturnUuids.Count == 0))
                    {
                        MessageDialog.Show("请选择计划。", "提示", MessageBoxButton.OK);
                        return;
                    }
                }
                else
                {
                    this.ReturnUuids = this.helper.GetSelectGroupIndex();
                    if ((this.ReturnUuids == null) || (this.ReturnUuids.Count == 0))
                    {
                        MessageDialog.Show("请选择单元。", "提示", MessageBoxButton.OK);
                        return;
                    }
                }
                this.ReturnResult = true;
                base.Close();
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error("", exception);
            }
        }

        /// <summary>
        /// Runs on the window's Loaded event, so the tree is filled when the window is shown rather
        /// than inside the constructor.
        /// </summary>
        private void helper_OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.helper.ToLoad(this.Key, null);
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error("", exception);
            }
        }

        private void Init()
        {
            try
            {
                base.Loaded += new RoutedEventHandler(this.helper_OnLoaded);
                if (this.SelectType == EDataType.Plan)
                {
                    // Plan selection shows account and plan levels only; any other type adds ad
                    // units as a third level.
                    this.helper = new EditorSelectTreeHelper(this.MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan });
                }
                else
                {
                    this.helper = new EditorSelectTreeHelper(this.MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.AdUnit });
                }
                this.searchTimer = new DispatcherTimer();
                // TextSearchDelay is taken as milliseconds, the fifth TimeSpan argument.
                this.searchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                this.searchTimer.Tick += new EventHandler(this.searchTimer_Tick);
                this.textBox_Search.TextChanged += new TextChangedEventHandler(this.textBox_Search_TextChanged);
                this.Button_Save.Click += new RoutedEventHandler(this.Button_Save_Click);
                this.Button_Cancel.Click += new RoutedEventHandler(this.Button_Cancel_Click);
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error("init control error", exception);
            }
        }

        /// <summary>
        /// The timer is stopped in finally, so each pause in typing produces one search even when
        /// DoSearch throws.
        /// </summary>
        private void searchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                this.DoSearch();
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error(exception);
            }
            finally
            {
                this.searchTimer.Stop();
            }
        }

        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stopping and restarting resets the countdown, so a search fires only after
                // typing pauses for the full delay; with a 500 ms delay, keys at 0, 300 and 600 ms
                // give a single search at 1100 ms.
                if (this.searchTimer.IsEnabled)
                {
                    this.searchTimer.Stop();
                }
                this.searchTimer.Start();
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error(exception);
            }
        }

        private void DoSearch()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = this.Key;
                // The word is trimmed, so leading or trailing spaces are not part of the search
                // text.
                task.Search[TreeViewSearchType.Word] = this.textBox_Search.Text.Trim();
                // The box is disabled while the search runs so typing cannot change the text
                // mid-search; if ToSearch throws, the catch enables it again.
                this.textBox_Search.IsEnabled = false;
                this.helper.ToSearch(task);
                this.textBox_Search.IsEnabled = true;
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error(exception);
                this.textBox_Search.IsEnabled = true;
            }
        }
    }
}
