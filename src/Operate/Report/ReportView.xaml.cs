/*
 * Shows the rows that one reader returns for an account and a date range in a grid under a title.
 * Each of the six subclasses only passes its title and a BAccountReport read method to the
 * protected constructor. LoadDataSource runs the reader on the calling thread and hands only the
 * grid assignment to the UI thread. ClearDataSource empties the grid.
 */
using System;
using System.Data;
using System.Windows.Controls;
using Editor.BLL.Report;
using Editor.Domain.Common;
using Editor.Domain.Logging;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// The view that the six account reports share: a title and the rows that the account's
    /// database holds for the range.
    /// </summary>
    public partial class ReportView : UserControl
    {
        /// <summary>
        /// Only the protected constructor sets this. With the parameterless constructor it stays
        /// null, and the call in LoadDataSource then throws into its catch, which logs it.
        /// </summary>
        private readonly Func<DBKey, DateTime, DateTime, DataTable> _Reader;

        public ReportView()
        {
            InitializeComponent();
        }

        protected ReportView(string aTitle, Func<DBKey, DateTime, DateTime, DataTable> aReader) : this()
        {
            TextBlock_Title.Text = aTitle;
            _Reader = aReader;
        }

        /// <summary>Reads the range and shows it; called on the thread pool.</summary>
        public void LoadDataSource(DBKey aKey, DateTime aStart, DateTime aEnd)
        {
            try
            {
                // The time of day is dropped, so the reader gets whole days; for example, 14:30 on
                // a date becomes 00:00 on that date.
                var table = _Reader(aKey, aStart.Date, aEnd.Date);
                // The table is read off the UI thread. Only the binding waits on the dispatcher.
                InvokeHelper.Invoke(this, () => Grid_Report.ItemsSource = table.DefaultView);
            }
            catch (Exception ex)
            {
                EditorLog.Print.Error(ex);
            }
        }

        public void ClearDataSource()
        {
            InvokeHelper.Invoke(this, () => Grid_Report.ItemsSource = null);
        }
    }

    public class TotalReport : ReportView
    {
        public TotalReport() : base("汇总", BAccountReport.ReadTotal)
        {
        }
    }

    public class ClickReport : ReportView
    {
        public ClickReport() : base("点击", BAccountReport.ReadClicks)
        {
        }
    }

    public class CostReport : ReportView
    {
        public CostReport() : base("消费", BAccountReport.ReadCost)
        {
        }
    }

    public class QuerywordReport : ReportView
    {
        public QuerywordReport() : base("搜索词", BAccountReport.ReadQuerywords)
        {
        }
    }

    public class RegionReport : ReportView
    {
        public RegionReport() : base("地域", BAccountReport.ReadRegions)
        {
        }
    }

    public class KeywordReport : ReportView
    {
        public KeywordReport() : base("关键词", BAccountReport.ReadKeywords)
        {
        }
    }
}
