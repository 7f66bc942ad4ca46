/*
 * Fetches the account's report rows from the ad platform for a date range and stores them with
 * ReportStore.Replace, which deletes that range's rows and inserts the new ones in one
 * transaction. The Read methods run summing SQL over the same range through ReportStore.Read,
 * which binds $start and $end as yyyy-MM-dd day strings. ValidateRange gives a message for the
 * caller to show, and nothing in this class calls it.
 */
using System;
using System.Data;
using Editor.Domain.Common;
using Jwsem.shenmaapi;

namespace Editor.BLL.Report
{
    /// <summary>
    /// The account report: downloads a range from the ad platform into the account's database and
    /// reads it back for the six report views.
    /// </summary>
    public class BAccountReport
    {
        /// <summary>
        /// Spaces at both ends let this sit between a select list and a GROUP BY; BETWEEN includes
        /// both end days.
        /// </summary>
        private const string Range = " FROM \"AccountReport\" WHERE \"ReportDate\" BETWEEN $start AND $end ";

        private readonly TaskCommand _Task;

        public BAccountReport(TaskCommand aTask)
        {
            _Task = aTask;
        }

        /// <summary>
        /// Why the request cannot run (no account, or a range that ends before it starts), or null.
        /// </summary>
        public static string ValidateRange(long aAccountId, DateTime aStart, DateTime aEnd)
        {
            if (aAccountId <= 0)
            {
                return "请先打开一个账户。";
            }
            // Only dates are compared, so a one-day range with aStart equal to aEnd passes.
            if (aEnd.Date < aStart.Date)
            {
                return "结束日期不能早于开始日期。";
            }
            return null;
        }

        /// <summary>Replaces the range's rows with what the platform has for it; false when cancelled.</summary>
        public bool Download(DateTime aStart, DateTime aEnd)
        {
            // The task's key must parse as a long account id. The column names must stay in the
            // same order as the values the lambda returns.
            var rows = ReportService.GetAccountReport(long.Parse(_Task.Key.Key), aStart, aEnd);
            return ReportStore.Replace(_Task, "AccountReport", "", aStart, aEnd, rows,
                new[] { "ReportDate", "Keyword", "Queryword", "Region", "Impressions", "Clicks", "Cost" },
                r => new object[] { ReportStore.Day(r.Date), r.Keyword, r.Queryword, r.Region, r.Impressions, r.Clicks, r.Cost });
        }

        public static DataTable ReadTotal(DBKey aKey, DateTime aStart, DateTime aEnd)
        {
            // When the range has no rows, SUM yields NULL, so the table still has one row, holding
            // DBNull values.
            return ReportStore.Read(aKey, "SELECT SUM(\"Impressions\") AS \"展现\", SUM(\"Clicks\") AS \"点击\", ROUND(SUM(\"Cost\"), 2) AS \"消费\"" + Range, aStart, aEnd);
        }

        public static DataTable ReadClicks(DBKey aKey, DateTime aStart, DateTime aEnd)
        {
            // Days with no stored rows are missing, not zero.
            return ReportStore.Read(aKey, "SELECT \"ReportDate\" AS \"日期\", SUM(\"Clicks\") AS \"点击\"" + Range + "GROUP BY \"ReportDate\" ORDER BY \"ReportDate\"", aStart, aEnd);
        }

        public static DataTable ReadCost(DBKey aKey, DateTime aStart, DateTime aEnd)
        {
            return ReportStore.Read(aKey, "SELECT \"ReportDate\" AS \"日期\", ROUND(SUM(\"Cost\"), 2) AS \"消费\"" + Range + "GROUP BY \"ReportDate\" ORDER BY \"ReportDate\"", aStart, aEnd);
        }

        public static DataTable ReadQuerywords(DBKey aKey, DateTime aStart, DateTime aEnd)
        {
            return ReadBy(aKey, "Queryword", "搜索词", aStart, aEnd);
        }

        public static DataTable ReadRegions(DBKey aKey, DateTime aStart, DateTime aEnd)
        {
            return ReadBy(aKey, "Region", "地域", aStart, aEnd);
        }

        public static DataTable ReadKeywords(DBKey aKey, DateTime aStart, DateTime aEnd)
        {
            return ReadBy(aKey, "Keyword", "关键词", aStart, aEnd);
        }

        private static DataTable ReadBy(DBKey aKey, string aColumn, string aCaption, DateTime aStart, DateTime aEnd)
        {
            // Results are ordered by total clicks, highest first, and cut to 20, so ReadRegions
            // returns at most the 20 regions with the most clicks.
            return ReportStore.Read(aKey, "SELECT \"" + aColumn + "\" AS \"" + aCaption + "\", SUM(\"Impressions\") AS \"展现\", SUM(\"Clicks\") AS \"点击\", ROUND(SUM(\"Cost\"), 2) AS \"消费\""
                + Range + "GROUP BY \"" + aColumn + "\" ORDER BY SUM(\"Clicks\") DESC LIMIT 20", aStart, aEnd);
        }
    }
}
