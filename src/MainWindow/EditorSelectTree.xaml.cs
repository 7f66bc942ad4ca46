using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// A tree of the account (account, plans, groups) with a check box on each node, for choosing
    /// targets. EditorSelectTreeHelper fills it.
    /// </summary>
    public partial class EditorSelectTree : UserControl
    {
        private readonly ObservableCollection<SelectTreeNode> _Roots = new ObservableCollection<SelectTreeNode>();
        private readonly Dictionary<(EDataType, long), SelectTreeNode> _Nodes = new Dictionary<(EDataType, long), SelectTreeNode>();

        public EditorSelectTree()
        {
            InitializeComponent();
            TreeView_Select.ItemsSource = _Roots;
        }

        /// <summary>Removes every node (UI thread).</summary>
        internal void ClearNodes()
        {
            _Nodes.Clear();
            _Roots.Clear();
        }

        /// <summary>
        /// Adds the nodes under the parent (null: roots; -1: the account; other: a plan), checking
        /// those whose UUID is in aChecked (UI thread).
        /// </summary>
        internal void AddNodes(long? aParent, List<TreeViewIndexData> aDatas, ICollection<long> aChecked)
        {
            SelectTreeNode parent = null;
            if (aParent.HasValue && !_Nodes.TryGetValue((aParent == -1L ? EDataType.Account : EDataType.Plan, aParent.Value), out parent))
            {
                return;
            }
            foreach (var data in aDatas)
            {
                var node = new SelectTreeNode(data);
                _Nodes[(data.ItemType, data.UUID)] = node;
                (parent == null ? _Roots : parent.Children).Add(node);
                if (aChecked != null && aChecked.Contains(data.UUID))
                {
                    node.IsChecked = true;
                    if (parent != null)
                    {
                        parent.IsExpanded = true;
                    }
                }
            }
            if (parent != null && parent.Data.ItemType == EDataType.Account)
            {
                parent.IsExpanded = true;
            }
        }

        /// <summary>The UUIDs of the checked nodes of one level (UI thread).</summary>
        internal List<long> GetChecked(EDataType aType)
        {
            return _Nodes.Values.Where(x => x.Data.ItemType == aType && x.IsChecked).Select(x => x.Data.UUID).ToList();
        }
    }

    /// <summary>A node of the select tree; checking it checks the nodes under it.</summary>
    public class SelectTreeNode : INotifyPropertyChanged
    {
        private bool _IsChecked;
        private bool _IsExpanded;

        public SelectTreeNode(TreeViewIndexData aData)
        {
            Data = aData;
            Children = new ObservableCollection<SelectTreeNode>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TreeViewIndexData Data { get; private set; }

        public ObservableCollection<SelectTreeNode> Children { get; private set; }

        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                if (_IsChecked == value)
                {
                    return;
                }
                _IsChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
                foreach (var child in Children)
                {
                    child.IsChecked = value;
                }
            }
        }

        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                _IsExpanded = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsExpanded)));
            }
        }
    }
}
