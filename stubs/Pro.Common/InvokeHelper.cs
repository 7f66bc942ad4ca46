// Stand-in for the maker's common library (Pro.Common): runs UI work on the dispatcher.
// The namespace is the one the program's code names; it lives here because it is WPF.
using System;
using System.Windows.Threading;

namespace Editor.Domain.Common
{
    /// <summary>
    /// Runs an action synchronously on the dispatcher of the given object, or on the
    /// application's dispatcher when the object is null. On that dispatcher's own thread
    /// the action runs at once; with no application it runs on the calling thread.
    /// </summary>
    public static class InvokeHelper
    {
        public static void Invoke(this DispatcherObject aObject, Action aAction)
        {
            Run(aObject, aAction, DispatcherPriority.Normal);
        }

        public static void Invoke(this DispatcherObject aObject, Action aAction, DispatcherPriority aPriority)
        {
            Run(aObject, aAction, aPriority);
        }

        public static void InvokeOnCheck(this DispatcherObject aObject, Action aAction)
        {
            Run(aObject, aAction, DispatcherPriority.Normal);
        }

        public static void InvokeOnCheck(this DispatcherObject aObject, Action aAction, DispatcherPriority aPriority)
        {
            Run(aObject, aAction, aPriority);
        }

        private static void Run(DispatcherObject aObject, Action aAction, DispatcherPriority aPriority)
        {
            if (aAction == null)
            {
                return;
            }
            Dispatcher dispatcher = aObject != null ? aObject.Dispatcher : System.Windows.Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                aAction();
            }
            else
            {
                dispatcher.Invoke(aAction, aPriority);
            }
        }
    }
}
