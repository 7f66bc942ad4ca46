using System;
using System.Threading;
using System.Windows;
using Editor.Domain.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.CustomControls.CustomProgressBar
{
    /// <summary>
    /// The modal dialog behind every command: runs the task's worker on a background thread,
    /// shows its progress, lets the user cancel, and closes when the worker has returned.
    /// </summary>
    public partial class TaskProgressBar : Window
    {
        private readonly TaskCommand _Task;
        private object[] _Args;
        private bool _Finished;

        public TaskProgressBar(TaskCommand aTask, bool allowsCancel = true, bool showLoadImage = false, bool showLog = false)
        {
            InitializeComponent();
            _Task = aTask;
            Title = aTask.Name;
            Owner = System.Windows.Application.Current?.MainWindow;
            if (Owner == null || Owner == this)
            {
                Owner = null;
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            ProgressBar_Value.IsIndeterminate = showLoadImage;
            TextBox_Log.Visibility = showLog ? Visibility.Visible : Visibility.Collapsed;
            Button_Cancel.Visibility = allowsCancel ? Visibility.Visible : Visibility.Collapsed;
            Button_Cancel.Click += (s, e) =>
            {
                _Task.IsCancel = true;
                Button_Cancel.IsEnabled = false;
            };
            // Closing the window while the worker runs asks it to stop (where cancel is allowed); the
            // window closes once the worker has returned.
            Closing += (s, e) =>
            {
                if (!_Finished)
                {
                    _Task.IsCancel = allowsCancel;
                    e.Cancel = true;
                }
            };
            _Task.ValueReported += Task_ValueReported;
            _Task.Completed += Task_Completed;
            _Task.Finished += Task_Finished;
            Loaded += (s, e) => new Thread(() => _Task.Excute(_Args)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Shows the dialog and runs the worker with these arguments; returns when it has finished.
        /// </summary>
        public bool? ShowDialog(params object[] args)
        {
            _Args = args;
            return base.ShowDialog();
        }

        private void Task_ValueReported(double aValue, double aMaximum)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ProgressBar_Value.IsIndeterminate = false;
                ProgressBar_Value.Value = aMaximum > 0 ? aValue / aMaximum : 0;
            }));
        }

        private void Task_Completed(TaskCommand aTask)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                TextBlock_Status.Text = aTask.Message ?? string.Empty;
                TextBox_Log.AppendText((aTask.Message ?? string.Empty) + Environment.NewLine);
            }));
        }

        private void Task_Finished(TaskCommand aTask)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _Finished = true;
                Close();
                // A failed or cancelled task tells the user why; a finished one leaves that to the
                // command's own result dialog.
                if (aTask.IsCompleted && aTask.Result != true && !string.IsNullOrEmpty(aTask.Message))
                {
                    MessageDialog.Show(aTask.Message);
                }
            }));
        }
    }
}
