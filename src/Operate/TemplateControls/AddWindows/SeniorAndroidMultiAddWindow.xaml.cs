/*
 * A popup window where the user picks target directory nodes in a tree and saves a new
 * SeniorAndroidMulti record under them. The constructor stores the key and initial parent ids,
 * wires the handlers and initializes the editing control, and the tree is filled once the window
 * has loaded. Typing in the search box restarts a delay timer whose tick runs the tree search, and
 * the radio buttons rerun the same search with a status filter. Save takes the checked tree nodes,
 * validates the edited content, builds the insert model and hands it to AddCommand with OnAdded,
 * which closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pro.ExControls.Windows;
using Editor.Domain.Common;
using Editor.BLL.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.EditorDB;
using Editor.Application.MainWindow;
using Editor.Domain.Config;
using Editor.Application.Command;
using Editor.Bll.Validate.Template;
using Editor.Domain.Template.Model;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorAndroidMultiAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidMultiAddWindow : PopupWindow
    {
        DBKey mKey;
        /// <summary>
        /// Holds the parent ids used for the initial tree load; Button_Save_Click later replaces
        /// them with the nodes the user checked.
        /// </summary>
        List<long> mParents;

        public SeniorAndroidMultiAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();

            mKey = aKey;
            mParents = aParents;

            Init();
        }

        private void Init()
        {
            try
            {
                // The helper must exist before Loaded fires and before any search, since both the
                // load and SearchTree call it without a null check.
                mTreeHelper = new EditorSelectTreeHelper(MySelectTree, new Domain.CommEnum.EDataType[]
                {
                    Domain.CommEnum.EDataType.Account,
                    Domain.CommEnum.EDataType.Plan,
                    Domain.CommEnum.EDataType.Group
                });

                // Checked is set before the handlers are attached, so this line does not start a
                // search on its own.
                this.radioButton_All.IsChecked = true;
                this.radioButton_All.Checked += RadioButton_All_Checked;
                this.radioButton_Empty.Checked += RadioButton_Empty_Checked;
                this.radioButton_Effective.Checked += RadioButton_Effective_Checked;
                this.radioButton_Pause.Checked += RadioButton_Pause_Checked;

                this.Button_Save.Click += Button_Save_Click;
                this.Button_Cancel.Click += Button_Cancel_Click;

                this.Loaded += SeniorAndroidMultiAddWindow_Loaded;

                this.MyControl.InitControl(this.mKey, this);

                // The TimeSpan arguments are days, hours, minutes, seconds and milliseconds, so
                // TextSearchDelay is read as milliseconds; with 300 the search runs 300 ms after
                // the last keystroke.
                mSearchTimer = new DispatcherTimer();
                mSearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                mSearchTimer.Tick += SearchTimer_Tick;

                // Clearing the text raises TextChanged, which restarts the timer, so the tree is
                // searched again with an empty text filter.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                this.textBox_Search.TextChanged += TextBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Instance().Print.Error(ex);
            }
        }

        DispatcherTimer mSearchTimer;
        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                SearchTree();
            }
            catch (Exception ex)
            {
                LogHelper.Instance().Print.Error(ex);
            }
            finally
            {
                // Stopping here makes the timer fire once per restart; without it the search would
                // repeat every interval.
                mSearchTimer.Stop();
            }
        }

        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stop and Start reset the countdown on every keystroke, so typing three
                // characters 100 ms apart with a 300 ms delay gives one search, 300 ms after the
                // third.
                if (mSearchTimer.IsEnabled)
                {
                    mSearchTimer.Stop();
                }
                mSearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Instance().Print.Error(ex);
            }
        }

       

        #region 目录树查询

        private void SearchTree()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = mKey;

                var searchText = this.textBox_Search.Text.Trim();

                task.Search[TreeViewSearchType.Search] = searchText;

                // "All" adds no filter, so only the search text narrows the tree.
                if (this.radioButton_All.IsChecked == true)
                {

                }
                else if (this.radioButton_Empty.IsChecked == true)
                {
                    // "Empty" keeps nodes where no SeniorAndroidMulti data exists (ExistStatus 0).
                    task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        ExistStatus = ExistFilter.Empty,
                        Type = Domain.CommEnum.EDataType.SeniorAndroidMulti
                    };
                }
                else if (this.radioButton_Effective.IsChecked == true)
                {
                    // "Effective" keeps only online nodes.
                    task.Search[TreeViewSearchType.OnlineStatus] = Domain.CommEnum.EOnlineStatus.Online;
                }
                else if (this.radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.Pause] = Domain.CommEnum.EPause.Pause;
                }

                // The search box is disabled while the helper searches and re-enabled on both the
                // normal path and the catch path.
                this.textBox_Search.IsEnabled = false;
                mTreeHelper.ToSearch(task);
                this.textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                LogHelper.Instance().Print.Error(ex);
                this.textBox_Search.IsEnabled = true;
            }
        }

        private void RadioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }
        private void RadioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }
        private void RadioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }

        private void RadioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }
        #endregion

        EditorSelectTreeHelper mTreeHelper;

        private void SeniorAndroidMultiAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loading waits for Loaded and uses the parent ids passed to the constructor.
                mTreeHelper.ToLoad(mKey, mParents);
            }
            catch (Exception ex)
            {
                LogHelper.Instance().Print.Error(ex);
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
                LogHelper.Instance().Print.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The checked group nodes become the save targets; a null or empty selection stops
                // here with a prompt.
                this.mParents = mTreeHelper.GetSelectGroupIndex();

                if (this.mParents == null || this.mParents.Count == 0)
                {
                    MessageDialog.Show("请选择保存到的目录节点！", "提示", MessageBoxButton.OK);
                    return;
                }

                var model = MyControl.GetDataModel();
                // The content JSON is deserialized only so it can be validated; the model from the
                // control is what gets saved.
                Template_SeniorAndroidMulti template = Pro.Common.MyJson.Deserialize<Template_SeniorAndroidMulti>(model.Content);

                ValidResult result = SeniorAndroidMultiValidate.Validate(mKey, template);
                // A null result is treated as valid, and an error with no message shows an empty
                // dialog.
                if (result != null && result.IsError == true)
                {
                    string msg = "";
                    if (String.IsNullOrEmpty(result.Message) == false)
                    {
                        msg = result.Message;
                    }

                    MessageDialog.Show(msg);
                    return;
                }

                var addData = CreateAddData(mKey, model);

                // OnAdded is passed as the completion callback, so the window is not closed here.
                AddCommand.AddSeniorAndroidMulti(mKey, mParents, addData, new Action<List<long>>(OnAdded));
            }
            catch (Exception ex)
            {
                LogHelper.Instance().Print.Error(ex);
            }
        }


        private void OnAdded(List<long> obj)
        {
            try
            {
                // Close is routed through InvokeHelper at Normal priority rather than being called
                // directly.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Instance().Print.Error(ex);
            }
        }
        

        /// <summary>
        /// Builds the model to insert from the defaults for key aKey plus the content and relation
        /// lists of aModel.
        /// </summary>
        private MSeniorAndroidMulti CreateAddData(DBKey aKey, MSeniorAndroidMulti aModel)
        {
            MSeniorAndroidMulti addModel = new MSeniorAndroidMulti();

            try
            {
                // Defaults are applied first so the copied content and relation lists overwrite
                // them; the relation lists are assigned by reference, not copied.
                BSeniorAndroidMulti.SetAddDefault(aKey, addModel);

                addModel.Content = aModel.Content;
                addModel.AppLibRelations = aModel.AppLibRelations;
                addModel.ImageLibRelations = aModel.ImageLibRelations;
                addModel.PhoneLibRelations = aModel.PhoneLibRelations;

                // The duplicate and backup steps run after the copy, because they work on the
                // content and relations just assigned.
                BSeniorAndroidMulti.UpdateRepeat(addModel);//内部去重
                BSeniorAndroidMulti.UpdateBak(addModel);//添加后置处理(对一些值进行自动备份)
            }
            catch (Exception ex)
            {
            	LogHelper.Instance().Print.Error(ex);
            	// Rethrowing makes Button_Save_Click's catch stop the save, so AddCommand is never
            	// called with a partly built model.
            	throw;
            }

            return addModel;
        }

       



    }
}
