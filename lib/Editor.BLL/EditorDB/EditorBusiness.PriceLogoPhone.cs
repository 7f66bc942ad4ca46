using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// Bid, logo and phone-number changes of the selected items. The bid is the kind's Price
    /// column (groups, keywords); the logo and the phone number sit in a creative's Content JSON
    /// ("logo_img", "tel_phone") and in its library relations, written as the highlight and phone
    /// templates write them.
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        /// <summary>Gives the selected items the model's bid.</summary>
        public static AdvEditResult PriceEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, PriceEditModel aModel)
        {
            string column = ColumnOf("Price");
            if (column == null)
            {
                throw new NotSupportedException(Table.TableName + " has no bid");
            }
            return EditSelected(aTask, aKey, aUuids, new[] { column }, v => new object[] { aModel.Price });
        }

        /// <summary>Gives the selected creatives the model's logo: the Content's logo_img and the one logo relation.</summary>
        public static AdvEditResult LogoEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, LogoEditModel aModel)
        {
            string relations = JsonHelper.SerializeObject(new[] { new { indexInMaterial = 1, libId = aModel.LogoId, libType = 1 } });
            return EditSelected(aTask, aKey, aUuids, new[] { ColumnOf(nameof(MCreative.Content)), ColumnOf(nameof(MCreative.ImageLibRelations)) },
                v => new object[] { WithContentValue(v[0], "logo_img", aModel.LogoUrl), relations });
        }

        /// <summary>Gives the selected creatives the model's phone number: the Content's tel_phone and the one phone relation.</summary>
        public static AdvEditResult PhoneEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, PhoneEditModel aModel)
        {
            string relations = JsonHelper.SerializeObject(new[] { new { index = 1, phoneId = aModel.PhoneId } });
            return EditSelected(aTask, aKey, aUuids, new[] { ColumnOf(nameof(MCreative.Content)), ColumnOf(nameof(MCreative.PhoneLibRelations)) },
                v => new object[] { WithContentValue(v[0], "tel_phone", aModel.Phone), relations });
        }

        /// <summary>The Content JSON with aName set to aValue, its other values kept.</summary>
        private static string WithContentValue(object aContent, string aName, string aValue)
        {
            string content = aContent as string;
            JsonObject json = (string.IsNullOrWhiteSpace(content) ? null : JsonNode.Parse(content) as JsonObject) ?? new JsonObject();
            json[aName] = aValue;
            return JsonHelper.SerializeObject(json);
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
    }
}
