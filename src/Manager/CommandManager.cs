using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.Manager
{
    /// <summary>
    /// Makes the task behind each command.
    /// </summary>
    public static class CommandManager
    {
        /// <summary>
        /// A new task for the worker, or null when there is no worker to run.
        /// </summary>
        public static TaskCommand CreateCommand(DBKey aKey, string aName, TaskCommand.WorkEventHandler aWorkEvent, ETaskType aTaskType, bool aIsShowNoChange)
        {
            if (aWorkEvent == null)
            {
                return null;
            }
            return new TaskCommand(aKey, aName, aWorkEvent, aTaskType, aIsShowNoChange);
        }
    }
}
