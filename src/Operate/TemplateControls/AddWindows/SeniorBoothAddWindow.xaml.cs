/*
 * A popup for adding a senior booth. It fills a selection tree of accounts, plans and groups when
 * the window loads. Typed search text (after a timer delay) and the status radio buttons each
 * re-filter that tree. On save it checks the group selection, validates the edited content, builds
 * a fresh model and passes it to AddCommand.AddSeniorBooth. The window closes from that command's
 * completion callback.
 */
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
    /// SeniorBoothAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBoothAddWindow : PopupWindow
    {
        #region 变量

        /// <summary>
        /// Database key shared by the tree load, the search task, the editor control, validation
        /// and the add command.
        /// </summary>
        private DBKey key;
        /// <summary>
        /// Starts as the group ids passed in for the first tree load. On save it is replaced by the
        /// tree's current selection, which becomes the add command's target groups.
        /// </summary>
        private List<long> parents;

        /// <summary>
        /// Wraps MySelectTree and does the loading, filtering and selection reading for this
        /// window.
        /// </summary>
        private EditorSelectTreeHelper helper;
        private DispatcherTimer delayTimer;

        #endregion
 
        #region 子控件事件

        public SeniorBoothAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();//初始化组件

            this.key = aKey;
            this.parents = aParents;

            try
            {
                // The tree is restricted to account, plan and group nodes, so the save step reads
                // group targets from it.
                helper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });

                // All is checked before any Checked handler is attached, so this default does not
                // start a search while the window is being built.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += new RoutedEventHandler(OnRadioButtonChecked);
                radioButton_Empty.Checked += new RoutedEventHandler(OnRadioButtonChecked);
                radioButton_Effective.Checked += new RoutedEventHandler(OnRadioButtonChecked);
                radioButton_Pause.Checked += new RoutedEventHandler(OnRadioButtonChecked);

                Button_Save.Click += new RoutedEventHandler(OnSaveClick);
                Button_Cancel.Click += new RoutedEventHandler(OnCancelClick);
                this.Loaded += new RoutedEventHandler(OnLoaded);

                // The editor control is bound to the key and this window here; OnSaveClick later
                // reads the edited model back with GetDataModel.
                MyControl.InitControl(key, this);

                delayTimer = new DispatcherTimer();
                // TimeSpan(days, hours, minutes, seconds, milliseconds), so TextSearchDelay is
                // read as milliseconds.
                delayTimer.Interval = new System.TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                delayTimer.Tick += new System.EventHandler(this.OnDelayTimer);
                // Clearing a box that holds text raises TextChanged, so the clear button also
                // re-runs the search after the delay.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += new TextChangedEventHandler(this.OnSearchTextChanged);
            }
            catch (System.Exception ex)
            {
                EditorApp.Log.Error(ex);
            }
        }

        /// <summary>
        /// 倒计时完成后查询
        /// </summary>
        private void OnDelayTimer(object sender, System.EventArgs e)
        {
            try
            {
                this.OnSearchFolder();
            }
            catch (System.Exception ex)
            {
                EditorApp.Log.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer one-shot: each pause in typing gives at most
                // one search, even when the search throws.
                delayTimer.Stop();
            }
        }

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Restarting on every keystroke debounces typing. For example, with a 300 ms delay
                // and keys 100 ms apart, only one search runs, 300 ms after the last key.
                if (delayTimer.IsEnabled)
                {
                    delayTimer.Stop();
                }
                delayTimer.Start();
            }
            catch (System.Exception ex)
            {
                EditorApp.Log.Error(ex);
            }
        }

        private void OnSearchFolder()
        {
            #region 搜索

            try
            {
                TreeViewSearchTask search = new TreeViewSearchTask();
                search.Key = key;

                // The trimmed name filter is set on every search, whichever radio button is
                // checked.
                string searchText = textBox_Search.Text.Trim();

                //Trim 防止用户输入空格找不到文件
                search.Search[TreeViewSearchType.Name] = searchText;
    
                // At most one status filter is added. The buttons are tested in order and All adds
                // none, so only the name filter applies.
                if (radioButton_All.IsChecked == true)
                { }
                else if (radioButton_Empty.IsChecked == true)
                {
                    search.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist { ExistStatus = ExistFilter.Empty, Type = EDataType.SeniorBooth };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    search.Search[TreeViewSearchType.Online] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    search.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                // The search box is disabled while ToSearch runs and re-enabled afterwards. If
                // ToSearch throws, the catch below logs it and enables the box again.
                this.textBox_Search.IsEnabled = false;
                helper.ToSearch(search);
                this.textBox_Search.IsEnabled = true;
            }
            catch (System.Exception ex)
            {
                EditorApp.Log.Error(ex);
                this.textBox_Search.IsEnabled = true;
            }

            #endregion
        }

        /// <summary>
        /// A status change searches at once instead of going through the delay timer. Checked is
        /// raised only for the newly checked button, so each switch gives one search.
        /// </summary>
        private void OnRadioButtonChecked(object sender, RoutedEventArgs e)
        {
            this.OnSearchFolder();
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 添加完成后关闭窗口
        /// </summary>
        /// <param name="obj"></param>
        private void OnAddComplete(List<long> obj)
        {
            try
            {
                // The close is dispatched to this window's thread at Normal priority, so the
                // callback can arrive from whatever thread the add command uses.
                InvokeHelper.InvokeOnCheck(this, new System.Action(this.OnCloseWindow), System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (System.Exception ex)
            {
                EditorApp.Log.Error(ex);
            }
        }

        private void OnCloseWindow()
        {
            this.Close();
        }

        #endregion

        #region 按钮事件

        /// <summary>
        /// The tree is loaded only after the window is shown, using the key and the parent ids from
        /// the constructor.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                helper.ToLoad(key, parents);
            }
            catch (System.Exception ex)
            {
                EditorApp.Log.Error(ex);
            }
        }

        /// <summary>
        /// Closes without saving; nothing from the editor control is kept.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception ex)
            {
                EditorApp.Log.Error(ex);
            }
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            #region 保存

            try
            {
                // Overwritten before the check, so a refused save still leaves the current
                // selection stored here.
                this.parents = helper.GetSelectGroupIndex();
                // A null or empty selection stops the save, so AddSeniorBooth is never called without
                // target groups.
                if (this.parents == null || this.parents.Count == 0)
                {
                    MessageDialog.Show("保存失败", "应用到分组不能为空", MessageBoxButton.OK);
                    return;
                }

                MSeniorBooth model = MyControl.GetDataModel();

                // Validation runs on the deserialized Content string, not on the model object. A
                // deserialize failure is caught below and nothing is saved.
                Template_SeniorBooth template = MyJson.Deserialize<Template_SeniorBooth>(model.Content);
                //需显示验证
                ValidResult result = SeniorBoothValidate.Validate(key, template);
                // A null result counts as valid. An error with no message still stops the save,
                // showing an empty dialog.
                if (result != null && result.IsError == true)
                {
                    string msg = "";

                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        msg = result.Message;
                    }

                    MessageDialog.Show(msg);
                    return;
                }

                var addModel = this.CreateAddModel(key, model);

                // The window closes only through the completion callback, so it stays open until
                // AddSeniorBooth reports back.
                AddCommand.AddSeniorBooth(key, this.parents, addModel, new System.Action<List<long>>(this.OnAddComplete));//保存模版
            }
            catch (System.Exception ex)
            {
                EditorApp.Log.Error(ex);
            }

            #endregion
        }

        /// <summary>
        /// Builds the model that is actually saved, not the editor's own instance. It logs and
        /// rethrows, so OnSaveClick logs the error a second time and skips AddSeniorBooth.
        /// </summary>
        private MSeniorBooth CreateAddModel(DBKey key, MSeniorBooth aModel)
        {
            MSeniorBooth newModel = new MSeniorBooth();

            try
            {
                // Defaults are set first, so the copied content and the three relation lists below
                // replace any defaults for those fields.
                BSeniorBooth.SetAddDefault(key, newModel);

                newModel.Content = aModel.Content;
                newModel.AppLibRelations = aModel.AppLibRelations;
                newModel.ImageLibRelations = aModel.ImageLibRelations;
                newModel.PhoneLibRelations = aModel.PhoneLibRelations;

                // UpdateRepeat and UpdateBak run after the content is copied, so they work on the
                // final content. If any step throws, the error goes on to the save.
                BSeniorBooth.UpdateRepeat(newModel);
                BSeniorBooth.UpdateBak(newModel);
            }
            catch (System.Exception ex)
            {
                EditorApp.Log.Error(ex);
                throw;
            }

            return newModel;
        }

        #endregion
    }
}
