using System.Collections.ObjectModel;
using Editor.Domain.Common;

namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// One node of the account tree: the account, a plan or a group.
    /// </summary>
    public class TreeViewNode
    {
        public TreeViewNode(TreeViewIndexData aData)
        {
            Data = aData;
            Children = new ObservableCollection<TreeViewNode>();
        }

        public TreeViewIndexData Data { get; private set; }

        public ObservableCollection<TreeViewNode> Children { get; private set; }

        public override string ToString()
        {
            return Data.Name;
        }
    }
}
