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
            if (aKey == null || aUuids == null)
            {
                return new AdvEditResult();
            }
            var properties = ModelColumns.Where(c => c.Key.PropertyType == typeof(string) && (aProperties == null || aProperties.Contains(c.Key.Name))).ToList();
            return EditSelected(aTask, aKey, aUuids.Distinct().ToList(), properties.Select(c => c.Value).ToArray(), values => values.Select((v, i) =>
                (object)(properties[i].Key.Name == "Content" ? EditJsonTexts((string)v, aEdit) : aEdit(properties[i].Key.Name, (string)v))).ToArray());
        }

        /// <summary>
        /// Gives each selected item (deleted ones left out) the values that aChange makes of its
        /// aColumns, in one transaction, and counts the items that changed. A cancel stops the run
        /// and undoes it: Result false.
        /// </summary>
        private static AdvEditResult EditSelected(TaskCommand aTask, DBKey aKey, List<long> aUuids, string[] aColumns, Func<object[], object[]> aChange)
        {
            var result = new AdvEditResult();
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var tran = conn.BeginTransaction())
            {
                var rows = new List<object[]>();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = tran;
                    var wheres = new List<SqlWhere> { Table.GetWhereContain(ESqlConnectionSign.AND, Table.UuidColumn, aUuids ?? new List<long>()) };
                    cmd.CommandText = "SELECT " + Quote(Table.UuidColumn) + ", " + string.Join(", ", aColumns.Select(Quote)) + " FROM " + Quote(Table.TableName)
                        + " WHERE " + Quote(DBColumnName.IsDeleted) + " = 0 AND " + WhereText(wheres, cmd);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var row = new object[aColumns.Length + 1];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                    }
                }
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = tran;
                    cmd.CommandText = "UPDATE " + Quote(Table.TableName) + " SET " + string.Join(", ", aColumns.Select((c, i) => Quote(c) + " = @v" + i))
                        + " WHERE " + Quote(Table.UuidColumn) + " = @uuid";
                    for (int i = 0; i < rows.Count; i++)
                    {
                        if (aTask != null && aTask.IsCancel)
                        {
                            return new AdvEditResult();
                        }
                        object[] old = rows[i].Skip(1).Select(v => v is DBNull ? null : v).ToArray();
                        object[] values = aChange(old);
                        if (!old.SequenceEqual(values))
                        {
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@uuid", rows[i][0]);
                            for (int c = 0; c < values.Length; c++)
                            {
                                cmd.Parameters.AddWithValue("@v" + c, values[c] ?? DBNull.Value);
                            }
                            cmd.ExecuteNonQuery();
                            result.SuccessCount++;
                        }
                        aTask?.ReportValue(i + 1, rows.Count);
                    }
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
