// The logger entry points that the program's code names in Editor.Application.* namespaces.
// Each is one member handing on to the one logger (EditorLog.Print).
using System;
using Editor.Domain.Logging;

namespace Editor.Application.Common
{
    public static class LogTrace { public static LogSource FrameLogger { get { return LogSource.Default; } } }

    public static class SystemContext { public static LogSource Instance { get { return LogSource.Default; } } }
}

namespace Editor.Application.Messaging
{
    public static class MessageManager { public static LogPrinter Print { get { return EditorLog.Print; } } }
}

namespace Editor.Application.Util
{
    public static class LogUtil { public static void Error(Exception aException) { EditorLog.Print.Error(aException); } }
}
