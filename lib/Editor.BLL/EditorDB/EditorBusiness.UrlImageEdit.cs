using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Text.Unicode;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// The URL edit and the image size edit of the selected items. Both change text values picked
    /// by their names: the model's string columns (ideas and keywords: Url, ShowUrl) and, for the
    /// creatives, the keys of the template JSON in Content (URLs: show_url, target_url,
    /// subpath_url_1, _subpath_url1 ...; images: pic_img, pic1_img, logo_img ...).
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        /// <summary>A URL's name: a "url" word (with a number) in a JSON key, or a column ending in Url.</summary>
        private static readonly Regex UrlName = new Regex(@"(^|_)url\d*(_|$)|Url$");

        /// <summary>An image's name: an "img" word in a JSON key.</summary>
        private static readonly Regex ImageName = new Regex(@"(^|_)img(_|$)");

        /// <summary>A size suffix an image may already carry: image_WxH.ext.</summary>
        private static readonly Regex ImageSizeSuffix = new Regex(@"^(.+)_\d+x\d+\.([A-Za-z0-9]+)$");

        private static readonly Regex ImageExtension = new Regex(@"\.([A-Za-z0-9]+)$");

        /// <summary>The content is written back the way JsonHelper writes it (text unescaped).</summary>
        private static readonly JsonSerializerOptions ContentJsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.Create(UnicodeRanges.All)
        };

        /// <summary>
        /// Changes the visit and/or show URLs of the items (see URLEditModel). Result: false when
        /// nothing could be asked (no account, selection or model) or the user cancelled;
        /// SuccessCount: the items changed.
        /// </summary>
        public static AdvEditResult URLEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, URLEditModel aModel)
        {
            if (aModel == null)
            {
                return new AdvEditResult();
            }
            string replace = aModel.ReplaceText ?? string.Empty;
            return EditNamedTexts(aTask, aKey, aUuids, (name, value) =>
            {
                if (string.IsNullOrEmpty(value) || !UrlName.IsMatch(name))
                {
                    return value;
                }
                bool show = name.StartsWith("show", StringComparison.OrdinalIgnoreCase);
                if (show ? !aModel.EditShowUrl : !aModel.EditVisitUrl)
                {
                    return value;
                }
                return string.IsNullOrEmpty(aModel.FindText) ? replace : value.Replace(aModel.FindText, replace);
            });
        }

        /// <summary>
        /// Fixes the images of the items to the model's width and height: each image becomes
        /// image_WxH.ext (ext: the image's own, else jpg), the form image servers read a fixed size
        /// from; a size it already carries is replaced. Result and SuccessCount as URLEdit.
        /// </summary>
        public static AdvEditResult ImageEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, ImageEditModel aModel)
        {
            if (aModel == null || aModel.Width <= 0 || aModel.Height <= 0)
            {
                return new AdvEditResult();
            }
            return EditNamedTexts(aTask, aKey, aUuids, (name, value) =>
                string.IsNullOrEmpty(value) || !ImageName.IsMatch(name) ? value : SizedImage(value, aModel.Width, aModel.Height));
        }

        private static string SizedImage(string aImage, int aWidth, int aHeight)
        {
            string image = aImage;
            Match sized = ImageSizeSuffix.Match(aImage);
            if (sized.Success)
            {
                string own = ExtensionOf(sized.Groups[1].Value);
                if (own.Length > 0 ? own == sized.Groups[2].Value : sized.Groups[2].Value == "jpg")
                {
                    image = sized.Groups[1].Value;
                }
            }
            string extension = ExtensionOf(image);
            return image + "_" + aWidth.ToString(CultureInfo.InvariantCulture) + "x" + aHeight.ToString(CultureInfo.InvariantCulture)
                + "." + (extension.Length > 0 ? extension : "jpg");
        }

        /// <summary>The extension of the last part of a path or URL, or "".</summary>
        private static string ExtensionOf(string aImage)
        {
            Match match = ImageExtension.Match(aImage);
            return match.Success && aImage.LastIndexOfAny(new[] { '/', '\\' }) < match.Index ? match.Groups[1].Value : string.Empty;
        }

        /// <summary>
        /// Puts each text value of the items through aEdit(name, value): the string columns by
        /// property name, and every string in the JSON of Content by its key. Writes the items whose
        /// values changed and counts them; stops at the next item once the task is cancelled,
        /// keeping what was written.
        /// </summary>
        private static AdvEditResult EditNamedTexts(TaskCommand aTask, DBKey aKey, List<long> aUuids, Func<string, string, string> aEdit)
        {
            var result = new AdvEditResult();
            if (aKey == null || aUuids == null)
            {
                return result;
            }
            var columns = ModelColumns.Where(c => c.Key.PropertyType == typeof(string)).ToList();
            var wheres = new List<SqlWhere> { Table.GetWhereContain(ESqlConnectionSign.AND, Table.UuidColumn, aUuids.Distinct().ToList()) };
            List<TModel> items = aUuids.Count == 0 ? new List<TModel>() : GetList(aKey, wheres);
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var tran = conn.BeginTransaction())
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (aTask != null && aTask.IsCancel)
                    {
                        tran.Commit();
                        return result;
                    }
                    var changes = new List<KeyValuePair<string, string>>();
                    foreach (var column in columns)
                    {
                        string value = (string)column.Key.GetValue(items[i]);
                        string edited = column.Key.Name == "Content" ? EditJsonTexts(value, aEdit) : aEdit(column.Key.Name, value);
                        if (edited != value)
                        {
                            changes.Add(new KeyValuePair<string, string>(column.Value, edited));
                        }
                    }
                    if (changes.Count > 0)
                    {
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.Transaction = tran;
                            cmd.CommandText = "UPDATE " + Quote(Table.TableName) + " SET "
                                + string.Join(", ", changes.Select((c, n) => Quote(c.Key) + " = @v" + n))
                                + " WHERE " + Quote(Table.UuidColumn) + " = @uuid";
                            for (int n = 0; n < changes.Count; n++)
                            {
                                cmd.Parameters.AddWithValue("@v" + n, (object)changes[n].Value ?? DBNull.Value);
                            }
                            cmd.Parameters.AddWithValue("@uuid", ModelColumns[0].Key.GetValue(items[i]));
                            cmd.ExecuteNonQuery();
                        }
                        result.SuccessCount++;
                    }
                    aTask?.ReportValue(i + 1, items.Count);
                }
                tran.Commit();
            }
            result.Result = true;
            return result;
        }

        /// <summary>The JSON with its strings put through aEdit by key; the same text when nothing changed or it is no JSON.</summary>
        private static string EditJsonTexts(string aJson, Func<string, string, string> aEdit)
        {
            if (string.IsNullOrWhiteSpace(aJson))
            {
                return aJson;
            }
            JsonNode root;
            try
            {
                root = JsonNode.Parse(aJson);
            }
            catch (JsonException)
            {
                return aJson;
            }
            return EditJsonNode(root, null, aEdit) ? root.ToJsonString(ContentJsonOptions) : aJson;
        }

        private static bool EditJsonNode(JsonNode aNode, string aName, Func<string, string, string> aEdit)
        {
            bool changed = false;
            if (aNode is JsonObject obj)
            {
                foreach (var property in obj.ToList())
                {
                    if (property.Value is JsonValue value && value.TryGetValue(out string text))
                    {
                        string edited = aEdit(property.Key, text);
                        if (edited != text)
                        {
                            obj[property.Key] = edited;
                            changed = true;
                        }
                    }
                    else if (property.Value != null)
                    {
                        changed |= EditJsonNode(property.Value, property.Key, aEdit);
                    }
                }
            }
            else if (aNode is JsonArray array)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    if (array[i] is JsonValue value && value.TryGetValue(out string text))
                    {
                        string edited = aEdit(aName ?? string.Empty, text);
                        if (edited != text)
                        {
                            array[i] = edited;
                            changed = true;
                        }
                    }
                    else if (array[i] != null)
                    {
                        changed |= EditJsonNode(array[i], aName, aEdit);
                    }
                }
            }
            return changed;
        }
    }
}
