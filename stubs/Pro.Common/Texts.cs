// Stand-in for the maker's common library (Pro.Common): the text tables and the clipboard
// helper that the program calls. Texts are plain Chinese UI strings; an unknown key is
// returned as it is.
using System.Collections.Generic;

namespace Pro.Common
{
    /// <summary>The library's translations by module and key; the key is the default text.</summary>
    public static class ModuleInfo
    {
        private static readonly Translations _Tr = new Translations();

        public static Translations Tr
        {
            get { return _Tr; }
        }

        public sealed class Translations
        {
            private static readonly Dictionary<string, string> _Texts = new Dictionary<string, string>
            {
                { "TaskProgressBar/Task Fail", "任务失败" },
                { "TaskProgressBar/Task Successful", "任务成功" }
            };

            public string this[string aModule, string aKey]
            {
                get
                {
                    string text;
                    return _Texts.TryGetValue(aModule + "/" + aKey, out text) ? text : aKey;
                }
            }
        }
    }
}

namespace Pro.Common.Helper
{
    /// <summary>The names of the word operations.</summary>
    public static class Constant
    {
        public static string 替换 { get { return "替换"; } }

        public static string 插入 { get { return "插入"; } }

        public static string 删除 { get { return "删除"; } }
    }
}

namespace Pro.ExControls.Windows
{
    /// <summary>Texts of the library's message dialogs.</summary>
    public static class MessageDialogText
    {
        public static string Tip { get { return "提示"; } }

        public static string Msg255 { get { return "请选择分组。"; } }
    }
}

namespace Pro.Common.Tools
{
    /// <summary>The library's language pack: texts by key.</summary>
    public sealed class LanguagePack
    {
        internal static readonly LanguagePack Default = new LanguagePack();

        private static readonly Dictionary<string, string> _Texts = new Dictionary<string, string>
        {
            { "curProcess_0", "粘贴" },
            { "curProcess_1", "复制" },
            { "curProcess_2", "剪切" },
            { "LblCurProcessName", "粘贴" },
            { "Common_Selected", "操作已取消" },
            { "Common_PC_Success", "粘贴成功" },
            { "Common_PC_Failed", "粘贴失败" },
            { "Common_PC_Exc", "粘贴异常" },
            { "Common_C_Success", "复制成功" },
            { "Common_C_Exc", "复制异常" }
        };

        private LanguagePack()
        {
        }

        public string GetText(string aKey)
        {
            string text;
            return aKey != null && _Texts.TryGetValue(aKey, out text) ? text : aKey;
        }
    }

    public static class Language
    {
        public static string LblCurProcessName { get { return GetText("LblCurProcessName"); } }

        public static string GetText(string aKey)
        {
            return LanguagePack.Default.GetText(aKey);
        }
    }

    public static class StaticDatas
    {
        public static LanguagePack GetLanguage { get { return LanguagePack.Default; } }
    }

    /// <summary>The library's clipboard helper (the system clipboard; call it on the UI thread).</summary>
    public static class MyClipboard
    {
        public static void Clear()
        {
            System.Windows.Clipboard.Clear();
        }
    }
}
