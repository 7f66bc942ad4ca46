using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Unicode;

namespace Editor.Domain.Common
{
    /// <summary>
    /// Reads and writes the JSON that the program stores in its content and relation columns.
    /// Public fields and properties are both written, under their own names.
    /// </summary>
    public static class JsonHelper
    {
        private static readonly JsonSerializerOptions _Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            Encoder = JavaScriptEncoder.Create(UnicodeRanges.All)
        };

        public static string SerializeObject(object aValue)
        {
            return aValue == null ? null : JsonSerializer.Serialize(aValue, aValue.GetType(), _Options);
        }

        /// <summary>The value the text holds; the type's default for empty text.</summary>
        public static T Deserialize<T>(string aJson)
        {
            return string.IsNullOrWhiteSpace(aJson) ? default(T) : JsonSerializer.Deserialize<T>(aJson, _Options);
        }
    }
}
