using System;
using System.Collections.Generic;
using System.Data;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Jwsem.shenmaapi;

namespace Editor.BLL.Report
{
    /// <summary>
    /// The editor report: each item's figures for a range, downloaded from the ad platform into the
    /// account's database and read back beside the centre lists.
    /// </summary>
    public class BEditorReport
    {
        private readonly TaskCommand _Task;

        public BEditorReport(TaskCommand aTask)
        {
            _Task = aTask;
        }

        /// <summary>
        /// Fills the range from the platform; a range whose every day is held already is kept unless
        /// aForce asks again. False when cancelled.
        /// </summary>
        public bool Download(DateTime aStart, DateTime aEnd, bool aForce)
        {
            if (!aForce && Convert.ToInt32(ReportStore.Read(_Task.Key, "SELECT COUNT(DISTINCT \"ReportDate\") FROM \"EditorReport\" WHERE \"ReportDate\" BETWEEN $start AND $end", aStart, aEnd).Rows[0][0]) > (aEnd.Date - aStart.Date).Days)
            {
                return true;
            }
            var rows = ReportService.GetEditorReport(long.Parse(_Task.Key.Key), aStart, aEnd);
            return ReportStore.Replace(_Task, "EditorReport", "", aStart, aEnd, rows,
                new[] { "ReportDate", "ItemType", "ItemId", "Impressions", "Clicks", "Cost" },
                r => new object[] { ReportStore.Day(r.Date), (int)Enum.Parse<EDataType>(r.ItemType), r.ItemId, r.Impressions, r.Clicks, r.Cost });
        }

        /// <summary>
        /// Adds the report's figures over the range to a list of one kind's rows, matched by the
        /// item's platform id (aIdColumn); rows with none get empty figures.
        /// </summary>
        public static void AddFigures(DataTable aRows, DBKey aKey, EDataType aKind, string aIdColumn, DateTime aStart, DateTime aEnd)
        {
            var figures = new Dictionary<long, DataRow>();
            DataTable table = ReportStore.Read(aKey, "SELECT \"ItemId\", SUM(\"Impressions\"), SUM(\"Clicks\"), ROUND(SUM(\"Cost\"), 2) FROM \"EditorReport\""
                + " WHERE \"ReportDate\" BETWEEN $start AND $end AND \"ItemType\" = $kind GROUP BY \"ItemId\"", aStart, aEnd, (int)aKind);
            foreach (DataRow row in table.Rows)
            {
                figures[Convert.ToInt64(row[0])] = row;
            }
            string[] captions = { "展现", "点击", "消费" };
            foreach (string caption in captions)
            {
                aRows.Columns.Add(caption, typeof(object));
            }
            if (aIdColumn == null)
            {
                return;
            }
            foreach (DataRow row in aRows.Rows)
            {
                DataRow figure;
                if (figures.TryGetValue(Convert.ToInt64(row[aIdColumn]), out figure))
                {
                    for (int i = 0; i < captions.Length; i++)
                    {
                        row[captions[i]] = figure[i + 1];
                    }
                }
            }
        }
    }
}
