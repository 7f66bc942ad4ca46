// Stand-in for the maker's common library (Pro.Common): its logger entry points.
// Each hands on to the program's one logger (Editor.Domain.Logging.EditorLog).
using Editor.Domain.Logging;

namespace Pro.Common
{
    public static class CommonMethod { public static LogSource Instance() { return LogSource.Default; } }
}
