using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary>
    /// A request to load or search an account's tree: the account and the search conditions.
    /// </summary>
    public class TreeViewSearchTask
    {
        public DBKey Key { get; set; }

        public Dictionary<TreeViewSearchType, object> Search { get; } = new Dictionary<TreeViewSearchType, object>();
    }

    /// <summary>
    /// The kinds of search condition. The windows name each kind several ways; the names of one
    /// kind share its value: the text the name contains (a string), an existence filter
    /// (TreeViewSearchExist), the online status (EOnlineStatus) and the pause state (EPause).
    /// </summary>
    public enum TreeViewSearchType
    {
        Word = 0,
        Name = Word,
        Keyword = Word,
        Text = Word,
        Search = Word,
        SearchWord = Word,

        Exist = 1,
        ExistChild = Exist,
        ExistStatus = Exist,
        Empty = Exist,
        TemplateExist = Exist,

        OnlineStatus = 2,
        Status = OnlineStatus,
        Online = OnlineStatus,

        Pause = 3,
        IsPause = Pause,
        PauseStatus = Pause,
        PauseType = Pause,
    }

    /// <summary>
    /// An existence filter: the groups that do (ExistStatus 1) or do not (0) hold items of Type.
    /// </summary>
    public class TreeViewSearchExist
    {
        public int ExistStatus { get; set; }

        public EDataType Type { get; set; }
    }

    /// <summary>One node of the account tree: the account, a plan or a group.</summary>
    public class TreeViewIndexData
    {
        public long UUID { get; set; }

        public long ID { get; set; }

        public string Name { get; set; }

        public int Pause { get; set; }

        public EDataType ItemType { get; set; }
    }
}

namespace Editor.Application.CustomControls.CustomTreeView.TreeIndexStore
{
    /// <summary>
    /// The plans a tree load found: those that match the search and those reached through a
    /// matching group ("special plans"), each keyed by the plan's UUID.
    /// </summary>
    public class IndexRange
    {
        public Dictionary<long, long> PlanIndexes { get; } = new Dictionary<long, long>();

        public Dictionary<long, long> SpecPlanIndexes { get; } = new Dictionary<long, long>();
    }
}
