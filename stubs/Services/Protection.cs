// Stand-in for the protection runtime that the program's build was processed with: the string
// decoders, the guards beside them and the runtime's logger. There is no string table here, so
// each decoder returns the id it was given in brackets. Each guard is a fixed answer per id: the
// one its call site needs for the guarded work to run.
using System.Collections.Generic;
using Editor.Domain.Logging;

namespace Editor.Application.Runtime
{
    public static class RuningManage
    {
        /// <summary>Guards whose work runs when the answer is true; the others run on false.</summary>
        private static readonly HashSet<int> _True = new HashSet<int> { 3880, 3884, 3888, 3892, 3896, 3904 };

        public static string constHalp(int aId)
        {
            return "[" + aId + "]";
        }

        public static bool Track(int aId)
        {
            return _True.Contains(aId);
        }
    }
}

namespace StringProtection
{
    public static class ProtectedStrings
    {
        /// <summary>Guards whose work runs when the answer is true; the others run on false.</summary>
        private static readonly HashSet<int> _True = new HashSet<int> { 3952, 3956, 3980, 3984 };

        public static string Get(int aId)
        {
            return "[" + aId + "]";
        }

        public static bool Check(int aId)
        {
            return _True.Contains(aId);
        }
    }
}

namespace Privonex.Tracking
{
    public static class gFPIVGrQyG5BeMmXkT
    {
        public static class QU7Mk48FakjZt8TCqs
        {
            /// <summary>Guards whose work runs when the answer is true; the others run on false.</summary>
            private static readonly HashSet<int> _True = new HashSet<int> { 3100, 3104, 3288, 3300, 3308 };

            public static string cbpWdKUNGhD(int aId)
            {
                return "[" + aId + "]";
            }

            public static bool LxOWd7KMKdI(int aId)
            {
                return _True.Contains(aId);
            }
        }
    }
}

namespace V03JcfcGyG7AIgkrBp
{
    /// <summary>The runtime's logger: hands on to the program's one logger.</summary>
    public static class VHdu4RmhHZNpc22GIH
    {
        public static LogSource E5mXUYRsv()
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
