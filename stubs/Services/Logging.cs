// Stand-ins for the maker's logging libraries (LogHelpers, Privonex.Tracking's SysLog,
// Privonex.Platform.Logging): each entry point hands on to the program's one logger.
using Editor.Domain.Logging;

namespace LogHelpers
{
    public static class LogManager { public static LogSource CreateWriteLog() { return LogSource.Default; } }
}

namespace Privonex.Tracking
{
    public static class SysLog { public static LogSource Handle { get { return LogSource.Default; } } }
}

namespace Privonex.Platform.Logging
{
    public static class Logger { public static void ErrorFormat(string aMessage) { EditorLog.Print.Error(aMessage); } }
}
