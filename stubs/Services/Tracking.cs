// Stand-in for the usage-tracking services (Privonex.Tracking and Jwsem.Tracking): each click
// that the program reports is written to the program's log instead of being sent anywhere.
using Editor.Domain.Logging;

namespace Privonex.Tracking
{
    using Privonex.Tracking.model;

    public enum EDepth
    {
        Form,
        L0,
        Data
    }

    public static class TrackingManager
    {
        public static void Click(EModuleCode aModule, long aId, string aName, EDepth aDepth = default(EDepth), string aExtra = "")
        {
            TrackingLog.Write("Privonex", aModule.ToString(), aId, aName, aDepth.ToString(), aExtra);
        }
    }
}

namespace Privonex.Tracking.model
{
    public enum EModuleCode
    {
        Editor,
        EDITOR = Editor,
        投放编辑,
        badvancenewb,
        RecycleBin,
        CL_Add,
        PC
    }
}

namespace Jwsem.Tracking
{
    using Jwsem.Tracking.model;

    public enum EDepth
    {
        Form,
        L0,
        Data
    }

    public static class TrackingManager
    {
        public static void Click(EModuleCode aModule, long aId, string aName, EDepth aDepth = default(EDepth), string aExtra = "")
        {
            Privonex.Tracking.TrackingLog.Write("Jwsem", aModule.ToString(), aId, aName, aDepth.ToString(), aExtra);
        }
    }
}

namespace Jwsem.Tracking.model
{
    public enum EModuleCode
    {
        Editor,
        EDITOR = Editor,
        投放编辑,
        badvancenewb,
        RecycleBin,
        CL_Add,
        PC
    }

    public enum EPCFunctionID
    {
        BatchEdit,
        PhoneNumber,
        Report
    }
}

namespace Privonex.Tracking
{
    /// <summary>Writes one tracked click as a line of the log.</summary>
    internal static class TrackingLog
    {
        internal static void Write(string aService, string aModule, long aId, string aName, string aDepth, string aExtra)
        {
            EditorLog.Print.Info(string.Format("Tracking {0}: module={1} id={2} name={3} depth={4} extra={5}", aService, aModule, aId, aName, aDepth, aExtra));
        }
    }
}
