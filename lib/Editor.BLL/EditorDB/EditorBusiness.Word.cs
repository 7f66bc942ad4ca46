using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Unicode;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// Word replace, insert and delete in the texts of the selected items. The texts of a kind:
    /// plans and groups their name, keywords the word, ideas title and description; a creative
    /// (attached or advanced template) the string values of its Content JSON, leaving out its
    /// links, pictures and phone numbers (values whose key names url, img or phone).
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        private static readonly string[] WordTextProperties =
            typeof(MCreative).IsAssignableFrom(typeof(TModel)) ? new[] { nameof(MCreative.Content) }
            : typeof(TModel) == typeof(MIdea) ? new[] { nameof(MIdea.Title), nameof(MIdea.Description1) }
            : typeof(TModel) == typeof(MKeyword) ? new[] { nameof(MKeyword.Word) }
            : new[] { "Name" };

        private static readonly JsonSerializerOptions ContentJsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.Create(UnicodeRanges.All)
        };

        /// <summary>Replaces every FindWord in the texts with ReplaceWord.</summary>
        public static AdvEditResult WordReplace(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordReplaceEditModel aModel)
        {
            string find = aModel.FindWord;
            string replace = aModel.ReplaceWord ?? string.Empty;
            return EditWords(aTask, aKey, aUuids, t => string.IsNullOrEmpty(find) ? t : t.Replace(find, replace, StringComparison.Ordinal));
        }

        /// <summary>Puts InsertWord before (or, AtEnd, after) each text that is not empty.</summary>
        public static AdvEditResult WordInsert(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordInsertEditModel aModel)
        {
            string insert = aModel.InsertWord ?? string.Empty;
            return EditWords(aTask, aKey, aUuids, t => t.Length == 0 ? t : aModel.AtEnd ? t + insert : insert + t);
        }

        /// <summary>Takes every DeleteWord out of the texts.</summary>
        public static AdvEditResult WordDelete(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordDeleteEditModel aModel)
        {
            string word = aModel.DeleteWord;
            return EditWords(aTask, aKey, aUuids, t => string.IsNullOrEmpty(word) ? t : t.Replace(word, string.Empty, StringComparison.Ordinal));
        }

        /// <summary>
        /// Applies aEdit to the texts of the items (deleted ones left out) in one transaction and
        /// counts the items it changed. A cancel stops the run and undoes it: Result false.
        /// </summary>
        private static AdvEditResult EditWords(TaskCommand aTask, DBKey aKey, List<long> aUuids, Func<string, string> aEdit)
        {
            var result = new AdvEditResult();
            List<string> columns = WordTextProperties.Select(ColumnOf).ToList();
            bool json = typeof(MCreative).IsAssignableFrom(typeof(TModel));
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var tran = conn.BeginTransaction())
            {
                var rows = new List<object[]>();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = tran;
                    var wheres = new List<SqlWhere> { Table.GetWhereContain(ESqlConnectionSign.AND, Table.UuidColumn, aUuids) };
                    cmd.CommandText = "SELECT " + Quote(Table.UuidColumn) + ", " + string.Join(", ", columns.Select(Quote))
                        + " FROM " + Quote(Table.TableName) + " WHERE " + Quote(DBColumnName.IsDeleted) + " = 0 AND " + WhereText(wheres, cmd);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                    }
                }
                for (int i = 0; i < rows.Count; i++)
                {
                    aTask?.ReportValue(i, rows.Count);
                    if (aTask != null && aTask.IsCancel)
                    {
                        tran.Rollback();
                        result.SuccessCount = 0;
                        return result;
                    }
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = tran;
                        var sets = new List<string>();
                        for (int c = 0; c < columns.Count; c++)
                        {
                            string text = rows[i][c + 1] as string;
                            string edited = text == null ? null : json ? EditContentTexts(text, aEdit) : aEdit(text);
                            if (edited != text)
                            {
                                sets.Add(Quote(columns[c]) + " = @c" + c);
                                cmd.Parameters.AddWithValue("@c" + c, edited);
                            }
                        }
                        if (sets.Count == 0)
                        {
                            continue;
                        }
                        cmd.CommandText = "UPDATE " + Quote(Table.TableName) + " SET " + string.Join(", ", sets) + " WHERE " + Quote(Table.UuidColumn) + " = @uuid";
                        cmd.Parameters.AddWithValue("@uuid", rows[i][0]);
                        cmd.ExecuteNonQuery();
                        result.SuccessCount++;
                    }
                }
                tran.Commit();
                aTask?.ReportValue(rows.Count, rows.Count);
            }
            result.Result = true;
            return result;
        }

        /// <summary>The Content JSON with aEdit applied to its texts; the same string when none changed.</summary>
        private static string EditContentTexts(string aJson, Func<string, string> aEdit)
        {
            JsonNode root;
            try
            {
                root = JsonNode.Parse(aJson);
            }
            catch (JsonException)
            {
                return aJson;
            }
            return EditNode(root, null, aEdit) ? root.ToJsonString(ContentJsonOptions) : aJson;
        }

        private static bool EditNode(JsonNode aNode, string aName, Func<string, string> aEdit)
        {
            bool changed = false;
            if (aNode is JsonObject obj)
            {
                foreach (var property in obj.ToList())
                {
                    changed |= EditChild(property.Value, property.Key, aEdit, v => obj[property.Key] = v);
                }
            }
            else if (aNode is JsonArray array)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    int index = i;
                    changed |= EditChild(array[i], aName, aEdit, v => array[index] = v);
                }
            }
            return changed;
        }

        private static bool EditChild(JsonNode aChild, string aName, Func<string, string> aEdit, Action<JsonNode> aSet)
        {
            if (aChild is JsonValue value && value.TryGetValue(out string text))
            {
                string name = (aName ?? string.Empty).ToLowerInvariant();
                if (name.Contains("url") || name.Contains("img") || name.Contains("phone"))
                {
                    return false;
                }
                string edited = aEdit(text);
                if (edited == text)
                {
                    return false;
                }
                aSet(JsonValue.Create(edited));
                return true;
            }
            return aChild != null && EditNode(aChild, aName, aEdit);
        }
    }
}
