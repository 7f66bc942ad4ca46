/*
 * Maps each named edit of a kind to that kind's own column name and hands the value to the shared
 * update code. That code writes only not-deleted rows and returns true when at least one row
 * changed. Item edits go through EditColumn or EditColumns and so need a non-empty UUID list,
 * while the account edits call UpdateRows with no conditions. A cancelled task, a null key, an
 * empty value set, the UUID column or a column the model lacks each give false without writing.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.BLL.EditorDB
{
    // The column edits that EditCommand names, each a call of the generic EditColumn
    // (EditorBusiness.Edit.cs). Pause and content edits are EditorBusiness.EditPause/EditContent.

    public partial class BAccount
    {
        /// <summary>The account's budget (the account file has one row).</summary>
        public static bool EditBudget(TaskCommand aTask, DBKey aKey, double aBudget)
        {
            // With no conditions, the update covers every not-deleted row of the account file, and
            // no UUID list is needed.
            return UpdateRows(aTask, aKey, null, new Dictionary<string, object> { { DBColumnName.MAccount.Budget, aBudget } });
        }

        public static bool EditExcludeIps(TaskCommand aTask, DBKey aKey, string aExcludeIps)
        {
            return UpdateRows(aTask, aKey, null, new Dictionary<string, object> { { DBColumnName.MAccount.ExcludeIp, aExcludeIps } });
        }

        public static bool EditRegions(TaskCommand aTask, DBKey aKey, string aRegions)
        {
            // The regions string is stored in the ProvinceId column, here and in the plan edit
            // below.
            return UpdateRows(aTask, aKey, null, new Dictionary<string, object> { { DBColumnName.MAccount.ProvinceId, aRegions } });
        }
    }

    public partial class BPlan
    {
        public static bool EditBudget(TaskCommand aTask, DBKey aKey, List<long> aUuids, double aBudget)
        {
            // The budget is written as the double given, and its range is not checked here, so any
            // value reaches the column.
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MPlan.Budget, aBudget);
        }

        public static bool EditName(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aName)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MPlan.Name, aName);
        }

        public static bool EditNegativeWord(TaskCommand aTask, DBKey aKey, List<long> aUuids, NegativeWordModel aModel)
        {
            // Only the lists the model holds are written, in one statement. A model with
            // NegativeWord set and ExactNegativeWord null updates the negative column and leaves
            // the exact column as it is.
            return EditColumns(aTask, aKey, aUuids, NegativeWords(aModel, DBColumnName.MPlan.NegativeWord, DBColumnName.MPlan.ExactNegativeWord));
        }

        public static bool EditShowProb(TaskCommand aTask, DBKey aKey, List<long> aUuids, EShowProb aShowProb)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MPlan.ShowProb, aShowProb);
        }

        public static bool EditRegions(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aRegions)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MPlan.ProvinceId, aRegions);
        }

        public static bool EditExcludeIps(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aExcludeIps)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MPlan.ExcludeIp, aExcludeIps);
        }

        public static bool EditSchedule(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aSchedule)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MPlan.Schedule, aSchedule);
        }

        /// <summary>The columns of the negative word lists the model holds (null lists are left out).</summary>
        internal static Dictionary<string, object> NegativeWords(NegativeWordModel aModel, string aNegativeColumn, string aExactColumn)
        {
            // A null model, or one with both lists null, gives an empty dictionary. After
            // EditColumns has checked the UUIDs, UpdateRows then returns false without writing.
            var values = new Dictionary<string, object>();
            if (aModel != null && aModel.NegativeWord != null) values[aNegativeColumn] = aModel.NegativeWord;
            if (aModel != null && aModel.ExactNegativeWord != null) values[aExactColumn] = aModel.ExactNegativeWord;
            return values;
        }
    }

    public partial class BGroup
    {
        public static bool EditPrice(TaskCommand aTask, DBKey aKey, List<long> aUuids, double aPrice)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MGroup.Price, aPrice);
        }

        public static bool EditName(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aName)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MGroup.Name, aName);
        }

        public static bool EditNegativeWord(TaskCommand aTask, DBKey aKey, List<long> aUuids, NegativeWordModel aModel)
        {
            // Uses the same builder as the plan edit, with the group's own negative word columns.
            return EditColumns(aTask, aKey, aUuids, BPlan.NegativeWords(aModel, DBColumnName.MGroup.NegativeWord, DBColumnName.MGroup.ExactNegativeWord));
        }

        public static bool EditAdPlatformOS(TaskCommand aTask, DBKey aKey, List<long> aUuids, EAdPlatformOS aOs)
        {
            // The enum value reaches the database through the ToDbValue conversion in UpdateRows.
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MGroup.AdPlatformOs, aOs);
        }

        public static bool EditRatio(TaskCommand aTask, DBKey aKey, List<long> aUuids, PriceRatioEditModel aModel)
        {
            // A null model gives false before any database work, since && skips the call.
            return aModel != null && EditColumn(aTask, aKey, aUuids, DBColumnName.MGroup.Ratio, aModel.Ratio);
        }
    }

    public partial class BKeyword
    {
        public static bool EditMatchType(TaskCommand aTask, DBKey aKey, List<long> aUuids, EMatchType aMatchType)
        {
            // The match type enum is handed on as it is, and UpdateRows turns it into a database
            // value through ToDbValue.
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MKeyword.MatchType, aMatchType);
        }

        public static bool EditVisitUrl(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aUrl)
        {
            // The visit URL is the keyword's Url column, while the idea keeps its own Url and
            // ShowUrl columns below.
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MKeyword.Url, aUrl);
        }

        public static bool EditPrice(TaskCommand aTask, DBKey aKey, List<long> aUuids, double aPrice)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MKeyword.Price, aPrice);
        }

        public static bool EditWord(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aWord)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MKeyword.Word, aWord);
        }
    }

    public partial class BIdea
    {
        public static bool EditTitle(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aTitle)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MIdea.Title, aTitle);
        }

        public static bool EditDesc1(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aDescription)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MIdea.Description1, aDescription);
        }

        public static bool EditVisitUrl(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aUrl)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MIdea.Url, aUrl);
        }

        public static bool EditShowUrl(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aUrl)
        {
            return EditColumn(aTask, aKey, aUuids, DBColumnName.MIdea.ShowUrl, aUrl);
        }
    }
}
