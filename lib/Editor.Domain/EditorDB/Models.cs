/*
 * Defines the row classes of the account database: the account, plan, group, keyword and idea, and
 * the seventeen creative types. Rows link upward by UUID: a group's PlanUUID holds its plan's
 * UUID, and keywords, ideas and creatives hold their group's UUID in GroupUUID. Only MPlan and
 * MGroup bind properties through [Column], taking the names from DBColumnName; the others rely on
 * matching property names. The creative types share every column through MCreative and differ only
 * in which table each stands for, so code can handle any of them through the base class.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    // The rows of the account database. A property maps to the column of its own name, or to the
    // one its [Column] names.

    /// <summary>The account: one row per account file.</summary>
    public class MAccount
    {
        /// <summary>
        /// The row's own key in the file; no other row class here refers to an account's UUID.
        /// </summary>
        public long UUID { get; set; }

        /// <summary>The account id on the ad platform (the file's DBKey.Key).</summary>
        public long ID { get; set; }

        public string Name { get; set; }

        public double Budget { get; set; }

        public string ExcludeIp { get; set; }

        public string ProvinceId { get; set; }

        public EOnlineStatus OnlineStatus { get; set; }
    }

    public class MPlan
    {
        /// <summary>
        /// The first four properties take their column names from DBColumnName.MPlan; renaming one
        /// of these properties keeps the same column, while editing the constant moves it.
        /// </summary>
        [Column(DBColumnName.MPlan.UUID)]
        public long UUID { get; set; }

        [Column(DBColumnName.MPlan.ID)]
        public long ID { get; set; }

        [Column(DBColumnName.MPlan.Name)]
        public string Name { get; set; }

        [Column(DBColumnName.MPlan.Pause)]
        public EPause Pause { get; set; }

        /// <summary>
        /// From Budget on, each property maps to the column of its own name.
        /// </summary>
        public double Budget { get; set; }

        public string NegativeWord { get; set; }

        public string ExactNegativeWord { get; set; }

        public int ShowProb { get; set; }

        public string ProvinceId { get; set; }

        public string ExcludeIp { get; set; }

        public string Schedule { get; set; }

        public EOnlineStatus OnlineStatus { get; set; }
    }

    /// <summary>
    /// UUID, ID, PlanUUID, Name and Pause are bound through [Column]; the remaining properties map
    /// by their names.
    /// </summary>
    public class MGroup
    {
        [Column(DBColumnName.MGroup.UUID)]
        public long UUID { get; set; }

        [Column(DBColumnName.MGroup.ID)]
        public long ID { get; set; }

        /// <summary>
        /// Points at MPlan.UUID, not MPlan.ID; the two are separate values on the plan row.
        /// </summary>
        [Column(DBColumnName.MGroup.PlanUUID)]
        public long PlanUUID { get; set; }

        [Column(DBColumnName.MGroup.Name)]
        public string Name { get; set; }

        [Column(DBColumnName.MGroup.Pause)]
        public EPause Pause { get; set; }

        public double Price { get; set; }

        public string NegativeWord { get; set; }

        public string ExactNegativeWord { get; set; }

        public int AdPlatformOs { get; set; }

        public double Ratio { get; set; }

        public EOnlineStatus OnlineStatus { get; set; }
    }

    /// <summary>
    /// Carries no [Column] attributes, so every property name must equal a name in
    /// DBColumnName.MKeyword or its GroupItem base.
    /// </summary>
    public class MKeyword
    {
        public long UUID { get; set; }

        public long ID { get; set; }

        /// <summary>
        /// Holds MGroup.UUID of the owning group, not the group's ID.
        /// </summary>
        public long GroupUUID { get; set; }

        public string Word { get; set; }

        public int MatchType { get; set; }

        public double Price { get; set; }

        public string Url { get; set; }

        public EPause Pause { get; set; }

        public EOnlineStatus OnlineStatus { get; set; }
    }

    /// <summary>
    /// Maps by property names like MKeyword; Title, Description1, Url and ShowUrl match
    /// DBColumnName.MIdea.
    /// </summary>
    public class MIdea
    {
        public long UUID { get; set; }

        public long ID { get; set; }

        /// <summary>
        /// Holds MGroup.UUID of the owning group.
        /// </summary>
        public long GroupUUID { get; set; }

        public string Title { get; set; }

        public string Description1 { get; set; }

        public string Url { get; set; }

        public string ShowUrl { get; set; }

        public EPause Pause { get; set; }

        public EOnlineStatus OnlineStatus { get; set; }
    }

    /// <summary>
    /// What every creative (the attached and the advanced templates) holds: its template as JSON
    /// in Content, the library items it uses as JSON lists, and its states.
    /// </summary>
    public abstract class MCreative
    {
        public long UUID { get; set; }

        public long ID { get; set; }

        public long GroupUUID { get; set; }

        /// <summary>
        /// JSON of the creative's template; which Template_ class it reads as depends on the
        /// concrete creative type.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// This and the next two library relation columns are JSON lists kept as plain strings on
        /// the row; nothing here parses them.
        /// </summary>
        public string AppLibRelations { get; set; }

        public string ImageLibRelations { get; set; }

        public string PhoneLibRelations { get; set; }

        public EPause Pause { get; set; }

        public EOnlineStatus OnlineStatus { get; set; }

        /// <summary>
        /// Kept as an int, as RepeatStatus is, rather than an enum.
        /// </summary>
        public int ConflictsStatus { get; set; }

        public int RepeatStatus { get; set; }

        /// <summary>The local check's errors as a JSON list of LocalStatusModel.</summary>
        public string LocalStatus { get; set; }
    }

    /// <summary>
    /// Empty subclasses: each names its own table so the shared MCreative columns are read and
    /// written per creative type; DBColumnName has a class of the same name for each.
    /// </summary>
    public class MAndroid : MCreative { }
    public class MIos : MCreative { }
    public class MPhone : MCreative { }
    public class MSublink : MCreative { }
    public class MHighlight : MCreative { }
    public class MSeniorCss : MCreative { }
    public class MSeniorAndroid : MCreative { }
    public class MSeniorImgLink : MCreative { }
    public class MSeniorGolden : MCreative { }
    public class MSeniorAndroidMulti : MCreative { }
    public class MSeniorBooth : MCreative { }
    public class MSeniorBanner : MCreative { }
    public class MSeniorBooking : MCreative { }
    public class MSeniorDetail : MCreative { }
    public class MSeniorHunter : MCreative { }
    public class MSeniorIos : MCreative { }
    public class MSeniorIosMulti : MCreative { }
}
