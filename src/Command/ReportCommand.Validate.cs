using System;
using Editor.BLL.Report;
using Pro.ExControls.Windows;

namespace Editor.Application.Command
{
    public partial class ReportCommand
    {
        /// <summary>
        /// Whether the account and the range make sense for a download; tells the user when not.
        /// </summary>
        private static bool Account_Report_Validate(long aID, DateTime aStartDate, DateTime aEndDate)
        {
            string error = BAccountReport.ValidateRange(aID, aStartDate, aEndDate);
            if (error != null)
            {
                MessageDialog.Show(error);
                return false;
            }
            return true;
        }
    }
}
