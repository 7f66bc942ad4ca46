using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// The tree of the open account (account, plans, groups), fed by TreeViewTask's callbacks.
    /// </summary>
    public partial class AccountTree : UserControl
    {
        private readonly ObservableCollection<TreeViewNode> _Roots = new ObservableCollection<TreeViewNode>();
        private readonly Dictionary<Tuple<EDataType, long>, TreeViewNode> _Nodes = new Dictionary<Tuple<EDataType, long>, TreeViewNode>();

        public AccountTree()
        {
            InitializeComponent();
            TreeView_Account.ItemsSource = _Roots;
            TreeView_Account.SelectedItemChanged += (s, e) => NodeSelected?.Invoke(e.NewValue as TreeViewNode);
        }

        /// <summary>Raised with the chosen node (null when none).</summary>
        public event Action<TreeViewNode> NodeSelected;

        /// <summary>
        /// Loads the tree for the search on a worker thread; the callbacks come back to the UI thread.
        /// </summary>
        public void ToLoad(TreeViewSearchTask aTask, params EDataType[] aLevels)
        {
            var task = new TreeViewTask(aLevels);
            task.TaskClearIndex = () => Dispatcher.Invoke(ClearNodes);
            task.TaskAddRoot = (data) => Dispatcher.Invoke(() => AddNodes(null, new List<TreeViewIndexData> { data }));
            task.TaskAddChilds = (parent, datas) => Dispatcher.Invoke(() => AddNodes(parent, datas));
            ThreadPool.QueueUserWorkItem(task.TreeLoading, aTask);
        }

        public void ClearNodes()
        {
            _Nodes.Clear();
            _Roots.Clear();
        }

        /// <summary>The nodes of one level (the plan nodes for EDataType.Plan).</summary>
        public List<TreeViewNode> GetNodes(EDataType aType)
        {
            return Dispatcher.Invoke(() => _Nodes.Values.Where(x => x.Data.ItemType == aType).ToList());
        }

        private void AddNodes(long? aParent, List<TreeViewIndexData> aDatas)
        {
            // The account root has the key -1; the other parents are plans.
            TreeViewNode parent = null;
            if (aParent.HasValue && !_Nodes.TryGetValue(Tuple.Create(aParent == -1L ? EDataType.Account : EDataType.Plan, aParent.Value), out parent))
            {
                return;
            }
            foreach (var data in aDatas)
            {
                var node = new TreeViewNode(data);
                _Nodes[Tuple.Create(data.ItemType, data.UUID)] = node;
                (parent == null ? _Roots : parent.Children).Add(node);
            }
        }
    }
}
