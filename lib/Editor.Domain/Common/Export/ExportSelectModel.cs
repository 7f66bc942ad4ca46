namespace Editor.Domain.Common.Export
{
    /// <summary>
    /// What an export writes besides the chosen items: the groups, keywords and ideas under the
    /// chosen account or plans (groups), and the keywords and ideas under the chosen groups.
    /// </summary>
    public class ExportSelectModel
    {
        public bool ExportGroup { get; set; }

        public bool ExportKeyword { get; set; }

        public bool ExportIdea { get; set; }
    }
}
