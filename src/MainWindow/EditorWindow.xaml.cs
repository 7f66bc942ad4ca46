using System.Windows;
using Editor.Application.Manager;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// The main window: the account title, the account tree and the centre grid.
    /// </summary>
    public partial class EditorWindow : Window
    {
        public EditorWindow()
        {
            InitializeComponent();
            MainManager.Initialize(this);
        }
    }
}
