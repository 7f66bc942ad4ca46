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

        /// <summary>The environment variable that names the folder the ad platform's stand-in serves from.</summary>
        public const string PlatformFolderVariable = "EDITOR_PLATFORM_FOLDER";

        private static string _PlatformFolder;

        /// <summary>
        /// The folder whose files the ad platform's API stand-in serves (reports, apps): the
        /// EDITOR_PLATFORM_FOLDER environment variable, else "Platform" under the program's folder.
        /// </summary>
        public static string PlatformFolder
        {
            get
            {
                if (_PlatformFolder == null)
                {
                    string folder = Environment.GetEnvironmentVariable(PlatformFolderVariable);
                    _PlatformFolder = string.IsNullOrWhiteSpace(folder) ? Path.Combine(AppContext.BaseDirectory, "Platform") : folder;
                }
                return _PlatformFolder;
            }
            set { _PlatformFolder = value; }
        }

        /// <summary>The environment variable that names the download folder.</summary>
        public const string DownloadFolderVariable = "EDITOR_DOWNLOAD_FOLDER";

        private static string _DownloadFolder;

        /// <summary>
        /// The folder the exports write their files into: the EDITOR_DOWNLOAD_FOLDER environment
        /// variable, else "Download" under the program's folder.
        /// </summary>
        public static string DownloadFolder
        {
            get
            {
                if (_DownloadFolder == null)
                {
                    string folder = Environment.GetEnvironmentVariable(DownloadFolderVariable);
                    _DownloadFolder = string.IsNullOrWhiteSpace(folder) ? Path.Combine(AppContext.BaseDirectory, "Download") : folder;
                }
                return _DownloadFolder;
            }
            set { _DownloadFolder = value; }
        }

        public static EProductUserType ProductUserType { get; set; } = EProductUserType.Standard;

        /// <summary>How long (ms) the search boxes wait after the last key before they search.</summary>
        public static int TextSearchDelay { get; set; } = 500;
    }
}
