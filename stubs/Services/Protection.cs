// Stand-in for the protection runtime that the program's build was processed with: the string
// decoders, the guards beside them and the runtime's logger. There is no string table here, so
// each decoder returns the id it was given in brackets. Each guard gives one fixed answer: the
// one its call sites need for the guarded work to run.
using Editor.Domain.Logging;

namespace Editor.Application.Runtime
{
    public static class RuningManage
    {
        public static string constHalp(int aId)
        {
            return "[" + aId + "]";
        }

        /// <summary>The guarded work runs when the answer is true.</summary>
        public static bool Track(int aId)
        {
            return true;
        }
    }
}

namespace StringProtection
{
    public static class ProtectedStrings
    {
        public static string Get(int aId)
        {
            return "[" + aId + "]";
        }

        /// <summary>The guarded work runs when the answer is true.</summary>
        public static bool Check(int aId)
        {
            return true;
        }
    }
}

namespace Privonex.Tracking
{
    public static class ProtectionRuntime
    {
        public static class Strings
        {
            public static string Get(int aId)
            {
                return "[" + aId + "]";
            }

            /// <summary>The guarded work runs when the answer is false.</summary>
            public static bool Skip(int aId)
            {
                return false;
            }
        }
    }
}

namespace Editor.Application.Runtime
{
    /// <summary>The runtime's logger: hands on to the program's one logger.</summary>
    public static class RuntimeLog
    {
        public static LogSource GetLogger()
        {
            return LogSource.Default;
        }
    }
}

namespace Pro.Common
{
    /// <summary>The string tables of the maker's runtime; GetString returns the id in brackets.</summary>
    public enum EStringTable
    {
        Manager,
        Tip
    }

    public static class EStringTableExtensions
    {
        public static string GetString(this EStringTable aTable, int aId)
        {
            return "[" + aId + "]";
        }
    }
}
