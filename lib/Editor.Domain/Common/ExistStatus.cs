namespace Editor.Domain.Common
{
    // The value of TreeViewSearchExist.ExistStatus that the add windows' "Empty" filter asks for.

    public static class ExistFilter
    {
        /// <summary>The groups that hold no item of the type.</summary>
        public const int Empty = 0;
    }
}
