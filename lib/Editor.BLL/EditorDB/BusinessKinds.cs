/*
 * Declares the item kinds as EditorBusiness subclasses. The base constructor of each fixes the
 * name, item type, UUID column, parent type and parent column that the shared SQL, paste and edit
 * code reads. Plans sit under the account with no parent column, groups sit under plans, and every
 * other kind sits under groups. The plan and group classes also turn a tree search into
 * conditions. ExistKind finds the kind an existence filter names, GetGroupSearchWheres reads that
 * kind's live parent UUIDs into an In or NotIn condition on groups, and GetPlanSearchWheres adds
 * its own In with no values.
 */
using System.Collections.Generic;
using System.Linq;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    // The kinds of item. Each names its model, table, UUID column and parent; the operations are
    // those of EditorBusiness. Column names: DBColumnName; tables: Schema.sql.

    public partial class BPlan : EditorBusiness<MPlan, BPlan>
    {
        /// <summary>
        /// A null parent column makes plans account-level in the shared code. The list-taking Paste
        /// goes straight to the account Paste with parent 0, paste skips the parent existence
        /// check, and IPasteKind.CopyUnder returns at once, so plans are never copied as children.
        /// </summary>
        public BPlan() : base("Plan", EDataType.Plan, DBColumnName.MPlan.UUID, EDataType.Account, null) { }

        /// <summary>
        /// The plans a tree search shows by themselves; with no search, every plan. With an existence
        /// filter (on groups), none: the plans then come only through the group search.
        /// </summary>
        public static List<SqlWhere> GetPlanSearchWheres(TreeViewSearchTask aTask)
        {
            List<SqlWhere> wheres = GetSearchWheres(aTask);
            TreeViewSearchExist exist;
            // The out value is unused here. Unlike the group search's list of parent UUIDs, this
            // condition carries no values.
            if (BGroup.ExistKind(aTask, out exist) != null)
            {
                wheres.Add(new SqlWhere { ColumnName = Table.UuidColumn, Operator = ESqlOperator.In });
            }
            return wheres;
        }
    }

    public partial class BGroup : EditorBusiness<MGroup, BGroup>
    {
        /// <summary>
        /// With parent type Plan, a paste of groups checks its targets against the plan table.
        /// PasteKinds also copies groups along when a plan is pasted, since BGroup.Table is the
        /// first of its kinds.
        /// </summary>
        public BGroup() : base("Group", EDataType.Group, DBColumnName.MGroup.UUID, EDataType.Plan, DBColumnName.MGroup.PlanUUID) { }

        /// <summary>
        /// The groups a tree search finds (their plans are shown too); with no search, none. An
        /// existence filter keeps the groups that hold (ExistStatus 1) or do not hold (0) a live
        /// item of its kind.
        /// </summary>
        public static List<SqlWhere> GetGroupSearchWheres(TreeViewSearchTask aTask)
        {
            List<SqlWhere> wheres = GetSearchWheres(aTask);
            TreeViewSearchExist exist;
            IRecycleKind kind = ExistKind(aTask, out exist);
            if (kind != null)
            {
                // ExistStatus Empty gives NotIn and anything else gives In. For example, live
                // keywords under groups 5 and 7 and only a deleted one under group 9 read as {5,
                // 7}. Empty then keeps group 9 and every group with no keyword, and otherwise only
                // groups 5 and 7 stay.
                var holding = new SqlWhere { ColumnName = Table.UuidColumn, Operator = exist.ExistStatus == ExistFilter.Empty ? ESqlOperator.NotIn : ESqlOperator.In };
                // aTask is not null here, because ExistKind returns null for a null task.
                using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aTask.Key)))
                using (var cmd = conn.CreateCommand())
                {
                    // DISTINCT gives each parent once, so the list holds one value per group with
                    // a live item of the kind. Table and column names go through Quote.
                    cmd.CommandText = "SELECT DISTINCT " + Quote(kind.ParentColumn) + " FROM " + Quote(kind.TableName) + " WHERE " + Quote(DBColumnName.IsDeleted) + " = 0";
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            holding.Values.Add(reader.GetInt64(0));
                        }
                    }
                }
                wheres.Add(holding);
            }
            return wheres;
        }

        /// <summary>The kind of item the task's existence filter names, if the group search reads it.</summary>
        internal static IRecycleKind ExistKind(TreeViewSearchTask aTask, out TreeViewSearchExist aExist)
        {
            object value;
            // Set first so the out value is assigned on every path, because the assignment inside
            // the condition does not run when an earlier test fails. It can stay non-null while
            // the result is null: when no group item kind has the filter's type, both searches
            // then ignore the filter.
            aExist = null;
            if (aTask == null || !aTask.Search.TryGetValue(TreeViewSearchType.Exist, out value) || (aExist = value as TreeViewSearchExist) == null)
            {
                return null;
            }
            EDataType type = aExist.Type;
            return RecycleKinds.GroupItems.FirstOrDefault(k => k.ItemType == type);
        }
    }

    public partial class BKeyword : EditorBusiness<MKeyword, BKeyword>
    {
        /// <summary>
        /// Parent type Group means a paste of keywords checks its targets against the group table,
        /// as it does for every kind whose parent type is not Plan.
        /// </summary>
        public BKeyword() : base("Keyword", EDataType.Keyword, DBColumnName.MKeyword.UUID, EDataType.Group, DBColumnName.MKeyword.GroupUUID) { }
    }

    public partial class BIdea : EditorBusiness<MIdea, BIdea>
    {
        public BIdea() : base("Idea", EDataType.Idea, DBColumnName.MIdea.UUID, EDataType.Group, DBColumnName.MIdea.GroupUUID) { }
    }

    /// <summary>
    /// Not partial, unlike the four kinds above, so these kinds have only the generic operations of
    /// EditorBusiness, under a group.
    /// </summary>
    public class BAndroid : EditorBusiness<MAndroid, BAndroid>
    {
        public BAndroid() : base("Android", EDataType.Android, DBColumnName.MAndroid.UUID, EDataType.Group, DBColumnName.MAndroid.GroupUUID) { }
    }

    public class BIos : EditorBusiness<MIos, BIos>
    {
        public BIos() : base("Ios", EDataType.Ios, DBColumnName.MIos.UUID, EDataType.Group, DBColumnName.MIos.GroupUUID) { }
    }

    public class BPhone : EditorBusiness<MPhone, BPhone>
    {
        public BPhone() : base("Phone", EDataType.Phone, DBColumnName.MPhone.UUID, EDataType.Group, DBColumnName.MPhone.GroupUUID) { }
    }

    public class BSublink : EditorBusiness<MSublink, BSublink>
    {
        public BSublink() : base("Sublink", EDataType.Sublink, DBColumnName.MSublink.UUID, EDataType.Group, DBColumnName.MSublink.GroupUUID) { }
    }

    public class BHighlight : EditorBusiness<MHighlight, BHighlight>
    {
        public BHighlight() : base("Highlight", EDataType.Highlight, DBColumnName.MHighlight.UUID, EDataType.Group, DBColumnName.MHighlight.GroupUUID) { }
    }

    public class BSeniorCss : EditorBusiness<MSeniorCss, BSeniorCss>
    {
        public BSeniorCss() : base("SeniorCss", EDataType.SeniorCss, DBColumnName.MSeniorCss.UUID, EDataType.Group, DBColumnName.MSeniorCss.GroupUUID) { }
    }

    public class BSeniorAndroid : EditorBusiness<MSeniorAndroid, BSeniorAndroid>
    {
        public BSeniorAndroid() : base("SeniorAndroid", EDataType.SeniorAndroid, DBColumnName.MSeniorAndroid.UUID, EDataType.Group, DBColumnName.MSeniorAndroid.GroupUUID) { }
    }

    public class BSeniorImgLink : EditorBusiness<MSeniorImgLink, BSeniorImgLink>
    {
        public BSeniorImgLink() : base("SeniorImgLink", EDataType.SeniorImgLink, DBColumnName.MSeniorImgLink.UUID, EDataType.Group, DBColumnName.MSeniorImgLink.GroupUUID) { }
    }

    public class BSeniorGolden : EditorBusiness<MSeniorGolden, BSeniorGolden>
    {
        public BSeniorGolden() : base("SeniorGolden", EDataType.SeniorGolden, DBColumnName.MSeniorGolden.UUID, EDataType.Group, DBColumnName.MSeniorGolden.GroupUUID) { }
    }

    public class BSeniorAndroidMulti : EditorBusiness<MSeniorAndroidMulti, BSeniorAndroidMulti>
    {
        public BSeniorAndroidMulti() : base("SeniorAndroidMulti", EDataType.SeniorAndroidMulti, DBColumnName.MSeniorAndroidMulti.UUID, EDataType.Group, DBColumnName.MSeniorAndroidMulti.GroupUUID) { }
    }

    public class BSeniorBooth : EditorBusiness<MSeniorBooth, BSeniorBooth>
    {
        public BSeniorBooth() : base("SeniorBooth", EDataType.SeniorBooth, DBColumnName.MSeniorBooth.UUID, EDataType.Group, DBColumnName.MSeniorBooth.GroupUUID) { }
    }

    public class BSeniorBanner : EditorBusiness<MSeniorBanner, BSeniorBanner>
    {
        public BSeniorBanner() : base("SeniorBanner", EDataType.SeniorBanner, DBColumnName.MSeniorBanner.UUID, EDataType.Group, DBColumnName.MSeniorBanner.GroupUUID) { }
    }

    public class BSeniorBooking : EditorBusiness<MSeniorBooking, BSeniorBooking>
    {
        public BSeniorBooking() : base("SeniorBooking", EDataType.SeniorBooking, DBColumnName.MSeniorBooking.UUID, EDataType.Group, DBColumnName.MSeniorBooking.GroupUUID) { }
    }

    public class BSeniorDetail : EditorBusiness<MSeniorDetail, BSeniorDetail>
    {
        public BSeniorDetail() : base("SeniorDetail", EDataType.SeniorDetail, DBColumnName.MSeniorDetail.UUID, EDataType.Group, DBColumnName.MSeniorDetail.GroupUUID) { }
    }

    public class BSeniorHunter : EditorBusiness<MSeniorHunter, BSeniorHunter>
    {
        public BSeniorHunter() : base("SeniorHunter", EDataType.SeniorHunter, DBColumnName.MSeniorHunter.UUID, EDataType.Group, DBColumnName.MSeniorHunter.GroupUUID) { }
    }

    public class BSeniorIos : EditorBusiness<MSeniorIos, BSeniorIos>
    {
        public BSeniorIos() : base("SeniorIos", EDataType.SeniorIos, DBColumnName.MSeniorIos.UUID, EDataType.Group, DBColumnName.MSeniorIos.GroupUUID) { }
    }

    public class BSeniorIosMulti : EditorBusiness<MSeniorIosMulti, BSeniorIosMulti>
    {
        public BSeniorIosMulti() : base("SeniorIosMulti", EDataType.SeniorIosMulti, DBColumnName.MSeniorIosMulti.UUID, EDataType.Group, DBColumnName.MSeniorIosMulti.GroupUUID) { }
    }
}
