// Stand-in for the ad platform's report API. The platform cannot be reached here; the stand-in
// serves what the report files in a local folder hold (EditorConfig.PlatformFolder):
//   reports/<account id>/account.csv  date,keyword,queryword,region,impressions,clicks,cost
//   reports/<account id>/editor.csv   date,type,id,impressions,clicks,cost
// with a header line, dates as yyyy-MM-dd; only the rows in the asked range are given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Editor.Domain.Config;

namespace Jwsem.shenmaapi
{
    public class AccountReportRow
    {
        public DateTime Date { get; set; }
        public string Keyword { get; set; }
        public string Queryword { get; set; }
        public string Region { get; set; }
        public long Impressions { get; set; }
        public long Clicks { get; set; }
        public double Cost { get; set; }
    }

    public class EditorReportRow
    {
        public DateTime Date { get; set; }
        public string ItemType { get; set; }
        public long ItemId { get; set; }
        public long Impressions { get; set; }
        public long Clicks { get; set; }
        public double Cost { get; set; }
    }

    public static class ReportService
    {
        public static List<AccountReportRow> GetAccountReport(long aAccountId, DateTime aStart, DateTime aEnd)
        {
            return Read(aAccountId, "account.csv", aStart, aEnd, f => new AccountReportRow
            {
                Keyword = f[1], Queryword = f[2], Region = f[3],
                Impressions = long.Parse(f[4], CultureInfo.InvariantCulture),
                Clicks = long.Parse(f[5], CultureInfo.InvariantCulture),
                Cost = double.Parse(f[6], CultureInfo.InvariantCulture),
            }, (r, d) => r.Date = d);
        }

        public static List<EditorReportRow> GetEditorReport(long aAccountId, DateTime aStart, DateTime aEnd)
        {
            return Read(aAccountId, "editor.csv", aStart, aEnd, f => new EditorReportRow
            {
                ItemType = f[1],
                ItemId = long.Parse(f[2], CultureInfo.InvariantCulture),
                Impressions = long.Parse(f[3], CultureInfo.InvariantCulture),
                Clicks = long.Parse(f[4], CultureInfo.InvariantCulture),
                Cost = double.Parse(f[5], CultureInfo.InvariantCulture),
            }, (r, d) => r.Date = d);
        }

        private static List<T> Read<T>(long aAccountId, string aFile, DateTime aStart, DateTime aEnd, Func<string[], T> aRow, Action<T, DateTime> aSetDate)
        {
            var rows = new List<T>();
            string path = Path.Combine(EditorConfig.PlatformFolder, "reports", aAccountId.ToString(CultureInfo.InvariantCulture), aFile);
            if (!File.Exists(path))
            {
                return rows;
            }
            foreach (string line in File.ReadLines(path).Skip(1).Where(l => l.Trim().Length > 0))
            {
                string[] fields = line.Split(',');
                DateTime date = DateTime.ParseExact(fields[0].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                if (date < aStart.Date || date > aEnd.Date)
                {
                    continue;
                }
                T row = aRow(fields.Select(x => x.Trim()).ToArray());
                aSetDate(row, date);
                rows.Add(row);
            }
            return rows;
        }
    }
}
