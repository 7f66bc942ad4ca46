using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Error;
using Editor.Domain.Logging;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// What the edit panels of the idea and keyword tabs share, in AndroidEditHelper's pattern: the
    /// owner sets GetSelectedUuid and calls ToLoadData; the newest load reads the selected row on a
    /// LIFO timer thread and shows it (several rows: empty fields, each field a batch edit).
    /// </summary>
    public abstract class ItemEditHelper<TModel> where TModel : class
    {
        /// <summary>The selected rows' ids (called on the timer thread).</summary>
        public Func<List<long>> GetSelectedUuid;

        protected readonly UserControl _Control;

        protected DBKey _MKey;

        /// <summary>The one selected row, or null (none or several).</summary>
        protected TModel _Model;

        protected List<long> _SelectedUuid = new List<long>();

        private readonly LIFOTaskTimer _Timer;

        private readonly object _LockThis = new object();

        private bool _IsLoaded;

        /// <summary>Set while the fields are filled, so their change events start no edit.</summary>
        private bool _IsShowing;

        protected ItemEditHelper(UserControl aControl)
        {
            _Control = aControl;
            _Timer = new LIFOTaskTimer(WorkTimer_Task);
            _Control.IsEnabled = false;
        }

        public void ToLoadData(DBKey aKey)
        {
            _IsLoaded = false;
            _MKey = aKey;
            _Timer.AddTask(new LIFOTaskState(aKey == null ? null : new object[] { aKey }));
        }

        private void WorkTimer_Task(LIFOTaskState aState)
        {
            try
            {
                if (aState.TaskCancel)
                {
                    return;
                }
                DBKey key = aState.TaskParam == null ? null : ((object[])aState.TaskParam)[0] as DBKey;
                lock (_LockThis)
                {
                    List<long> selected = key == null || GetSelectedUuid == null ? null : GetSelectedUuid();
                    _SelectedUuid = selected ?? new List<long>();
                    TModel model = _SelectedUuid.Count == 1 ? Read(key, _SelectedUuid[0]) : null;
                    _Model = model;
                    InvokeHelper.Invoke(_Control, () =>
                    {
                        _IsShowing = true;
                        try
                        {
                            _Control.IsEnabled = _SelectedUuid.Count > 0;
                            Show(model, _SelectedUuid.Count);
                        }
                        finally
                        {
                            _IsShowing = false;
                        }
                    });
                    _IsLoaded = true;
                }
            }
            catch (Exception ex)
            {
                EditorLog.Print.Error(ex);
            }
        }

        /// <summary>True when an edit may start: loaded, not filling the fields, rows selected.</summary>
        public bool EditCheck()
        {
            return _IsLoaded && !_IsShowing && _MKey != null && _SelectedUuid != null && _SelectedUuid.Count > 0;
        }

        /// <summary>The row with the id (timer thread).</summary>
        protected abstract TModel Read(DBKey aKey, long aUuid);

        /// <summary>Fills the fields (UI thread): the row, or empty for none (aCount 0) or several.</summary>
        protected abstract void Show(TModel aModel, int aCount);

        /// <summary>Saves a text field when it leaves focus with a text other than the one shown.</summary>
        protected void SaveOnLeave(TextBox aBox, Func<TModel, string> aShown, Action<string> aSave)
        {
            aBox.LostFocus += (s, e) =>
            {
                try
                {
                    string shown = _Model == null ? string.Empty : aShown(_Model) ?? string.Empty;
                    if (EditCheck() && aBox.Text.Trim() != shown)
                    {
                        aSave(aBox.Text.Trim());
                    }
                }
                catch (Exception ex)
                {
                    EditorLog.Print.Error(ex);
                }
            };
        }

        /// <summary>Saves the value of a list box of CommonControlItems when the user picks another.</summary>
        protected void SaveOnPick(ComboBox aBox, Func<TModel, int> aShown, Action<object> aSave)
        {
            aBox.SelectedValuePath = "Value";
            aBox.DisplayMemberPath = "Text";
            aBox.SelectionChanged += (s, e) =>
            {
                try
                {
                    var item = aBox.SelectedItem as CommonControlItem;
                    if (EditCheck() && item != null && (_Model == null || Convert.ToInt32(item.Value) != aShown(_Model)))
                    {
                        aSave(item.Value);
                    }
                }
                catch (Exception ex)
                {
                    EditorLog.Print.Error(ex);
                }
            };
        }

        /// <summary>Shows the item of the list box whose value is aValue (none for null).</summary>
        protected static void Pick(ComboBox aBox, int? aValue)
        {
            aBox.SelectedItem = aValue == null ? null : aBox.Items.OfType<CommonControlItem>().FirstOrDefault(i => Convert.ToInt32(i.Value) == aValue.Value);
        }

        /// <summary>The messages of the row's error codes.</summary>
        protected static List<string> Errors(params int[] aCodes)
        {
            return aCodes.Where(c => c != 0).Select(c => ErrorManager.GetValidationResult(c).Message).ToList();
        }

        /// <summary>Opens the text of the box in the browser when it is an http(s) address.</summary>
        protected static void OpenUrl(TextBox aBox)
        {
            Uri uri;
            if (Uri.TryCreate(aBox.Text.Trim(), UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
            }
        }
    }
}
