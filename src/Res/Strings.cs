/*
 * Reads UI texts from the assembly's Strings resource through one ResourceManager. Every accessor
 * here, including those of StringResources and EditorLang in the other namespaces, goes through
 * Get, which falls back to the key when the resource has no entry.
 */
using System.Resources;

namespace Editor.Application.Res
{
    /// <summary>The program's UI texts (Strings.resx).</summary>
    public static class Strings
    {
        private static readonly ResourceManager _Manager = new ResourceManager("Editor.Application.Res.Strings", typeof(Strings).Assembly);

        public static string Editor_Base_AdvancedEdit { get { return Get(nameof(Editor_Base_AdvancedEdit)); } }
        public static string Editor_Base_PleaseSelectTheData { get { return Get(nameof(Editor_Base_PleaseSelectTheData)); } }
        public static string Editor_DBSolution_NoSuccessTips { get { return Get(nameof(Editor_DBSolution_NoSuccessTips)); } }
        public static string Editor_DBSolution_SuccessTips { get { return Get(nameof(Editor_DBSolution_SuccessTips)); } }

        internal static string Get(string aKey)
        {
            // GetString looks in the current UI culture. A missing name gives null, so the key
            // itself is shown instead; for example, Tip shows as "Tip".
            return _Manager.GetString(aKey) ?? aKey;
        }
    }
}

namespace Editor.Application.Resources
{
    using Editor.Application.Res;

    public static class StringResources
    {
        public static string Tip { get { return Strings.Get(nameof(Tip)); } }
        public static string TreeSelectNodeError { get { return Strings.Get(nameof(TreeSelectNodeError)); } }
    }
}

namespace Editor.Application.strings
{
    using Editor.Application.Res;

    public enum EditorLangIndex
    {
        Id_9 = 9,
        Id_10 = 10
    }

    public static class EditorLang
    {
        /// <summary>A text of the application-edit table by its index.</summary>
        public static string GetLang_ApplicationEdit(EditorLangIndex aIndex)
        {
            // The enum gives its member name, so Id_9 looks up "ApplicationEdit_Id_9".
            return Strings.Get("ApplicationEdit_" + aIndex);
        }
    }
}
