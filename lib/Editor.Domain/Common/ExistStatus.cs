namespace Editor.Domain.Common
{
    // The values of TreeViewSearchExist.ExistStatus, by the names the add windows give them.

    public static class ExistFilter
    {
        /// <summary>The groups that hold no item of the type.</summary>
        public const int Empty = 0;
    }

    public static class ESearchExistStatus
    {
        /// <summary>The groups that hold no item of the type.</summary>
        public const int NotExist = 0;
    }
}
