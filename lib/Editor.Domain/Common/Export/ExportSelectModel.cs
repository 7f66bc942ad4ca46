namespace Editor.Domain.Common.Export
{
    /// <summary>
    /// The choices an export of items is made with. The copy and cut commands hand it on to the
    /// clipboard exports unread.
    /// </summary>
    public class ExportSelectModel
    {
    }
}
