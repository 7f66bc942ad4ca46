/*
 * Hosts a second edit panel built the same way: the UserControl loads its XAML, then creates a
 * HighlightEditHelper bound to itself, which code in the same assembly reaches through EditHelper.
 */
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.SQL.Model;
using Editor.BLL.EditorDB;
using Editor.Domain.Common.TaskQueue;
using Pro;
using Editor.BLL;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 其它编辑控件
    /// </summary>
    public partial class HighlightEdit : UserControl
    {
        private HighlightEditHelper _EditHelper;

        internal HighlightEditHelper EditHelper { get { return _EditHelper; } }
        public HighlightEdit()
        {
            InitializeComponent();

            // Created after InitializeComponent so the helper can reach the panel's named
            // controls.
            _EditHelper = new HighlightEditHelper(this);

        }
    }
}
