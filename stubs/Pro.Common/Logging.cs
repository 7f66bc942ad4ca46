// Stand-in for the maker's common library (Pro.Common): its logger entry points.
// Each hands on to the program's one logger (Editor.Domain.Logging.EditorLog).
using Editor.Domain.Logging;

namespace Pro
{
    public static class Global { public static LogSource Instance() { return LogSource.Default; } }

    public static class ExceptionHandle { public static LogSource Error { get { return LogSource.Default; } } }
}

namespace Pro.Common
{
    public static class CommonMethod { public static LogSource Instance() { return LogSource.Default; } }

    public static class VSingleton { public static LogSource VIns { get { return LogSource.Default; } } }

    public static class Singleton { public static LogSource Instance { get { return LogSource.Default; } } }

    public static class Context { public static LogSource Instance() { return LogSource.Default; } }

    public static class Seltetia
    {
        public static class BaseBusiness { public static LogSource AppBaseBusinessIns { get { return LogSource.Default; } } }
    }

    public static class Debuger { public static LogPrinter Print { get { return EditorLog.Print; } } }

    public static class LogOperator { public static LogPrinter Instance { get { return EditorLog.Print; } } }

    public static class CmnDeclare { public static LogSource LogHandler { get { return LogSource.Default; } } }
}

namespace Pro.Common.Config
{
    public static class AppLog { public static LogSource Main { get { return LogSource.Default; } } }
}

namespace Pro.Common.Log
{
    public static class HCLog { public static LogPrinter Print { get { return EditorLog.Print; } } }
}

namespace Pro.Common.Util
{
    public static class ToolLog { public static LogSource GetInstance() { return LogSource.Default; } }
}

namespace Pro.LogPrint
{
    public static class LogPrint { public static LogSource GetInstance() { return LogSource.Default; } }
}

namespace Pro.Common.Interface
{
    /// <summary>The logging service that the application hands out (App.GetService&lt;ILog&gt;()).</summary>
    public interface ILog { LogPrinter Print { get; } }

    /// <summary>The one implementation of <see cref="ILog"/>: the program's logger.</summary>
    public sealed class LogService : ILog { public LogPrinter Print { get { return EditorLog.Print; } } }
}

namespace Pro.ExControls.Windows
{
    /// <summary>Window.MLog, as the edit windows call it: the program's logger.</summary>
    public static class WindowLogExtensions
    {
        extension(System.Windows.Window)
        {
            public static LogPrinter MLog { get { return EditorLog.Print; } }
        }
    }
}
