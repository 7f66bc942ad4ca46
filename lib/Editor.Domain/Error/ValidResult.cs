namespace Editor.Domain.Error
{
    /// <summary>The outcome of a check: IsError and the message to show.</summary>
    public class ValidResult
    {
        public bool IsError { get; set; }

        public string Message { get; set; }
    }

    /// <summary>An error the local check recorded on an item (the item's LocalStatus column holds a JSON list of them).</summary>
    public class LocalStatusModel
    {
        public int ErrorCode { get; set; }
    }
}
