/*
 * Code-behind for the report user control: the constructor only loads the XAML, and
 * AccountReportHelper wires up and drives its combo box, refresh button and six report views.
 */
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Pro.Common;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// AccountReport.xaml 的交互逻辑
    /// </summary>
    public partial class AccountReport : UserControl
    {
        #region AccountReport - 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public AccountReport()
        {
            InitializeComponent();
        }
        #endregion

    }
}
