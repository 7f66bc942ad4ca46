using System;
using System.IO;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Config
{
    /// <summary>The program's settings.</summary>
    public static class EditorConfig
    {
        /// <summary>The environment variable that names the data folder.</summary>
        public const string DataFolderVariable = "EDITOR_DATA_FOLDER";

        private static string _DataFolder;

        /// <summary>
        /// The folder of the account database files: the EDITOR_DATA_FOLDER environment variable,
        /// else "Data" under the program's folder.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                if (_DataFolder == null)
                {
                    string folder = Environment.GetEnvironmentVariable(DataFolderVariable);
                    _DataFolder = string.IsNullOrWhiteSpace(folder) ? Path.Combine(AppContext.BaseDirectory, "Data") : folder;
                }
                return _DataFolder;
            }
            set { _DataFolder = value; }
        }

        public static EProductUserType ProductUserType { get; set; } = EProductUserType.Standard;

        /// <summary>How long (ms) the search boxes wait after the last key before they search.</summary>
        public static int TextSearchDelay { get; set; } = 500;
    }
}
