/*
 * Drives an edit panel for MAndroid records: the AndroidEdit UserControl loads its XAML and
 * creates an AndroidEditHelper that wires the pause combo box, the content button and the status
 * label. The owning code sets GetSelectedUuid and calls ToLoadData with a DBKey, which resets the
 * loaded flag and queues a task on a LIFOTaskTimer. The task's WorkTimer_Task callback takes a
 * lock, then either clears the panel, loads one record through BAndroid.GetByIndex, or switches to
 * batch mode when several ids are selected. Control updates go through InvokeHelper.Invoke. User
 * changes are written with EditCommand.Android_Edit only when EditCheck sees a finished load, a
 * non-empty selection and a key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.SQL.Model;
using System.Collections.Generic;
using System.Linq;
using Editor.BLL.EditorDB;
using Pro;
using Editor.Domain.Common.TaskQueue;
using Editor.Application.Command;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 软件广告自定义类型编辑
    /// </summary>
    public partial class AndroidEdit : UserControl
    {
        /// <summary>
        /// Created in the constructor right after InitializeComponent and kept for the control's
        /// lifetime; outside code reaches it through EditHelper.
        /// </summary>
        private AndroidEditHelper _EditHelper;

        /// <summary>The helper that loads and saves this panel (its owner sets GetSelectedUuid and calls ToLoadData).</summary>
        internal AndroidEditHelper EditHelper { get { return _EditHelper; } }

        public AndroidEdit()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the helper's constructor immediately reads
            // and wires ComboBox_Pause, Button_AndroidEdit and Label_Status, which exist only once
            // the XAML is loaded.
            _EditHelper = new AndroidEditHelper(this);

        }

    }

    /// <summary>
    /// 软件广告自定义类型编辑
    /// </summary>
    public class AndroidEditHelper
    {
        #region 变量

        /// <summary>
        /// 主界面
        /// </summary>
        private AndroidEdit _Control;

        /// <summary>
        /// 获取当前行数据标识
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// 编辑数据模型
        /// </summary>
        private MAndroid _Model;

        /// <summary>
        /// 保存多行时，选择的id链接
        /// </summary>
        private string _SelectionKey = "";

        /// <summary>
        /// 用于多行编辑
        /// </summary>
        private MAndroid _EmptyModel;

        /// <summary>
        /// 窗口初始化
        /// </summary>
        private bool _IsInitialized = false;

        /// <summary>
        /// 窗口是否加载
        /// </summary>
        private bool _IsLoaded = false;

        /// <summary>
        /// 查询key
        /// </summary>
        private DBKey _MKey;

        /// <summary>
        /// 工作对象
        /// </summary>
        private LIFOTaskTimer _Timer;

        /// <summary>
        /// 当前选中的数据标识
        /// </summary>
        private List<long> _SelectedUuid = new List<long>();

        /// <summary>
        /// 锁定使用
        /// </summary>
        private object _LockThis = Pro.Common.MyTools.NewGuid();

        #endregion

        #region 窗口加载

        public AndroidEditHelper(AndroidEdit aControl)
        {
            _Control = aControl;

            Initialized();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialized()
        {
            #region

            // Any exception in this block leaves _IsInitialized false, so EditCheck refuses every
            // edit for the rest of the panel's lifetime.
            try
            {
                //创建timer,加入_Timer
                _Timer = new LIFOTaskTimer(WorkTimer_Task);

                //点击时设置焦点
                this._Control.MouseLeftButtonDown += new MouseButtonEventHandler(_Control_MouseLeftButtonDown);

                //控件数据绑定
                this._Control.ComboBox_Pause.SelectedValuePath = "Value";
                this._Control.ComboBox_Pause.DisplayMemberPath = "Text";
                // Items are CommonControlItem objects whose Value is later cast to EPause;
                // starting with no selected item means no pause state is shown before a record
                // loads.
                this._Control.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                this._Control.ComboBox_Pause.SelectedItem = null;

                //事件
                this._Control.ComboBox_Pause.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Pause_SelectionChanged);
                // The content button stays off until SetControlData shows a single loaded record.
                this._Control.Button_AndroidEdit.IsEnabled = false;
                this._Control.Button_AndroidEdit.Click += new RoutedEventHandler(Button_AndroidEdit_Click);

                this._Control.Label_Status.Content = "";

                //可以保存
                _IsInitialized = true;

            }
            catch (Exception ex)
            {
                // Like most methods in this class, failures are logged through ExceptionHandle and
                // not rethrown, so a failed step leaves the panel as it was.
                ExceptionHandle.Error.Print.Error(ex);
            }

            #endregion
        }

        /// <summary>
        /// Opens the content dialog for the single loaded record; in batch mode _Model is null, so
        /// even a click that got through would do nothing.
        /// </summary>
        private void Button_AndroidEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //启用模块提示窗口
                if (!EditCheck())
                {
                    return;
                }

                //无状态
                if (_Model == null)
                {
                    return;
                }

                //提示窗口
                TemplateControls.EditWindows.AndroidEditWindow aWindow = new TemplateControls.EditWindows.AndroidEditWindow(_MKey, _Model);
                aWindow.Owner = System.Windows.Application.Current.MainWindow;
                aWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // ShowDialog blocks until the dialog closes, so IsOK and ReturnData are read only
                // after the user has finished.
                aWindow.ShowDialog();

                //Cancel
                if (!aWindow.IsOK)
                {
                    // Only a confirmed dialog writes: ReturnData goes to the Content column of
                    // every id in _SelectedUuid, which on this path is the one loaded row.
                    return;
                }

                //执行动态修改
                EditCommand.Android_Edit(_MKey, _SelectedUuid, DBColumnName.Content, aWindow.ReturnData);

            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);

            }
        }


        /// <summary>
        /// 点击设置焦点
        /// </summary>
        void _Control_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Called with the panel itself, so the search for a focusable element starts at
                // the panel's parent.
                SetFocusToParent(this._Control);

            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }
        }


        /// <summary>
        /// 启用状态
        /// </summary>
        void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            #region

            try
            {
                // Refuses writes until a load has completed for the current key and selection.
                if (!EditCheck())
                {
                    return;
                }

                // A null selection, as set by ClearControlData and SetControlMulti, still raises
                // this event but writes nothing.
                if (_Control.ComboBox_Pause.SelectedItem != null)
                {

                    EPause aValue = (EPause)((CommonControlItem)_Control.ComboBox_Pause.SelectedItem).Value;
                    if (_Model != null)
                    {
                        // With one record loaded, a write happens only when the chosen value
                        // differs from the stored Pause, so selecting the record's own value, as
                        // SetControlData does, issues no edit.
                        if (_Model.Pause != aValue)
                        {
                            EditCommand.Android_Edit(_MKey, _SelectedUuid, DBColumnName.MAndroid.Pause, aValue);
                        }
                    }
                    else
                    {
                        // In batch mode _Model is null, so any chosen value is written to every
                        // selected id.
                        EditCommand.Android_Edit(_MKey, _SelectedUuid, DBColumnName.MAndroid.Pause, aValue);
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }

            #endregion

        }


        #endregion

        #region 数据加载


        /// <summary>
        /// 刷新数据
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            #region 

            try
            {
                // Cleared first so EditCheck refuses edits from the moment a new key arrives until
                // the queued task has finished loading.
                _IsLoaded = false;
                _MKey = aKey;

                if (aKey == null)
                {
                    // A null key queues a task with no parameter, which WorkTimer_Task handles by
                    // clearing and disabling the panel.
                    _Timer.AddTask(new LIFOTaskState(null));
                    return;
                }
                else
                {
                    //为避免锁死数据库在线程最后执行
                    _Timer.AddTask(new LIFOTaskState(new object[] { _MKey }));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }
            #endregion
        }

        /// <summary>
        /// 线程执行对象
        /// </summary>
        private void WorkTimer_Task(LIFOTaskState aState)
        {
            #region

            // The load path and the clear path both hold _LockThis, so they never run at the same
            // time.
            try
            {
                //取最后一个任务
                if (aState != null && aState.TaskParam != null)
                {
                    // A task already superseded when it starts is dropped before it touches shared
                    // state.
                    if (aState.TaskCancel)
                    {
                        return;
                    }

                    // TaskParam is the one-element array built in ToLoadData, so index 0 holds the
                    // DBKey.
                    DBKey aKey = ((object[])aState.TaskParam)[0] as DBKey;

                    // Checked again just before taking the lock, so a task superseded while
                    // waiting skips the load.
                    if (aState.TaskCancel)
                    {
                        return;
                    }

                    lock (_LockThis)
                    {
                        RefreshData(aKey);

                        // A newer selection came while this one loaded: editing stays refused
                        // until that one has loaded.
                        if (aState.TaskCancel)
                        {
                            _IsLoaded = false;
                        }
                    }
                }
                else
                {
                    // Clear tasks are likewise skipped once superseded, so an older clear does not
                    // undo a newer load.
                    if (aState.TaskCancel)
                    {
                        return;
                    }

                    lock (_LockThis)
                    {
                        // Runs for a null key: state and controls are reset and the whole panel is
                        // disabled.
                        ToClear();

                        EnableControl(false);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }
            #endregion
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshData(DBKey aKey)
        {
            #region

            try
            {
                // A clear still running when ToLoadData set the key may have reset it.
                _MKey = aKey;

                //取得当前uuid
                _SelectedUuid = new List<long>();
                // Without a GetSelectedUuid delegate the selection stays empty and the panel is
                // cleared below; a null result from the delegate is treated the same way.
                if (GetSelectedUuid != null)
                {
                    _SelectedUuid = GetSelectedUuid();
                }

                //未选择数据
                if (_SelectedUuid == null || _SelectedUuid.Count == 0)
                {
                    // ToClear also nulls _MKey, so with no rows selected EditCheck fails until a
                    // later load.
                    ToClear();
                    EnableControl(false);
                    return;
                }


                //多选
                if (_SelectedUuid.Count > 1)
                {

                    //启用控件
                    EnableControl(true);

                    //错误信息
                    SetControlErrorMsg(null);

                    //id组合
                    string aSelectionKey = CreateSelectionKey(_SelectedUuid);

                    //bind数据
                    if (aSelectionKey != _SelectionKey)
                    {

                        // Controls are reset to batch state only when the selection key changes,
                        // so reloading the same multi-selection keeps whatever the pause box
                        // currently shows.
                        _SelectionKey = aSelectionKey;
                        _EmptyModel = new MAndroid();

                        // SetControlMulti clears the pause box and disables the content button, so
                        // batch edits start from no value.
                        SetControlMulti();
                    }

                    // No single model exists in batch mode, which blocks the content dialog and
                    // makes every pause choice a write.
                    _Model = null;
                    _IsLoaded = true;
                }
                else if (_SelectedUuid.Count == 1)
                {

                    //启用控件
                    EnableControl(true);

                    // An empty column array is passed to the lookup; if no record comes back, the
                    // controls are not refilled but the panel is still marked loaded.
                    _Model = BAndroid.GetByIndex(aKey, _SelectedUuid.First(), new SqlColumn[] { });

                    if (_Model != null)
                    {
                        //错误信息
                        SetControlErrorMsg(_Model);

                        //数据源
                        SetControlData(_Model);
                    }

                    // Resetting the key makes the next multi-selection rebind even if it matches
                    // the one before this single-row load.
                    _SelectionKey = "";
                    _EmptyModel = null;

                    _IsLoaded = true;
                }

            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }
            #endregion
        }

        /// <summary>
        /// 创建id组合
        /// </summary>
        private string CreateSelectionKey(List<long> aSelectedUuid)
        {
            #region

            string aSelectionKey = string.Empty;
            try
            {
                // The key samples the selection instead of listing every id: count, first, middle
                // (index count / 2) and last. E.g. ids [10, 20, 30, 40, 50] give center 2 and
                // "5|||:10|||:30|||:50"; any two selections that agree on these four values yield
                // the same key.
                int aCount = aSelectedUuid.Count;

                if (aCount == 1)
                {
                    // RefreshData calls this only for more than one id, so this branch is not
                    // reached from this file.
                    aSelectionKey = aCount + "|||:" + aSelectedUuid[0].ToString();
                }
                else if (aCount == 2)
                {
                    aSelectionKey = aCount + "|||:" + aSelectedUuid[0].ToString() + "|||:" + aSelectedUuid[1].ToString();
                }
                else
                {
                    int aCenter = aCount / 2;
                    aSelectionKey = aCount + "|||:" + aSelectedUuid[0].ToString() + "|||:" + aSelectedUuid[aCenter].ToString() + "|||:" + aSelectedUuid[aCount - 1].ToString();
                }

            }
            catch (Exception ex)
            {
                // On an exception the empty string is returned; for example, an empty list falls
                // to the last branch, where reading element 0 throws.
                ExceptionHandle.Error.Print.Error(ex);
            }
            return aSelectionKey;
            #endregion
        }

        #endregion

        #region 工具

        /// <summary>
        /// 是否可以编辑
        /// </summary>
        public bool EditCheck()
        {
            #region

            // Guards every user edit: initialization, a finished load, a non-empty selection and a
            // current key must all hold.
            try
            {
                //窗口加载相子，切换快而导致ClassId为null情况
                if (_IsLoaded && _IsInitialized && _SelectedUuid != null && _SelectedUuid.Count > 0 && _MKey != null)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
                return false;
            }
            #endregion
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void ToClear()
        {
            #region

            // Resets the key and selection as well, so after a clear EditCheck rejects edits; the
            // callers in this file run it while holding _LockThis.
            _MKey = null;
            _SelectedUuid = new List<long>();

            _Model = null;

            _SelectionKey = "";
            _EmptyModel = null;

            SetControlErrorMsg(null);

            ClearControlData();

            #endregion
        }

        /// <summary>
        /// 启用控件
        /// </summary>
        public void EnableControl(bool value)
        {
            #region

            try
            {
                // Disabling the whole UserControl turns off every child control at once.
                InvokeHelper.Invoke(_Control, new Action(
                delegate()
                {
                    _Control.IsEnabled = value;
                }));
            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }

            #endregion
        }

        #endregion

        #region 界面控件赋值


        /// <summary>
        /// 错误提示信息
        /// </summary>
        private void SetControlErrorMsg(MAndroid aModel = null)
        {
            #region

            try
            {
                // A null model, passed for clears and batch mode, shows an empty error list.
                if (aModel == null)
                {
                    InvokeHelper.Invoke(_Control, new Action(
                    delegate()
                    {
                        _Control.Record_Error.ErrorSource = new List<string>();
                    }));

                    return;
                }

                // A status of zero means no problem; each non-zero conflict or repeat status adds
                // the message ErrorManager returns for it.
                List<string> aErrorMsg = new List<string>();

                //状态码
                if (aModel.ConflictsStatus != 0)
                {
                    aErrorMsg.Add(ErrorManager.GetValidationResult(aModel.ConflictsStatus).Message);
                }

                //状态码
                if (aModel.RepeatStatus != 0)
                {
                    aErrorMsg.Add(ErrorManager.GetValidationResult(aModel.RepeatStatus).Message);
                }

                //本地上传错误码
                List<LocalStatusModel> aLocalStatus = JsonHelper.Deserialize<List<LocalStatusModel>>(aModel.LocalStatus);
                // LocalStatus holds JSON for a list of LocalStatusModel; each entry's ErrorCode
                // adds one message, and a null or empty list adds none.
                if (aLocalStatus != null && aLocalStatus.Count > 0)
                {
                    foreach (LocalStatusModel item in aLocalStatus)
                    {
                        aErrorMsg.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }

                //合并错误包括后台，缓存
                InvokeHelper.Invoke(_Control, new Action(
                delegate()
                {
                    // The whole list replaces the previous ErrorSource in one assignment.
                    _Control.Record_Error.ErrorSource = aErrorMsg;
                }));

            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }
            #endregion
        }

        /// <summary>
        /// 清空控件数据
        /// </summary>
        public void ClearControlData()
        {
            #region

            try
            {
                InvokeHelper.Invoke(_Control, new Action(
                delegate()
                {
                    // Removing the pause selection raises SelectionChanged with nothing selected,
                    // which the handler ignores.
                    _Control.Button_AndroidEdit.IsEnabled = false;
                    _Control.Label_Status.Content = "";
                    _Control.ComboBox_Pause.SelectedItem = null;
                }));

            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }
            #endregion
        }

        /// <summary>
        /// 多行
        /// </summary>
        public void SetControlMulti()
        {
            #region

            try
            {
                InvokeHelper.Invoke(_Control, new Action(
                delegate()
                {
                    _Control.Button_AndroidEdit.IsEnabled = false;
                    // Marks batch editing; the content button is off because the dialog needs a
                    // single model.
                    _Control.Label_Status.Content = "(批量修改)";
                    _Control.ComboBox_Pause.SelectedItem = null;
                }));

            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }
            #endregion
        }

        /// <summary>
        /// 界面赋值
        /// </summary>
        /// <param name="aModel"></param>
        private void SetControlData(MAndroid aModel)
        {
            #region

            try
            {
                InvokeHelper.Invoke(_Control, new Action(
                delegate()
                {
                    _Control.Button_AndroidEdit.IsEnabled = true;
                    // The status label shows the data attached to the record's OnlineStatus enum
                    // value by GetAttachBinderData.
                    _Control.Label_Status.Content = Pro.Common.EnumExtensions.GetAttachBinderData(aModel.OnlineStatus);

                    foreach (CommonControlItem item in _Control.ComboBox_Pause.ItemsSource)
                    {
                        // Items are matched by integer value against the model's Pause; if none
                        // matches, the previous selection stays.
                        if ((int)item.Value == (int)aModel.Pause)
                        {
                            _Control.ComboBox_Pause.SelectedItem = item;
                            break;

                        }
                    }

                }));

            }
            catch (Exception ex)
            {
                ExceptionHandle.Error.Print.Error(ex);
            }

            #endregion
        }

        /// <summary>
        /// 将焦点设置到可获得焦点的父对象
        /// </summary>
        private void SetFocusToParent(FrameworkElement aFocusItem)
        {
            #region

            // With no panel there is nothing to start the search from.
            if (this._Control == null)
            {
                return;
            }

            //遍历 要设置焦点的对象的父对象，直到它等于null，或找到具有Focusable属性的父对象
            InvokeHelper.Invoke(_Control, new Action(
            delegate()
            {
                // Walks up the Parent chain until it finds an element with Focusable set or runs
                // out of parents, then makes that element the focused element of the clicked
                // element's focus scope.
                UIElement parentElement = (UIElement)aFocusItem.Parent;
                while (parentElement != null && !parentElement.Focusable)
                {
                    parentElement = (UIElement)((FrameworkElement)parentElement).Parent;
                }

                //设置焦点
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(aFocusItem), parentElement);
            }));

            #endregion
        }

        #endregion
    }
}
