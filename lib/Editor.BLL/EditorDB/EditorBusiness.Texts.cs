using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Unicode;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// The edit that the text operations share (words, URLs, images): each text value of the
    /// selected items, by its name, through one function.
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        /// <summary>The content is written back the way JsonHelper writes it (text unescaped).</summary>
        private static readonly JsonSerializerOptions ContentJsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.Create(UnicodeRanges.All)
        };

        /// <summary>
        /// Puts each text value of the items (deleted ones left out) through aEdit(name, value): the
        /// string columns (those of aProperties, or all) by property name, and every string in the
        /// JSON of Content by its key. Writes the items whose values changed, in one transaction,
        /// and counts them. A cancel stops the run and undoes it: Result false.
        /// </summary>
        private static AdvEditResult EditNamedTexts(TaskCommand aTask, DBKey aKey, List<long> aUuids, string[] aProperties, Func<string, string, string> aEdit)
        {
            var result = new AdvEditResult();
            if (aKey == null || aUuids == null)
            {
                return result;
            }
            var columns = ModelColumns.Where(c => c.Key.PropertyType == typeof(string) && (aProperties == null || aProperties.Contains(c.Key.Name))).ToList();
            var wheres = new List<SqlWhere> { Table.GetWhereContain(ESqlConnectionSign.AND, Table.UuidColumn, aUuids.Distinct().ToList()) };
            List<TModel> items = aUuids.Count == 0 ? new List<TModel>() : GetList(aKey, wheres);
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var tran = conn.BeginTransaction())
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (aTask != null && aTask.IsCancel)
                    {
                        tran.Rollback();
                        result.SuccessCount = 0;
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
