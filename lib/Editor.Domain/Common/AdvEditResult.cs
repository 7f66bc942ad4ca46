namespace Editor.Domain.Common
{
    /// <summary>
    /// The outcome of a bulk edit: whether it ran, and how many items it changed.
    /// </summary>
    public class AdvEditResult
    {
        public bool Result { get; set; }

        public int SuccessCount { get; set; }
    }
}
