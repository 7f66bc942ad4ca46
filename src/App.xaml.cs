/*
 * Starts the program by making EditorWindow the application's MainWindow, which the centre actions
 * use as the owner of their dialogs. It also keeps a table of services keyed by type that
 * GetService reads, and the constructor puts only an ILog service into it. Exceptions reaching the
 * dispatcher are logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Editor.Application.MainWindow;
using Editor.Domain.Logging;

namespace Editor.Application
{
    /// <summary>
    /// The program's start: opens the main window and keeps the services that the code asks for.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private readonly Dictionary<Type, object> _Services = new Dictionary<Type, object>();

        public App()
        {
            Instance = this;
            _Services[typeof(Pro.Common.Interface.ILog)] = new Pro.Common.Interface.LogService();
            DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        public static App Instance { get; private set; }

        public T GetService<T>()
        {
            object service;
            // A type never put in the table yields default(T), which is null for interfaces and
            // classes, so callers have to check the result.
            return _Services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var window = new EditorWindow();
            MainWindow = window;
            window.Show();
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            EditorLog.Print.Error(e.Exception);
            // Marking the exception handled keeps the application running after the error instead
            // of letting it end.
            e.Handled = true;
        }
    }
}
