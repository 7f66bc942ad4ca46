/*
 * Code-behind for a WPF user control whose layout comes from InitializeComponent;
 * CenterAccountHelper drives the action, edit and report panels on it.
 */
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.Application.Operate.Report;
using System.Windows.Controls;

namespace Editor.Application.Center
{
    /// <summary>
    /// 显示中心账户
    /// </summary>
    public partial class CenterAccount : UserControl
    {
        public CenterAccount()
        {
            InitializeComponent();
        }
    }
}
