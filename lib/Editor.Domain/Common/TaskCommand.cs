using System;
using Editor.Domain.CommEnum;
using Editor.Domain.Logging;

namespace Editor.Domain.Common
{
    /// <summary>
    /// One unit of background work: the worker, its cancel flag, its progress and its result.
    /// A worker completes it once with true (done), false (failed) or null (cancelled or broken).
    /// </summary>
    public class TaskCommand
    {
        public delegate void WorkEventHandler(TaskCommand aTask, object[] aArgs);

        private readonly WorkEventHandler _WorkEvent;
        private readonly object _Lock = new object();

        public TaskCommand(DBKey aKey, string aName, WorkEventHandler aWorkEvent, ETaskType aTaskType, bool aIsShowNoChange)
        {
            Key = aKey;
            Name = aName;
            _WorkEvent = aWorkEvent;
            TaskType = aTaskType;
            IsShowNoChange = aIsShowNoChange;
        }

        public DBKey Key { get; private set; }

        public string Name { get; private set; }

        public ETaskType TaskType { get; private set; }

        public bool IsShowNoChange { get; private set; }

        /// <summary>Set by the user (the progress dialog's cancel); workers stop when they see it.</summary>
        public bool IsCancel { get; set; }

        public bool IsCompleted { get; private set; }

        public bool? Result { get; private set; }

        public object Data { get; private set; }

        public string Message { get; private set; }

        public int Code { get; private set; }

        /// <summary>Raised once, by the first Complate.</summary>
        public event Action<TaskCommand> Completed;

        /// <summary>Raised with (done, total) as the worker reports progress.</summary>
        public event Action<double, double> ValueReported;

        /// <summary>Raised when the worker has returned, whether or not it completed the task.</summary>
        public event Action<TaskCommand> Finished;

        public void Complate(bool? result = null, object data = null, string language = null, int code = 0)
        {
            lock (_Lock)
            {
                if (IsCompleted)
                {
                    return;
                }
                IsCompleted = true;
                Result = result;
                Data = data;
                Message = language;
                Code = code;
            }
            Completed?.Invoke(this);
        }

        public void ReportValue(double aValue, double aMaximum)
        {
            ValueReported?.Invoke(aValue, aMaximum);
        }

        /// <summary>
        /// Runs the worker on the calling thread with the given arguments.
        /// </summary>
        public void Excute(object[] args)
        {
            try
            {
                _WorkEvent?.Invoke(this, args ?? new object[0]);
            }
            catch (Exception ex)
            {
                EditorLog.Print.Error(Name, ex);
                Complate(null, null, ex.Message);
            }
            finally
            {
                Finished?.Invoke(this);
            }
        }
    }
}
