namespace Editor.Domain.Common
{
    /// <summary>Replace a word in the texts of the selected items.</summary>
    public class WordReplaceEditModel
    {
        /// <summary>The word to find.</summary>
        public string FindWord { get; set; }

        /// <summary>What it becomes (empty: the word is taken out).</summary>
        public string ReplaceWord { get; set; }
    }

    /// <summary>Insert a text into the texts of the selected items.</summary>
    public class WordInsertEditModel
    {
        public string InsertWord { get; set; }

        /// <summary>True: after the text; false: before it.</summary>
        public bool AtEnd { get; set; }
    }

    /// <summary>Delete a word from the texts of the selected items.</summary>
    public class WordDeleteEditModel
    {
        public string DeleteWord { get; set; }
    }
}
