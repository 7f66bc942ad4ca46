using System.ComponentModel;

namespace Editor.Domain.Common
{
    /// <summary>
    /// What a URL edit changes in the selected items: their visit URLs (the links a click follows:
    /// visit, download, detail and sub-link URLs), their show URLs, or both. In each URL that has a
    /// value, FindText becomes ReplaceText; with no FindText the whole URL becomes ReplaceText.
    /// </summary>
    public class URLEditModel
    {
        [DisplayName("修改访问URL（含下载、详情、子链URL）")]
        public bool EditVisitUrl { get; set; }

        [DisplayName("修改显示URL")]

        public bool EditShowUrl { get; set; }

        [DisplayName("查找（空：整个URL替换）")]

        public string FindText { get; set; }

        [DisplayName("替换为")]

        public string ReplaceText { get; set; }
    }
}
