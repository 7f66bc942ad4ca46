// The logger entry points that the program's code names in Editor.BLL.* namespaces.
// Each is one member handing on to the one logger (EditorLog.Print).
using Editor.Domain.Logging;

namespace Editor.BLL
{
    public static class BLLFactory { public static LogSource GetInstance() { return LogSource.Default; } }
}
