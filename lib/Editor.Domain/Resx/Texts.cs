/*
 * Exposes the domain's localised UI strings as static properties, each reading the resource whose
 * key is the property's own name through one shared ResourceManager. A read goes property, then
 * Texts.Get, then ResourceManager.GetString, which looks the key up for the current UI culture and
 * falls back to the neutral resources. A key found nowhere yields the key itself, so the UI shows,
 * for example, "Plan_Edit" instead of null. Every getter does a fresh lookup rather than caching,
 * so a change of UI culture shows on the next read. Because nameof supplies the key, renaming a
 * property changes the resource it reads, and the resx entry must be renamed with it.
 */
using System.Resources;

namespace Editor.Domain.Resx
{
    /// <summary>The domain's UI texts (Texts.resx): task captions and results of the commands.</summary>
    internal static class Texts
    {
        /// <summary>
        /// The base name must equal the embedded resource's full name in this assembly; the manager
        /// is created once and shared by every getter in the file.
        /// </summary>
        private static readonly ResourceManager _Manager = new ResourceManager("Editor.Domain.Resx.Texts", typeof(Texts).Assembly);

        /// <summary>
        /// Returns the text for the key, or the key unchanged when GetString gives null; e.g.
        /// Get("Command_DoSuc") with no such entry returns "Command_DoSuc". If no resource set can
        /// be found at all, GetString throws MissingManifestResourceException instead, which this
        /// fallback does not catch.
        /// </summary>
        internal static string Get(string aKey)
        {
            return _Manager.GetString(aKey) ?? aKey;
        }
    }

    /// <summary>Captions and results of the edit commands.</summary>
    public static class Resx_Command
    {
        /// <summary>
        /// nameof(Account_Edit) is the string "Account_Edit", so the key is tied to the property
        /// name at compile time.
        /// </summary>
        public static string Account_Edit { get { return Texts.Get(nameof(Account_Edit)); } }
        public static string Plan_Edit { get { return Texts.Get(nameof(Plan_Edit)); } }
        public static string Keyword_Edit { get { return Texts.Get(nameof(Keyword_Edit)); } }
        public static string Group_Edit { get { return Texts.Get(nameof(Group_Edit)); } }
        public static string Idea_Edit { get { return Texts.Get(nameof(Idea_Edit)); } }
        public static string Android_Edit { get { return Texts.Get(nameof(Android_Edit)); } }
        public static string Ios_Edit { get { return Texts.Get(nameof(Ios_Edit)); } }
        public static string Phone_Edit { get { return Texts.Get(nameof(Phone_Edit)); } }
        public static string Sublink_Edit { get { return Texts.Get(nameof(Sublink_Edit)); } }
        public static string Highlight_Edit { get { return Texts.Get(nameof(Highlight_Edit)); } }
        /// <summary>
        /// Keys are just the property names and need not follow the creative class names: this
        /// reads "Css_Edit", not a key built from MSeniorCss.
        /// </summary>
        public static string Css_Edit { get { return Texts.Get(nameof(Css_Edit)); } }
        public static string Picture_Edit { get { return Texts.Get(nameof(Picture_Edit)); } }
        public static string Golden_Edit { get { return Texts.Get(nameof(Golden_Edit)); } }
        public static string MultiApp_Edit { get { return Texts.Get(nameof(MultiApp_Edit)); } }
        public static string Booth_Edit { get { return Texts.Get(nameof(Booth_Edit)); } }
        public static string Booking_Edit { get { return Texts.Get(nameof(Booking_Edit)); } }
        public static string Detail_Edit { get { return Texts.Get(nameof(Detail_Edit)); } }
        public static string Hunter_Edit { get { return Texts.Get(nameof(Hunter_Edit)); } }
        /// <summary>
        /// This and the three Command_ properties below are task and result texts rather than edit
        /// captions, read the same way.
        /// </summary>
        public static string TaskState_Cancel { get { return Texts.Get(nameof(TaskState_Cancel)); } }
        public static string Command_DoSuc { get { return Texts.Get(nameof(Command_DoSuc)); } }
        public static string Command_DoFail { get { return Texts.Get(nameof(Command_DoFail)); } }
        public static string Command_DoException { get { return Texts.Get(nameof(Command_DoException)); } }
    }
}

namespace Editor.Domain.Common
{
    using Editor.Domain.Resx;

    /// <summary>Captions of the URL edit commands.</summary>
    public static class CodeText
    {
        /// <summary>
        /// Texts is internal; this class reaches it through the using inside the namespace, which
        /// works because both live in the same assembly.
        /// </summary>
        public static string CL_AddCommon { get { return Texts.Get(nameof(CL_AddCommon)); } }
        public static string WorkURLEditCancel { get { return Texts.Get(nameof(WorkURLEditCancel)); } }
        public static string WorkURLEditPCListPage { get { return Texts.Get(nameof(WorkURLEditPCListPage)); } }
        public static string WorkURLEditPCPage { get { return Texts.Get(nameof(WorkURLEditPCPage)); } }
        public static string WorkURLEditPCStationPage { get { return Texts.Get(nameof(WorkURLEditPCStationPage)); } }
        public static string WorkURLEditMStationPage { get { return Texts.Get(nameof(WorkURLEditMStationPage)); } }
        public static string WorkURLEditSublinkPage { get { return Texts.Get(nameof(WorkURLEditSublinkPage)); } }
        public static string WorkURLEditSeniorCSSPage { get { return Texts.Get(nameof(WorkURLEditSeniorCSSPage)); } }
        public static string WorkURLEditSeniorAndroidPage { get { return Texts.Get(nameof(WorkURLEditSeniorAndroidPage)); } }
        public static string WorkURLEditSeniorImgLinkPage { get { return Texts.Get(nameof(WorkURLEditSeniorImgLinkPage)); } }
        public static string WorkURLEditSeniorGolden { get { return Texts.Get(nameof(WorkURLEditSeniorGolden)); } }
        public static string WorkURLEditSeniorAndroidMultiPage { get { return Texts.Get(nameof(WorkURLEditSeniorAndroidMultiPage)); } }
        public static string WorkURLEditSeniorBoothPage { get { return Texts.Get(nameof(WorkURLEditSeniorBoothPage)); } }
        public static string WorkURLEditSeniorBannerPage { get { return Texts.Get(nameof(WorkURLEditSeniorBannerPage)); } }
        public static string WorkURLEditSeniorBookingPage { get { return Texts.Get(nameof(WorkURLEditSeniorBookingPage)); } }
        public static string WorkURLEditSeniorDetailPage { get { return Texts.Get(nameof(WorkURLEditSeniorDetailPage)); } }
        public static string WorkURLEditSeniorIosPage { get { return Texts.Get(nameof(WorkURLEditSeniorIosPage)); } }
        public static string WorkURLEditSeniorIosMultiPage { get { return Texts.Get(nameof(WorkURLEditSeniorIosMultiPage)); } }
        public static string WorkURLEditSeniorHunterPage { get { return Texts.Get(nameof(WorkURLEditSeniorHunterPage)); } }
    }

    /// <summary>Results of the edit commands.</summary>
    public static class CommonText
    {
        /// <summary>
        /// Read through the same Texts.Get, so a missing entry shows its key, e.g.
        /// "EditorEditFailure".
        /// </summary>
        public static string EditorEditSucceed { get { return Texts.Get(nameof(EditorEditSucceed)); } }
        public static string EditorEditFailure { get { return Texts.Get(nameof(EditorEditFailure)); } }
        public static string EditorEditException { get { return Texts.Get(nameof(EditorEditException)); } }
    }
}
