/*
 * Loads one account's tree of plans and groups from the database and hands each node to the caller
 * through the public callback delegates. TreeLoading is the entry point. It adds the account root
 * through LoadAccTree. LoadPlanModel then collects the plans matched by the search, plus plans
 * whose keys appear on groups matched by the search, and returns those keys in an IndexRange.
 * Those keys drive LoadPlanChildTree and LoadSpecPlanChildTree, which run in parallel and attach
 * sorted group lists under each plan key. LoadCompleted is false while a load runs, and
 * TaskLoadingComplete fires when the load ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Editor.Domain.Common;
using Pro.Common;
using Editor.BLL;
using Factory = Editor.BLL.Factory;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using System.Threading;
using Editor.Domain.SQL.Model;
using Editor.Domain.SQL.Enum;
using System.Threading.Tasks;

namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// 树形控件加载者
    /// 通过输入计划名或者分组名到树形控件上显示
    /// 更新catch:20171109
    /// </summary>
    public class TreeViewTask
    {
        /// <summary>
        /// 写入树结点回调方法
        /// </summary>
        public Action<TreeViewIndexData> TaskAddRoot;
        /// <summary>
        /// 写入子结点回调方法
        /// </summary>
        public Action<long, TreeViewIndexData> TaskAddChild;
        /// <summary>
        /// 批量写入子结点回调方法
        /// </summary>
        public Action<long, List<TreeViewIndexData>> TaskAddChilds;
        /// <summary>
        /// 数据加载完成的回调
        /// </summary>
        public Action<TreeViewSearchTask> TaskLoadingComplete;
        /// <summary>
        /// Invoked only by LoadAccTree before the account root is added, so existing tree indexes
        /// are cleared only when Account is among LoadTypes.
        /// </summary>
        public Action TaskClearIndex;

        /// <summary>
        /// 加载已经完成
        /// </summary>
        public bool LoadCompleted = true;

        /// <summary>
        /// 需要加载的类型
        /// </summary>
        public List<EDataType> LoadTypes;

        /// <summary>
        /// Takes the node types to load; passing no arguments, or a null array, selects Account,
        /// Plan and Group.
        /// </summary>
        public TreeViewTask(params EDataType[] aLoadTypes)
        {
            try
            {
                //仅加载如下类型
                if (aLoadTypes == null || aLoadTypes.Length == 0)
                {
                    // Default set: Account, Plan and Group together give the full account, plan
                    // and group tree that TreeLoading can build.
                    LoadTypes = new List<EDataType> { EDataType.Account, EDataType.Plan, EDataType.Group };
                }
                else
                {
                    // Copies the caller's array into a new list, so later changes to that array do
                    // not alter LoadTypes.
                    LoadTypes = aLoadTypes.ToList();
                }
            }
            catch (Exception e)
            {
                LogOperator.Instance.Error(e);
            }
        }

        /// <summary>
        /// 加载子结点
        /// </summary>
        public void TreeLoading(object obj)
        {
            // Returns before the try block, so in this case LoadCompleted stays unchanged and
            // TaskLoadingComplete is not raised.
            if (!EncryptProvider.IsLegal()) return;
            Thread.Sleep(1);

            // The object parameter matches the thread and thread-pool callback signatures; any
            // argument that is not a TreeViewSearchTask, or is null, ends the call silently
            // without raising TaskLoadingComplete.
            TreeViewSearchTask loadingModel = obj as TreeViewSearchTask;
            if (null == loadingModel) return;
            LoadCompleted = false;

            try
            {
                // The account root is added first, because plans are later attached under parent
                // key -1L, the UUID given to that root.
                if (LoadTypes != null && LoadTypes.Contains(EDataType.Account))
                {
                    this.LoadAccTree(loadingModel);
                }

                // Starts as an empty range that only LoadPlanModel fills here, so with Plan
                // excluded the group branch below finds no plan keys to load.
                TreeIndexStore.IndexRange _IndexRange = new TreeIndexStore.IndexRange();
                //计划下的特殊计划列表
                if (LoadTypes != null && LoadTypes.Contains(EDataType.Plan))
                {
                    _IndexRange = LoadPlanModel(loadingModel);
                }

                // LoadPlanModel returns null on failure, which skips all group loading while still
                // reaching the finally block.
                if (_IndexRange != null)
                {
                    //计划下的单组列表
                    if (LoadTypes != null && LoadTypes.Contains(EDataType.Group))
                    {
                        // Parallel.Invoke returns only after both actions finish, so
                        // TaskLoadingComplete fires after every group has been delivered; each
                        // action catches its own errors, so one failing does not cancel the other.
                        Parallel.Invoke(() =>
                        {
                            try
                            {
                                if (null != _IndexRange.PlanIndexes && _IndexRange.PlanIndexes.Count > 0)
                                {
                                    // The values are plan UUIDs, and LoadPlanChildTree uses them
                                    // both as the group filter and as the parent keys for the
                                    // groups.
                                    List<long> aPlanRelateIndex = _IndexRange.PlanIndexes.Values.ToList();

                                    //计划下的单个组信息
                                    this.LoadPlanChildTree(aPlanRelateIndex, loadingModel);

                                }
                            }
                            catch (Exception e)
                            {
                                LogOperator.Instance.Error("加载计划下的组出错", e);
                            }
                        }, () =>
                        {
                            try
                            {
                                // Holds only plan keys taken from groups that did not match a plan
                                // returned by the plan search; LoadPlanModel removes the matching
                                // ones.
                                if (null != _IndexRange.SpecPlanIndexes && _IndexRange.SpecPlanIndexes.Count > 0)
                                {
                                    //特殊计划组列表
                                    List<long> planRelateIndex = _IndexRange.SpecPlanIndexes.Values.ToList();

                                    //加载出 单个组信息
                                    this.LoadSpecPlanChildTree(planRelateIndex, loadingModel);
                                }
                            }
                            catch (Exception e)
                            {
                                LogOperator.Instance.Error("加载特殊计划下的组出错", e);
                            }
                        });
                    }
                }
            }
            catch (Exception e)
            {
                LogOperator.Instance.Error("加载树出错.", e);
            }
            finally
            {
                // Runs on both success and failure once the try block is entered, so listeners
                // always get the task back even after a logged error.
                LoadCompleted = true;
                if (null != this.TaskLoadingComplete)
                {
                    this.TaskLoadingComplete(loadingModel);
                }
            }
        }

        /// <summary>
        /// 加载账号树
        /// </summary>
        private void LoadAccTree(TreeViewSearchTask aTask)
        {
            try
            {
                //清理现有所有的关联
                if (null != this.TaskClearIndex)
                {
                    // Clears before the new root is added, so the root and the nodes that follow
                    // start from an empty index.
                    TaskClearIndex.Invoke();
                }

                //直接根据账号ID加载账号数据
                Privonex.MainSDK.Models.ResGetAccList dbAccount = Factory.AccountManager.GetAccountByID((aTask.Key.Key).ToLong());
                if (null != dbAccount)
                {
                    TreeViewIndexData newItem = new TreeViewIndexData();
                    //账号
                    newItem.UUID = -1L;

                    newItem.Name = dbAccount.AccName;
                    // -1 marks the root as having no pause state of its own; plan and group nodes
                    // take theirs from the database.
                    newItem.Pause = -1;

                    newItem.ItemType = EDataType.Account;

                    newItem.ID = dbAccount.AccID;

                    if (null != this.TaskAddRoot)
                    {
                        TaskAddRoot.Invoke(newItem);
                    }
                }
            }
            catch (Exception e)
            {
                LogOperator.Instance.Error(e);
            }
        }

        /// <summary>
        /// 加载指定账号下的所有计划(特殊计划，适用于计划下没有组或者没有单计划的情况)
        /// </summary>
        private TreeIndexStore.IndexRange LoadPlanModel(TreeViewSearchTask aTask)
        {
            // The plan search fills PlanIndexes and the group search fills SpecPlanIndexes; after
            // the merge below, TreeLoading reads both.
            TreeIndexStore.IndexRange _IndexRange = new TreeIndexStore.IndexRange();
            try
            {
                List<TreeViewIndexData> _IndexDatas = new List<TreeViewIndexData>();
                var _Conn = Factory.DalFactory.DBManager.DBConn.GetConn(aTask.Key);
                // The same four columns are read for both plan queries, so each plan row maps to
                // Name, Pause, ID and UUID in the same way.
                var _PlanSelectColumn = new List<Editor.Domain.SQL.Model.SqlColumn>() {
                    new SqlColumn(){ColumnName="AGFPRgdjHFo8XFc4mm"},new SqlColumn(){ColumnName="GStIrF3E0V"},
                    new SqlColumn(){ColumnName="YJ91CGLJaW"},new SqlColumn(){ColumnName="0uXqpOF2Bj"}};

                // The two queries run concurrently and write to separate collections;
                // Parallel.Invoke waits for both before the merge below, and an exception from
                // either reaches the outer catch, which returns null.
                Parallel.Invoke(() =>
                    {
                        #region 关联式
                        var _PlanWhere = BPlan.GetPlanSearchWheres(aTask);
                        BPlan.GetDataReader(_Conn, _PlanWhere, null, null, (_Reader) =>
                        {
                            while (_Reader.Read())
                            {
                                long _UUID = _Reader["AGFPRgdjHFo8XFc4mm"].ToLong();
                                long PlanIndex = _Reader["GStIrF3E0V"].ToLong();
                                string _PlanName = _Reader["YJ91CGLJaW"].ToString();
                                int _Pause = _Reader["0uXqpOF2Bj"].ToInt();
                                var newItem = new TreeViewIndexData();
                                newItem.Name = _PlanName;
                                newItem.Pause = _Pause;
                                newItem.ID = PlanIndex;
                                newItem.UUID = _UUID;
                                newItem.ItemType = EDataType.Plan;
                                _IndexDatas.Add(newItem);

                                // Keyed by UUID, so a plan returned twice is recorded once as a
                                // parent for groups, although it is still added to _IndexDatas
                                // twice.
                                _IndexRange.PlanIndexes[_UUID] = _UUID;
                            }
                        }, _PlanSelectColumn.ToArray());
                        #endregion
                    }, () =>
                    {
                        #region 特殊计划，没有关联记录的 SND

                        // Group-derived plan keys are needed only when groups will be shown; with
                        // Group excluded no extra plans are queried.
                        if (LoadTypes != null && LoadTypes.Contains(EDataType.Group))
                        {
                            List<SqlWhere> _GroupWhere = BGroup.GetGroupSearchWheres(aTask);
                            // Skipping an empty condition list avoids a group query with no
                            // filter.
                            if (null != _GroupWhere && _GroupWhere.Count > 0)
                            {
                                List<SqlColumn> _SelectColumn = new List<SqlColumn>();
                                _SelectColumn.Add(new SqlColumn() { ColumnName = "BMGTY11QfE4" });
                                BGroup.GetDataReader(_Conn, _GroupWhere, null, null, (_Reader) =>
                                {
                                    while (_Reader.Read())
                                    {
                                        long PlanIndex = _Reader["BMGTY11QfE4"].ToLong();
                                        // Stores the plan key found on each matching group; the
                                        // dictionary keeps one entry per key however many groups
                                        // share it.
                                        _IndexRange.SpecPlanIndexes[PlanIndex] = PlanIndex;
                                    }
                                }, _SelectColumn.ToArray());
                            }
                        }

                        #endregion
                    });


                #region 特殊计划，自身的数据

                // Drops keys that already match a plan UUID from the search, so those plans are
                // not fetched and listed a second time. Example: PlanIndexes {10, 11} and
                // SpecPlanIndexes {11, 20} leave only 20 to fetch.
                if (_IndexRange.PlanIndexes != null && _IndexRange.PlanIndexes.Count > 0)
                {
                    foreach (var entry in _IndexRange.PlanIndexes)
                    {
                        if (_IndexRange.SpecPlanIndexes.ContainsKey(entry.Key))
                        {
                            _IndexRange.SpecPlanIndexes.Remove(entry.Key);
                        }
                    }
                }

                if (_IndexRange.SpecPlanIndexes.Count > 0)
                {
                    List<long> keyValues = _IndexRange.SpecPlanIndexes.Values.ToList();
                    // Fetches the remaining plans by their key column; these rows are listed but
                    // not added to PlanIndexes, so their groups are loaded by
                    // LoadSpecPlanChildTree instead.
                    var _PlanWhere = new List<SqlWhere>() { Factory.DalFactory.EditorDB.Plan.GetWhereContain(ESqlConnectionSign.NONE, "Kn07BTzn7", keyValues) };
                    BPlan.GetDataReader(_Conn, _PlanWhere, null, null, (_Reader) =>
                    {
                        while (_Reader.Read())
                        {
                            long _UUID = _Reader["AGFPRgdjHFo8XFc4mm"].ToLong();
                            long PlanIndex = _Reader["GStIrF3E0V"].ToLong();
                            string _PlanName = _Reader["YJ91CGLJaW"].ToString();
                            int _Pause = _Reader["0uXqpOF2Bj"].ToInt();
                            var newItem = new TreeViewIndexData();
                            newItem.Name = _PlanName;
                            newItem.Pause = _Pause;
                            newItem.ID = PlanIndex;
                            newItem.UUID = _UUID;
                            newItem.ItemType = EDataType.Plan;
                            _IndexDatas.Add(newItem);
                        }
                    }, _PlanSelectColumn.ToArray());
                }

                #endregion


                #region 对树进行排序，而后进行写入

                if (null != _IndexDatas && _IndexDatas.Count > 0)
                {
                    // string.Compare orders names by the current culture, and a null name sorts
                    // before any string.
                    _IndexDatas.Sort((x, y) =>
                    {
                        return string.Compare(x.Name, y.Name);
                    });
                    if (null != this.TaskAddChilds)
                    {
                        // All plans, from the search and from the group keys, are delivered in one
                        // batch under the account root's key -1L.
                        TaskAddChilds.Invoke(-1L, _IndexDatas);
                    }
                }

                #endregion
            }
            catch (Exception e)
            {
                LogOperator.Instance.Error(e);
                // Null signals failure to TreeLoading, which then skips group loading; any plans
                // already delivered stay in the tree.
                return null;
            }
            return _IndexRange;
        }

        /// <summary>
        /// 加载指定账号关联计划下的所有组
        /// </summary>
        private void LoadPlanChildTree(List<long> aPlanSelfIndex, TreeViewSearchTask aTask)
        {
            if (!EncryptProvider.IsLegal()) return;

            try
            {
                // Maps each plan key to its groups, and each key becomes the parent key for the
                // callback below.
                Dictionary<long, List<TreeViewIndexData>> _DicPlanData = null;

                var _Conn = Factory.DalFactory.DBManager.DBConn.GetConn(aTask.Key);
                var _GroupWhere = new List<SqlWhere>();

                // Limits groups to those whose plan-key column holds one of the given plan UUIDs;
                // unlike LoadSpecPlanChildTree, no search conditions are added.
                SqlWhere _GroupPlanIDWhere = Factory.DalFactory.EditorDB.Group.GetWhereContain(ESqlConnectionSign.NONE, "BMGTY11QfE4", aPlanSelfIndex);
                _GroupWhere.Add(_GroupPlanIDWhere);

                var _GroupSelectColumn = new List<Editor.Domain.SQL.Model.SqlColumn>() {
                    //唯一标识
                    new SqlColumn() {ColumnName = "CM7YOyJav8k"},
                    //自身的计划ID
                    new SqlColumn() {ColumnName = "BMGTY11QfE4"},
                    //自身的组ID
                    new SqlColumn() {ColumnName = "GLPwm9exDE"},
                    //自身的组名称
                    new SqlColumn() {ColumnName = "dt9SEYLtt"},
                    //暂停状态
                    new SqlColumn() {ColumnName = "4in36M11qei"}, 
                };

                _DicPlanData = new Dictionary<long, List<TreeViewIndexData>>();
                BGroup.GetDataReader(_Conn, _GroupWhere, null, null, (_Reader) =>
                {
                    while (_Reader.Read())
                    {
                        long _UUID = _Reader["CM7YOyJav8k"].ToLong();
                        long _PlanSelfID = _Reader["BMGTY11QfE4"].ToLong();
                        long _GroupSelfID = _Reader["GLPwm9exDE"].ToLong();
                        string _GroupName = _Reader["dt9SEYLtt"].ToString();
                        int _Pause = _Reader["4in36M11qei"].ToInt();

                        var _Group = new TreeViewIndexData();
                        _Group.Name = _GroupName;
                        _Group.Pause = _Pause;
                        _Group.ID = _GroupSelfID;
                        _Group.UUID = _UUID;
                        _Group.ItemType = EDataType.Group;

                        // Groups are bucketed by plan key as rows arrive, so each plan's groups
                        // end up in one list whatever order the rows come in.
                        if (!_DicPlanData.ContainsKey(_PlanSelfID))
                        {
                            _DicPlanData[_PlanSelfID] = new List<TreeViewIndexData>();
                        }
                        _DicPlanData[_PlanSelfID].Add(_Group);
                    }
                }, _GroupSelectColumn.ToArray());

                // Without a TaskAddChilds handler nothing is delivered, although the query has
                // already run.
                if (null != _DicPlanData && _DicPlanData.Count > 0 && null != this.TaskAddChilds)
                {
                    foreach (var record in _DicPlanData)
                    {
                        var groups = record.Value;
                        if (null != groups && groups.Count > 0)
                        {
                            groups.Sort((x, y) =>
                            {
                                return string.Compare(x.Name, y.Name);
                            });
                        }
                        // One callback per plan, each carrying that plan's groups sorted by name.
                        TaskAddChilds.Invoke(record.Key, groups);
                    }
                }
            }
            catch (Exception e)
            {
                LogOperator.Instance.Error("写入特殊计划关联下的组信息出错", e);
            }
        }

        /// <summary>
        /// 加载指定账号没有关联计划的所有组
        /// </summary>
        private void LoadSpecPlanChildTree(List<long> aPlanRelateIndex, TreeViewSearchTask aTask)
        {
            // Same gate as TreeLoading; when it fails the method returns without loading or
            // logging.
            if (!EncryptProvider.IsLegal()) return;

            try
            {
                Dictionary<long, List<TreeViewIndexData>> _DicPlanData = null;

                var _Conn = Factory.DalFactory.DBManager.DBConn.GetConn(aTask.Key);
                // Starts from the task's group search conditions and then narrows them to the
                // given plan keys, so only groups that match the search are shown under these
                // plans.
                var _GroupWhere = BGroup.GetGroupSearchWheres(aTask);

                // The plan keys here are the ones LoadPlanModel kept after removing keys already
                // matched by the plan search.
                SqlWhere _GroupPlanIDWhere = Factory.DalFactory.EditorDB.Group.GetWhereContain(ESqlConnectionSign.NONE, "BMGTY11QfE4", aPlanRelateIndex);
                _GroupWhere.Add(_GroupPlanIDWhere);

                var _GroupSelectColumn = new List<Editor.Domain.SQL.Model.SqlColumn>() {
                    //唯一标识
                    new SqlColumn() {ColumnName = "CM7YOyJav8k"},
                    //自身的计划ID
                    new SqlColumn() {ColumnName = "BMGTY11QfE4"},
                    //自身的组ID
                    new SqlColumn() {ColumnName = "GLPwm9exDE"},
                    //自身的组名称
                    new SqlColumn() {ColumnName = "dt9SEYLtt"},
                    //暂停状态
                    new SqlColumn() {ColumnName = "4in36M11qei"}, 
                };

                _DicPlanData = new Dictionary<long, List<TreeViewIndexData>>();
                BGroup.GetDataReader(_Conn, _GroupWhere, null, null, (_Reader) =>
                {
                    while (_Reader.Read())
                    {
                        long _UUID = _Reader["CM7YOyJav8k"].ToLong();
                        long _PlanSelfID = _Reader["BMGTY11QfE4"].ToLong();
                        long _GroupSelfID = _Reader["GLPwm9exDE"].ToLong();
                        string _GroupName = _Reader["dt9SEYLtt"].ToString();
                        int _Pause = _Reader["4in36M11qei"].ToInt();

                        var _Group = new TreeViewIndexData();
                        _Group.Name = _GroupName;
                        _Group.Pause = _Pause;
                        _Group.ID = _GroupSelfID;
                        _Group.UUID = _UUID;
                        _Group.ItemType = EDataType.Group;

                        // Same bucketing by plan key as LoadPlanChildTree, so each plan's groups
                        // share one list.
                        if (!_DicPlanData.ContainsKey(_PlanSelfID))
                        {
                            _DicPlanData[_PlanSelfID] = new List<TreeViewIndexData>();
                        }
                        _DicPlanData[_PlanSelfID].Add(_Group);
                    }
                }, _GroupSelectColumn.ToArray());

                if (null != _DicPlanData && _DicPlanData.Count > 0 && null != this.TaskAddChilds)
                {
                    foreach (var record in _DicPlanData)
                    {
                        var groups = record.Value;
                        if (null != groups && groups.Count > 0)
                        {
                            groups.Sort((x, y) =>
                            {
                                return string.Compare(x.Name, y.Name);
                            });
                        }
                        // Delivers each plan's sorted groups under that plan's key, which matches
                        // the key of the plan node LoadPlanModel added from the same value.
                        TaskAddChilds.Invoke(record.Key, groups);
                    }
                }
            }
            catch (Exception e)
            {
                LogOperator.Instance.Error("写入特殊计划关联下的组信息出错", e);
            }
        }
    }
}
