/*
 * Holds the account database's column names as compile-time string constants, grouped one nested
 * class per table, so a caller writes DBColumnName.MPlan.Name or DBColumnName.MKeyword.Word.
 * Because they are constants, the row classes' [Column] attributes can use them, and a query built
 * from them names the same column the row mapping reads. The columns that all item tables under a
 * group share sit in GroupItem, and the nineteen sealed classes derived from it (MKeyword, MIdea
 * and the seventeen creative classes) reach them through their own names. Content and IsDeleted
 * sit at the outer level rather than in any table class.
 */
namespace Editor.Domain.EditorDB
{
    /// <summary>
    /// The column names of the account database (lib/Editor.BLL/Schema.sql), one constant per
    /// column. The plan and group columns carry the names that TreeViewTask reads.
    /// </summary>
    public static class DBColumnName
    {
        /// <summary>The JSON content of a creative.</summary>
        public const string Content = "Content";

        /// <summary>1 marks a row that is in the recycle bin; every item table has it.</summary>
        public const string IsDeleted = "IsDeleted";

        /// <summary>
        /// Every name here equals its property name on the MAccount row class, so that class maps
        /// without [Column] attributes.
        /// </summary>
        public static class MAccount
        {
            public const string UUID = "UUID";
            public const string ID = "ID";
            public const string Name = "Name";
            public const string Budget = "Budget";
            public const string ExcludeIp = "ExcludeIp";
            public const string ProvinceId = "ProvinceId";
        }

        /// <summary>
        /// UUID, ID, Name and Pause carry names unlike their property names; the MPlan row binds
        /// those four through [Column] with these constants, so editing a string here changes the
        /// column that is read and written. The other names equal the property names.
        /// </summary>
        public static class MPlan
        {
            /// <summary>
            /// Used exactly as written by the [Column] attribute on MPlan.UUID; it must match the
            /// table's column character for character, since nothing derives it.
            /// </summary>
            public const string UUID = "AGFPRgdjHFo8XFc4mm";
            public const string ID = "GStIrF3E0V";
            public const string Name = "YJ91CGLJaW";
            public const string Pause = "0uXqpOF2Bj";
            /// <summary>
            /// From here on each name equals its property name on MPlan, so no [Column] attribute
            /// is needed for it.
            /// </summary>
            public const string Budget = "Budget";
            public const string NegativeWord = "NegativeWord";
            public const string ExactNegativeWord = "ExactNegativeWord";
            public const string ShowProb = "ShowProb";
            public const string ProvinceId = "ProvinceId";
            public const string ExcludeIp = "ExcludeIp";
            public const string Schedule = "Schedule";
        }

        /// <summary>
        /// Five names here (UUID, PlanUUID, ID, Name, Pause) differ from the MGroup property names
        /// and are bound through [Column]; the rest equal the property names.
        /// </summary>
        public static class MGroup
        {
            public const string UUID = "CM7YOyJav8k";
            /// <summary>The UUID of the group's plan.</summary>
            public const string PlanUUID = "BMGTY11QfE4";
            /// <summary>
            /// Like the plan's ID, this differs from the group's UUID constant; the two are
            /// separate columns.
            /// </summary>
            public const string ID = "GLPwm9exDE";
            public const string Name = "dt9SEYLtt";
            public const string Pause = "4in36M11qei";
            public const string Price = "Price";
            public const string NegativeWord = "NegativeWord";
            public const string ExactNegativeWord = "ExactNegativeWord";
            public const string AdPlatformOs = "AdPlatformOs";
            public const string Ratio = "Ratio";
        }

        /// <summary>The columns every item under a group has.</summary>
        public abstract class GroupItem
        {
            /// <summary>
            /// Constants declared once here are reachable through every derived class, e.g.
            /// DBColumnName.MIdea.GroupUUID is this same "GroupUUID" string.
            /// </summary>
            public const string UUID = "UUID";
            public const string ID = "ID";
            /// <summary>
            /// Holds the owning group's UUID, matching the GroupUUID property of the item rows.
            /// </summary>
            public const string GroupUUID = "GroupUUID";
            public const string Pause = "Pause";
        }

        /// <summary>
        /// A sealed class rather than static, because a static class cannot inherit GroupItem's
        /// constants; it adds the keyword-only columns.
        /// </summary>
        public sealed class MKeyword : GroupItem
        {
            public const string Word = "Word";
            public const string MatchType = "MatchType";
            public const string Price = "Price";
            /// <summary>
            /// Same string as MIdea.Url, but the two are separate constants; changing one leaves
            /// the other as it is.
            /// </summary>
            public const string Url = "Url";
        }

        /// <summary>
        /// Adds the idea-only columns to the four inherited from GroupItem.
        /// </summary>
        public sealed class MIdea : GroupItem
        {
            public const string Title = "Title";
            public const string Description1 = "Description1";
            public const string Url = "Url";
            public const string ShowUrl = "ShowUrl";
        }

        /// <summary>
        /// The creative classes add no names of their own; their Content column comes from
        /// DBColumnName.Content at the outer level, and IsDeleted is likewise outside any table
        /// class.
        /// </summary>
        public sealed class MAndroid : GroupItem { }
        public sealed class MIos : GroupItem { }
        public sealed class MPhone : GroupItem { }
        public sealed class MSublink : GroupItem { }
        public sealed class MHighlight : GroupItem { }
        public sealed class MSeniorCss : GroupItem { }
        public sealed class MSeniorAndroid : GroupItem { }
        public sealed class MSeniorImgLink : GroupItem { }
        public sealed class MSeniorGolden : GroupItem { }
        public sealed class MSeniorAndroidMulti : GroupItem { }
        public sealed class MSeniorBooth : GroupItem { }
        public sealed class MSeniorBanner : GroupItem { }
        public sealed class MSeniorBooking : GroupItem { }
        public sealed class MSeniorDetail : GroupItem { }
        public sealed class MSeniorHunter : GroupItem { }
        public sealed class MSeniorIos : GroupItem { }
        public sealed class MSeniorIosMulti : GroupItem { }
    }
}
