namespace Editor.Domain.Common
{
    /// <summary>
    /// What a URL edit changes in the selected items: their visit URLs (the links a click follows:
    /// visit, download, detail and sub-link URLs), their show URLs, or both. In each URL that has a
    /// value, FindText becomes ReplaceText; with no FindText the whole URL becomes ReplaceText.
    /// </summary>
    public class URLEditModel
    {
        public bool EditVisitUrl { get; set; }

        public bool EditShowUrl { get; set; }

        public string FindText { get; set; }

        public string ReplaceText { get; set; }
    }
}
