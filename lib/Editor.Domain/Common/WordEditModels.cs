using System.ComponentModel;

namespace Editor.Domain.Common
{
    /// <summary>Replace a word in the texts of the selected items.</summary>
    public class WordReplaceEditModel
    {
        /// <summary>The word to find.</summary>
        [DisplayName("查找")]
        public string FindWord { get; set; }

        /// <summary>What it becomes (empty: the word is taken out).</summary>
        [DisplayName("替换为")]
        public string ReplaceWord { get; set; }
    }

    /// <summary>Insert a text into the texts of the selected items.</summary>
    public class WordInsertEditModel
    {
        [DisplayName("插入")]
        public string InsertWord { get; set; }

        /// <summary>True: after the text; false: before it.</summary>
        [DisplayName("插入到结尾")]
        public bool AtEnd { get; set; }
    }

    /// <summary>Delete a word from the texts of the selected items.</summary>
    public class WordDeleteEditModel
    {
        [DisplayName("删除")]
        public string DeleteWord { get; set; }
    }
}
