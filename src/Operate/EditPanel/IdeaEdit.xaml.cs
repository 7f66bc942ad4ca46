using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 创意编辑区
    /// </summary>
    public partial class IdeaEdit : UserControl
    {
        /// <summary>The helper that loads and saves this panel (its owner sets GetSelectedUuid and calls ToLoadData).</summary>
        internal IdeaEditHelper EditHelper { get; private set; }

        /// <summary>
        /// 编辑区构造函数
        /// </summary>
        public IdeaEdit()
        {
            // Builds the named elements declared in IdeaEdit.xaml, so TextBox_VisitUrl,
            // ComboBox_Pause and the other named controls stay null until this call returns;
            // access them only afterwards.
            InitializeComponent();
            EditHelper = new IdeaEditHelper(this);
        }
       
    }
}
