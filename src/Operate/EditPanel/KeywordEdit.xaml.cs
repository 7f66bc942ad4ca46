using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// KeywordEdit.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordEdit : UserControl
    {
        /// <summary>The helper that loads and saves this panel (its owner sets GetSelectedUuid and calls ToLoadData).</summary>
        internal KeywordEditHelper EditHelper { get; private set; }

        /// <summary>
        /// Loads the XAML layout; the helper fills and saves the fields.
        /// </summary>
        public KeywordEdit()
        {
            // Named controls such as TextBox_Word stay null until this call runs.
            InitializeComponent();
            EditHelper = new KeywordEditHelper(this);
        }
    }
}
