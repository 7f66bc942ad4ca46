using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Editor.Application.CustomControls.CustomTreeView;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// Fills an EditorSelectTree through TreeViewTask and reads back the checked plans and groups.
    /// The levels are read by position: the first is the account, the second the plans, the third
    /// the groups (callers name them in their own words), so a tree of two levels stops at plans.
    /// </summary>
    public class EditorSelectTreeHelper
    {
        private static readonly EDataType[] _TreeLevels = { EDataType.Account, EDataType.Plan, EDataType.Group };

        private readonly EditorSelectTree _Tree;
        private readonly EDataType[] _Levels;
        private List<long> _Checked = new List<long>();

        public EditorSelectTreeHelper(EditorSelectTree aTree, params EDataType[] aLevels)
        {
            _Tree = aTree;
            int count = aLevels == null || aLevels.Length == 0 ? _TreeLevels.Length : Math.Min(aLevels.Length, _TreeLevels.Length);
            _Levels = _TreeLevels.Take(count).ToArray();
        }

        /// <summary>Loads the account's tree, checking the groups whose UUIDs are given (may be null).</summary>
        public void ToLoad(DBKey aKey, List<long> aPreselectedGroupUuids)
        {
            _Checked = aPreselectedGroupUuids ?? new List<long>();
            ToSearch(new TreeViewSearchTask { Key = aKey });
        }

        /// <summary>Loads the tree again for the search; the nodes checked now stay checked.</summary>
        public void ToSearch(TreeViewSearchTask aTask)
        {
            if (aTask == null || aTask.Key == null)
            {
                return;
            }
            var keep = new HashSet<long>(_Checked);
            keep.UnionWith(_Tree.Dispatcher.Invoke(() => _Tree.GetChecked(EDataType.Plan).Concat(_Tree.GetChecked(EDataType.Group)).ToList()));
            var task = new TreeViewTask(_Levels);
            task.TaskClearIndex = () => _Tree.Dispatcher.Invoke(_Tree.ClearNodes);
            task.TaskAddRoot = (data) => _Tree.Dispatcher.Invoke(() => _Tree.AddNodes(null, new List<TreeViewIndexData> { data }, keep));
            task.TaskAddChilds = (parent, datas) => _Tree.Dispatcher.Invoke(() => _Tree.AddNodes(parent, datas, keep));
            ThreadPool.QueueUserWorkItem(task.TreeLoading, aTask);
        }

        /// <summary>The UUIDs of the checked plans.</summary>
        public List<long> GetSelectPlanIndex()
        {
            return _Tree.Dispatcher.Invoke(() => _Tree.GetChecked(EDataType.Plan));
        }

        /// <summary>The UUIDs of the checked groups.</summary>
        public List<long> GetSelectGroupIndex()
        {
            return _Tree.Dispatcher.Invoke(() => _Tree.GetChecked(EDataType.Group));
        }
    }
}
