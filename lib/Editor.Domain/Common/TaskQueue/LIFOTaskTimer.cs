using System;
using System.Threading;
using Editor.Domain.Logging;

namespace Editor.Domain.Common.TaskQueue
{
    /// <summary>One queued request: its parameters, and whether a newer request has replaced it.</summary>
    public class LIFOTaskState
    {
        public LIFOTaskState(object[] aParam)
        {
            TaskParam = aParam;
        }

        public object TaskParam { get; private set; }

        public bool TaskCancel { get; internal set; }
    }

    /// <summary>
    /// Runs requests on a background thread, newest first: adding a request cancels every earlier
    /// one, so of a burst of requests only the last is worked.
    /// </summary>
    public class LIFOTaskTimer
    {
        private readonly Action<LIFOTaskState> _Work;
        private readonly object _Lock = new object();
        private LIFOTaskState _Next;
        private LIFOTaskState _Running;
        private bool _IsRunning;

        public LIFOTaskTimer(Action<LIFOTaskState> aWork)
        {
            _Work = aWork;
        }

        public void AddTask(LIFOTaskState aState)
        {
            lock (_Lock)
            {
                if (_Next != null) _Next.TaskCancel = true;
                if (_Running != null) _Running.TaskCancel = true;
                _Next = aState;
                if (_IsRunning) return;
                _IsRunning = true;
            }
            ThreadPool.QueueUserWorkItem(_ => RunAll());
        }

        private void RunAll()
        {
            while (true)
            {
                lock (_Lock)
                {
                    _Running = _Next;
                    _Next = null;
                    if (_Running == null)
                    {
                        _IsRunning = false;
                        return;
                    }
                }
                try
                {
                    _Work(_Running);
                }
                catch (Exception ex)
                {
                    EditorLog.Print.Error(ex);
                }
            }
        }
    }
}
