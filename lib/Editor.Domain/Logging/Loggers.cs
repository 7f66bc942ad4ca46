// The logger entry points that the program's code names in Editor.Domain.* namespaces.
// Each is one member handing on to the one logger (EditorLog.Print).
using System;
using Editor.Domain.Logging;

namespace Editor.Domain
{
    /// <summary>
    /// Hands back the printer itself, so callers write LogUtil.Print.Error(...); the members that
    /// return LogSource need one more .Print step, and both paths end at EditorLog.Print.
    /// </summary>
    public static class LogUtil { public static LogPrinter Print { get { return EditorLog.Print; } } }

    /// <summary>
    /// Returns the shared LogSource.Default, so DomainGlobal.CurEnvir.Print is EditorLog.Print.
    /// </summary>
    public static class DomainGlobal { public static LogSource CurEnvir { get { return LogSource.Default; } } }

    public static class MelvinoToolLib { public static LogSource PG { get { return LogSource.Default; } } }

    public static class Program { public static LogSource iCore { get { return LogSource.Default; } } }

    public static class SingleTon { public static LogPrinter Print { get { return EditorLog.Print; } } }

    public static class PubMaster { public static LogSource Current { get { return LogSource.Default; } } }
}

namespace Editor.Domain.Context
{
    public static class ContextServices { public static LogSource Instance { get { return LogSource.Default; } } }
}

namespace Editor.Domain.Common
{
    /// <summary>
    /// Offers both property forms (Log, LogManager) and method forms (GetInstance, GetLogger,
    /// Instance); all five yield LogSource.Default, so any of them leads to the same logger.
    /// </summary>
    public static class LogHelper
    {
        public static LogSource Log { get { return LogSource.Default; } }

        public static LogSource LogManager { get { return LogSource.Default; } }

        public static LogSource GetInstance() { return LogSource.Default; }

        public static LogSource GetLogger() { return LogSource.Default; }

        public static LogSource Instance() { return LogSource.Default; }
    }

    /// <summary>
    /// Passes the exception to LogPrinter.Error(Exception), which logs the exception's own Message
    /// with it; a null exception gives a null message through the ?. operator.
    /// </summary>
    public static class Log { public static void Error(Exception aException) { EditorLog.Print.Error(aException); } }

    /// <summary>
    /// Both shapes in one class: Print reaches the printer directly, GetInstance().Print reaches it
    /// through LogSource.
    /// </summary>
    public static class LogFactory
    {
        public static LogPrinter Print { get { return EditorLog.Print; } }

        public static LogSource GetInstance() { return LogSource.Default; }
    }

    public static class MyIoc { public static LogSource Instance { get { return LogSource.Default; } } }

    public static class Ioc { public static LogSource Default { get { return LogSource.Default; } } }

    public static class HttpCommon { public static LogSource Instance { get { return LogSource.Default; } } }

    public static class EditorInterface { public static LogSource Instance { get { return LogSource.Default; } } }

    /// <summary>
    /// Here the printer is reached through a property named Log, so callers write
    /// EditorApp.Log.Error(...).
    /// </summary>
    public static class EditorApp { public static LogPrinter Log { get { return EditorLog.Print; } } }

    /// <summary>
    /// A method, so it is called with parentheses: AppLogger.Current().Print.
    /// </summary>
    public static class AppLogger { public static LogSource Current() { return LogSource.Default; } }

    public static class ProLibrary { public static LogSource Log { get { return LogSource.Default; } } }
}

namespace Editor.Domain.Common.Tracking
{
    public static class Log4NetHelper { public static LogSource GetLogger() { return LogSource.Default; } }
}

namespace Editor.Domain.EditorModel.Page
{
    public static class PrivonexHelper { public static LogPrinter Print { get { return EditorLog.Print; } } }
}

namespace Editor.Domain.Template
{
    /// <summary>
    /// GetInstance is a property here, not a method, so it is written without parentheses:
    /// MyLogger.GetInstance.Print.
    /// </summary>
    public static class MyLogger { public static LogSource GetInstance { get { return LogSource.Default; } } }
}

namespace Editor.Domain.Util
{
    /// <summary>
    /// One more direct route to EditorLog.Print, under Editor.Domain.Util.
    /// </summary>
    public static class Logerror { public static LogPrinter Print { get { return EditorLog.Print; } } }
}
