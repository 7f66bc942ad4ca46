using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// KeywordEdit.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordEdit : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout; no bid, match type or pause values are filled here.
        /// </summary>
        public KeywordEdit()
        {
            // Named controls such as TextBox_Word stay null until this call runs.
            InitializeComponent();
        }
    }
}
