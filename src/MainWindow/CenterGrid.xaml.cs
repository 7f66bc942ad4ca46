using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// 创意编辑面板
    /// </summary>
    public partial class CenterGrid : UserControl
    {
        /// <summary>
        /// The panels and report controls are created from the XAML here.
        /// </summary>
        public CenterGrid()
        {
            InitializeComponent();
        }


    }
}
