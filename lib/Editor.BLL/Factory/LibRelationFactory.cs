using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Jwsem.shenmaapi;
using Privonex.shenmaapi.Model;

namespace Editor.BLL.Factory
{
    /// <summary>
    /// The account's material libraries that the template forms pick from: its logos, phone
    /// numbers and Android apps (with their download channels). The account holds them in one
    /// JSON file beside its database, &lt;EditorConfig.DataFolder&gt;/&lt;account id&gt;.lib.json:
    /// {"logos":[LogoLibItem...], "phones":[PhoneLibItem...], "androidApps":[AndroidAppLibItem...]}.
    /// The file is read once per account and again on Load (the forms' reload). iOS apps are
    /// looked up one by one on the ad platform.
    /// </summary>
    public static class LibRelationFactory
    {
        private class Library
        {
            public List<LogoLibItem> logos { get; set; } = new List<LogoLibItem>();
            public List<PhoneLibItem> phones { get; set; } = new List<PhoneLibItem>();
            public List<AndroidAppLibItem> androidApps { get; set; } = new List<AndroidAppLibItem>();
        }

        private static readonly object _Lock = new object();
        private static readonly Dictionary<string, Library> _Libraries = new Dictionary<string, Library>();

        /// <summary>The library file of the account.</summary>
        public static string GetPath(DBKey aKey)
        {
            return Path.Combine(EditorConfig.DataFolder, aKey.Key + ".lib.json");
        }

        /// <summary>Reads the account's libraries again; an account with no library file has empty ones.</summary>
        public static void Load(DBKey aKey)
        {
            string path = GetPath(aKey);
            Library library = File.Exists(path)
                ? JsonSerializer.Deserialize<Library>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true }) ?? new Library()
                : new Library();
            lock (_Lock)
            {
                _Libraries[aKey.Key] = library;
            }
        }

        public static List<LogoLibItem> GetLogoRelation(DBKey aKey)
        {
            return new List<LogoLibItem>(Get(aKey).logos ?? new List<LogoLibItem>());
        }

        public static List<PhoneLibItem> GetPhoneRelation(DBKey aKey)
        {
            return new List<PhoneLibItem>(Get(aKey).phones ?? new List<PhoneLibItem>());
        }

        public static List<AndroidAppLibItem> GetAndroidAppRelation(DBKey aKey)
        {
            return new List<AndroidAppLibItem>(Get(aKey).androidApps ?? new List<AndroidAppLibItem>());
        }

        /// <summary>The iOS app with the App Store id, looked up on the ad platform.</summary>
        public static GetIosAppResponse GetIosApp(DBKey aKey, long aAppId)
        {
            return AppLibService.GetIosApp(aAppId);
        }

        private static Library Get(DBKey aKey)
        {
            Library library;
            lock (_Lock)
            {
                if (_Libraries.TryGetValue(aKey.Key, out library))
                {
                    return library;
                }
            }
            Load(aKey);
            lock (_Lock)
            {
                return _Libraries[aKey.Key];
            }
        }
    }
}
